/*
 * Represents an event that switches a user on or off. The flag is stored as a bool and exposed
 * both as that bool and as a 0/1 integer for serialization. The hand-built XML appends a
 * UserEnabled element to the base fragment.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("EVENTUSERENABLE")]
    [DataContract]
    public class EventUserEnable:EventUserBase
    {
        private bool _userEnabled = false;

        /// <summary>
        /// Only the event type is set here; time, offset and user number keep whatever
        /// EventUserBase gives them.
        /// </summary>
        public EventUserEnable()
        {
            this.EventInfoType = BelriMex.API.Interfaces .BusinessObjects.Enums.EventInfoTypeEnum.EventUserEnable;
        	
        }

        public EventUserEnable(DateTime eventTime, int minsToLocal, int UserNumber, bool enabled)
		{
			this.EventInfoType = BelriMex.API.Interfaces .BusinessObjects.Enums.EventInfoTypeEnum.EventUserEnable;
			this.EventDateTime = eventTime;
			this.MinutesToLocal = minsToLocal;
            this.UserNumber = UserNumber;
			this.UserIsEnabled = enabled;
            			
		}
		#region  Properties

		[DataMember]
		[XmlElement("USERENABLED", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
			, DataType = "int")]
		public int UserEnabled
		{
			get
			{
				if (_userEnabled) { return 1; }
				return 0;
			}
			set
			{
				// Any non-zero value counts as enabled, so 5 or -1 read back through the getter as
				// 1.
				if (value == 0)
				{
					_userEnabled = false;
				}
				else
				{
					_userEnabled = true;
				}
			}
		}

        [XmlIgnore]
        public bool UserIsEnabled
        {
            get { return _userEnabled; }
            set { _userEnabled = value; }
        }
		#endregion

		#region Internal Properties
		[XmlIgnore]
		public override string XMLStringInternal
		{
			get
			{
				string xml = base.XMLStringInternal + UserEnabledXML;
				return xml;
			}
		}

		[XmlIgnore]
		public override string XMLClassTag
		{
			get
			{
				return "EventUserEnable";
			}
		}

		private string UserEnabledXML
		{
			get
			{
				return "<UserEnabled>" + this.UserEnabled + "</UserEnabled>";
			}
		}

		#endregion
    }
}
