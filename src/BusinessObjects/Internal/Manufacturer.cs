/*
 * Holds a manufacturer's name, description and numeric ID for both XmlSerializer and DataContract
 * serialization, using the short element names MN, MD and MID. The hand-built fragment appends
 * those three elements, in that order, to the base class output. The two strings pass through
 * XMLHelper.XMLFriendlyString, and the ID is written as a plain integer. GetBelriMexXMLType
 * reports the object as BelrimexXMLType.Manufacturer.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects.Internal
{
	[DataContract]
	[XmlRoot("MANUFACTURER")]
	public class Manufacturer: BelriMexXMLBase
	{

		private string _manufacturerName = "";
		private string _manufacturerDescription = "";
		private Int32 _manufacturerID;

		public Manufacturer()
		{
		}

		/// <summary>
		/// Copies field by field through the setters, so the copy's strings are trimmed again, and
		/// copyMe must be non-null.
		/// </summary>
		public Manufacturer(Manufacturer copyMe):base()
		{
			ManufacturerDescription = copyMe.ManufacturerDescription;
			ManufacturerID = copyMe.ManufacturerID;
			ManufacturerName = copyMe.ManufacturerName;
		}

		#region External Properties

		[DataMember()]
		[XmlElement("MN",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType="string")]
		public string ManufacturerName 
		{
			get
			{
				return _manufacturerName;
			}
			set
			{
				// Trimmed on write; a null value throws, so the field never becomes null.
				_manufacturerName = value.Trim();
			}
		}
		
		[DataMember()]
		[XmlElement("MD",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType="string")]
		public string ManufacturerDescription 
		{
			get
			{
				return _manufacturerDescription;
			}
			set
			{
				_manufacturerDescription = value.Trim();
			}
		}
		
		[DataMember()]
		[XmlElement("MID",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType="int")]
		public Int32 ManufacturerID 
		{
			get
			{
				return _manufacturerID;
			}
			set
			{
				_manufacturerID = value;
			}
		}



		#endregion
		#region Internal Properties

		[XmlIgnore]
		public override string XMLStringInternal
		{
			get
			{
				return base.XMLStringInternal + this.ManufacturerNameXML + this.ManufacturerDescriptionXML+this.ManufacturerIDXML;
			}
		}

		
		private string ManufacturerNameXML
		{
			get
			{
				return "<MN>" + XMLHelper.XMLFriendlyString(this.ManufacturerName) + "</MN>";
			}
		}
		
		private string ManufacturerDescriptionXML
		{
			get
			{
				return "<MD>" + XMLHelper.XMLFriendlyString(this.ManufacturerDescription) + "</MD>";
			}
		}

		private string ManufacturerIDXML
		{
			get
			{
				// With no ID assigned the element reads <MID>0</MID>, since the field defaults to
				// zero.
				return "<MID>" + this.ManufacturerID.ToString() + "</MID>";
			}
		}


		[XmlIgnore]
		public override string XMLClassTag
		{
			get { return "Manufacturer"; }
		}

		[XmlIgnore]
		public override BelrimexXMLType GetBelriMexXMLType
		{
			get
			{
				return BelrimexXMLType.Manufacturer;
			}
		}

		#endregion



	}

}
