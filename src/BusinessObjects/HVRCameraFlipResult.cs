/*
 * Reports the outcome of a camera flip command on top of the command-result base class. The send
 * time is kept as ticks in the inherited local-time field, and success is read from the inherited
 * numeric return code. Serialization reuses the base element string unchanged.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema; // need for XmlSchemaForm
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
	[XmlRoot("HVRCAMERAFLIPRESULT"),DataContract]
	public class HVRCameraFlipResult : HVRCameraCMDResult
	{

		#region PUBLIC NONXML PERSISTENT PRPOPERTIES

		[XmlIgnore]
		public DateTime FlipCommandSentTimeHVRLocal
		{
			get {return new DateTime(this.HVRLocalDateTimeTicks);}
			set { this.HVRLocalDateTimeTicks = value.Ticks; }
		}

		[XmlIgnore]
		public bool IsFlipCommandOK
		{
			// Only a return code of exactly 1 counts as success; 0, negative or any other code
			// reads as failed.
			get { return this.RetCodeINT == 1;}
		}
		#endregion

		#region PUBLIC CONSTRUCTORS

		public HVRCameraFlipResult () {}

		#endregion

		[XmlIgnore]
		public override string XMLClassTag { get { return typeof(HVRCameraFlipResult).Name.ToString(); } }

		[XmlIgnore]
		public override string XMLStringInternal 
		{
			get 
			{
				return base.XMLStringInternal;
			}
		}

		[XmlIgnore]
		public override BelrimexXMLType GetBelriMexXMLType { get { return BelrimexXMLType.HVRCameraFlipResult; } }
	}
}
