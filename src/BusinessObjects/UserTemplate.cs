/*
 * Carries a PIN, a template action and a list of UserTemplateRow entries held in an untyped
 * ArrayList. The ROW array property copies the list out on read and replaces its contents on
 * write, while AddUserTemplateRow appends a single row. XMLStringInternal writes the PIN and the
 * action, then each row's own XMLStringInternal wrapped in a Row element.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("USERTEMPLATE")]
    public class UserTemplate : BelriMexXMLBase 
    {
		private ArrayList listTemplates;

        private TemplateActionEnum action;
		
		private int pin;

		/// <summary>
		/// Defaults to pin -1, the RetrieveTemplate action and an empty row list.
		/// </summary>
		public UserTemplate() : base()
        {
			pin = -1;
            action = TemplateActionEnum.RetrieveTemplate;
			listTemplates = new ArrayList();
		}

		/// <summary>
		/// Creates the row list here as well, so the row getter, the setter and AddUserTemplateRow
		/// never meet a null list.
		/// </summary>
		public UserTemplate (int pin, TemplateActionEnum action) 
		{
			listTemplates = new ArrayList();

            this.action = action;
			this.pin = pin;
		}

        [XmlElement("TEMPLATEACTION", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public virtual int TemplateAction 
        {
            get 
            {
                return (int)action;
            }
            // Numbers that are not defined in TemplateActionEnum are ignored, and the previous
            // action is kept.
            set 
            {
                if (Enum.IsDefined(typeof(TemplateActionEnum), value))
                {
                    action = General.NumToEnum<TemplateActionEnum>(value);
                }
            }
        }
        [XmlIgnore]
        public virtual TemplateActionEnum Action
        {
            get 
            {
                return action;
            }
            set 
            {
                action = value;
            }
        }
        [XmlElement("PIN", Form= System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
		public virtual int Pin 
		{
			get 
			{
				return pin;
			}
			set 
			{
				pin = value;
			}
		}
        [XmlElement("ROW")]
        public UserTemplateRow[] UserTemplateRows
        {
            // Returns a fresh array on each call, so changing that array does not alter the stored
            // rows.
            get
            {
                UserTemplateRow[] arrayLogEntry = new UserTemplateRow[listTemplates.Count];
                listTemplates.CopyTo(arrayLogEntry);
                return arrayLogEntry;
            }
            // A null assignment is ignored; otherwise the list is cleared and refilled from the
            // array in order.
            set
            {
                if (value == null) { return; }
                UserTemplateRow[] o = (UserTemplateRow[])value;
                listTemplates.Clear();
                foreach (UserTemplateRow row in o)
                    listTemplates.Add(row);
            }
        }


        /// <summary>
        /// Returns the index that ArrayList.Add gave the new row.
        /// </summary>
        public int AddUserTemplateRow(UserTemplateRow row) 
        {
            return listTemplates.Add(row);
        }

        [XmlIgnore]
        public override string XMLClassTag 
        {
            get 
            {
                return "UserTemplate";
            }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get 
            {
                string xmlItems = "<Pin>" + Pin.ToString () + "</Pin>";
                xmlItems += "<TemplateAction>" + TemplateAction.ToString() + "</TemplateAction>";
                // An empty list still writes a self-closing <Row /> element, so the output always
                // contains at least one Row.
                if (listTemplates.Count > 0)
                {
                    foreach (UserTemplateRow row in UserTemplateRows)
                        xmlItems += "<Row>" + row.XMLStringInternal + "</Row>";
                }
                else
                    xmlItems += "<Row />";
                
                return xmlItems;
            }
        }

        [XmlIgnore]
		public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType 
		{
            get
            {
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.UserTemplate;
            }
		}
    }
}
