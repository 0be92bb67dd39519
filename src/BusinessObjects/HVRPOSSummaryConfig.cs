/*
 * Holds the point-of-sale summary settings of one recorder: the sales and refund transaction
 * codes, an on/off switch, the recorder GUID and a list of transaction types. The data has two
 * serialized forms: the attributes drive XmlSerializer and DataContract with upper-case names, and
 * XMLStringInternal builds its own fragment with differently cased tags after the base fragment.
 * Reads of the code arrays and the type list replace a null with an empty one. New types enter
 * through AddPOSTransactionType, which skips any that IsEqualTo one already held.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [DataContract]
	[XmlRoot("HVRPOSSUMMARYCONFIG")]
    public class HVRPOSSummaryConfig : BelriMexXMLBase
    {
        #region Private Fields

        /// <summary>
        /// Defaults to on: a config that never sets ISON is treated as running.
        /// </summary>
        private bool _isOn = true;
        private string[] _sales = new string[] { };
        private string[] _refund = new string[] { };
		private string _hvrGUID = "";
        private List<HVRPOSSummaryTransactionType> _listTransTypes = new List<HVRPOSSummaryTransactionType>();

        #endregion

        public HVRPOSSummaryConfig()
        {
        }

		/// <summary>
		/// The sales and refund arrays are assigned, not cloned, so both objects hold the same
		/// array instances. Transaction types go through AddPOSTransactionType, so each is copied
		/// and entries that IsEqualTo an earlier one collapse to one.
		/// </summary>
		public HVRPOSSummaryConfig(HVRPOSSummaryConfig copyMe)
        {
            SalesTransactionType = copyMe.SalesTransactionType;
            RefundTransactionType = copyMe.RefundTransactionType;
            IsRunningPOSSummary = copyMe.IsRunningPOSSummary;
			HVRGUID = copyMe.HVRGUID;

            foreach (HVRPOSSummaryTransactionType pt in copyMe.TransactionTypes)
            {
                this.AddPOSTransactionType(pt);
            }
        }

        [XmlElement("SALESTRANS")]
        [DataMember()]
        public string[] SalesTransactionType
        {
            // A null set through the setter reads back as an empty array, which is then stored, so
            // later reads return that same array.
            get
            {
                if (_sales == null)
                {
                    _sales = new string[] { };
                }
                return _sales;
            }
            set { _sales = value; }
        }

        [XmlElement("REFUNDTRANS")]
        [DataMember()]
        public string[] RefundTransactionType
        {
            // Same null handling as SalesTransactionType.
            get
            {
                if (_refund == null)
                {
                    _refund = new string[] { };
                }
                return _refund;
            }
            set { _refund = value; }
        }

        [XmlElement("ISON", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember()]
        public int IsRunningPOSSummaryINT
        {
            // True maps to 1 and false to 0; any nonzero value turns the switch on, so writing 3
            // reads back as 1.
            get { return (this._isOn) ? 1 : 0; }
            set { this._isOn = (value == 0) ? false : true; }

        }

		[DataMember()]
		[XmlElement("HVRGUID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
		public string HVRGUID
		{
			get
			{
				return _hvrGUID;
			}
			set
			{
				_hvrGUID = value;
			}

		}


        [XmlIgnore()]
        public bool IsRunningPOSSummary
        {
            get { return this._isOn; }
            set { this._isOn = value; }
        }

        [XmlElement("HPOSTYPE")]
        [DataMember()]
        public HVRPOSSummaryTransactionType[] TransactionTypes
        {
            get
            {
                // Recreates the list if it was null, then returns a new array; the array is a
                // copy, but its elements are the stored instances.
                if (this._listTransTypes == null)
                {
                    this._listTransTypes = new List<HVRPOSSummaryTransactionType>();
                }

                HVRPOSSummaryTransactionType[] arrTypes = new HVRPOSSummaryTransactionType[this._listTransTypes.Count];
                this._listTransTypes.CopyTo(arrTypes);

                return arrTypes;
            }
            set
            {
                // A null value leaves the list as it is. Unlike AddPOSTransactionType, the setter
                // neither copies the given instances nor skips duplicates, so an array with two
                // equal entries keeps both.
                if (value != null)
                {
                    if (this._listTransTypes == null)
                    {
                        this._listTransTypes = new List<HVRPOSSummaryTransactionType>();
                    }

                    this._listTransTypes.Clear();
                    foreach (HVRPOSSummaryTransactionType pt in value)
                    {
                        this._listTransTypes.Add(pt);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a type from the code and description and adds it only if no stored type IsEqualTo
        /// it; a second call with the same pair leaves the list unchanged.
        /// </summary>
        public void AddPOSTransactionType(string TypeCode, string TypeDescription)
        {
            if (this._listTransTypes == null)
            {
                this._listTransTypes = new List<HVRPOSSummaryTransactionType>();
            }

            HVRPOSSummaryTransactionType newType = new HVRPOSSummaryTransactionType();
            newType.TransactionTypeDescription = TypeDescription;
            newType.TransactionTypeCode = TypeCode;

            if (!this._listTransTypes.Exists(c => c.IsEqualTo(newType)))
            {
                this._listTransTypes.Add(newType);
            }
        }

        /// <summary>
        /// The stored entry is a new instance built from postranstype, so later changes to the
        /// argument do not reach the list.
        /// </summary>
        public void AddPOSTransactionType(HVRPOSSummaryTransactionType postranstype)
        {
            if (this._listTransTypes == null)
            {
                this._listTransTypes = new List<HVRPOSSummaryTransactionType>();
            }            

            if (!this._listTransTypes.Exists(c => c.IsEqualTo(postranstype)))
            {
                this._listTransTypes.Add(new HVRPOSSummaryTransactionType(postranstype));
            }
        }

        /// <summary>
        /// Uses the same IsEqualTo test as the Add methods, on a throwaway type built from the
        /// pair. A null list is replaced with an empty one and the method reports false.
        /// </summary>
        public bool IsTransactionTypeExists(string TypeCode, string TypeDescription)
        {
            if (this._listTransTypes == null)
            {
                this._listTransTypes = new List<HVRPOSSummaryTransactionType>();
                return false;
            }

            HVRPOSSummaryTransactionType newType = new HVRPOSSummaryTransactionType();
            newType.TransactionTypeDescription = TypeDescription;
            newType.TransactionTypeCode = TypeCode;

            return this._listTransTypes.Exists(c => c.IsEqualTo(newType));           
        }

        #region Implement Abstract Interface

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get { return "HVRPOSSummaryConfig"; }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // Fragment order: base output, sales codes, refund codes, IsOn, HVRGUID, then one
                // HPOSTYPE element per stored type. Nothing is written for the types when the list
                // is empty.
                string xmlstring = base.XMLStringInternal + SalesTransactionTypeXML +
                    RefundTransactionTypeXML + IsRunningPOSSummaryINTXML + HVRGUIDXML;

                if (this._listTransTypes != null && this._listTransTypes.Count > 0)
                {
                    foreach (HVRPOSSummaryTransactionType pt in this._listTransTypes)
                    {
                        xmlstring += "<HPOSTYPE>" + pt.XMLStringInternal + "</HPOSTYPE>";
                    }
                }
                
                return xmlstring;
            }
        }

        [XmlIgnore()]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRPOSSummaryConfig; }
        }

        #endregion

        #region Implement XMLBase Interface

        private string HVRGUIDXML
        {
            get { return "<HVRGUID>" + this.HVRGUID + "</HVRGUID>"; }

        }

        private string IsRunningPOSSummaryINTXML
        {
            get { return "<IsOn>" + this.IsRunningPOSSummaryINT + "</IsOn>"; }
        }

        private string SalesTransactionTypeXML
        {
            get
            {
                // Each code is passed through XMLHelper.XMLFriendlyString and wrapped on its own,
                // so ["A", "B"] gives two SalesTrans elements; an empty array gives a single
                // self-closing one.
                if (SalesTransactionType.Length > 0)
                {
                    string types = "";

                    foreach (string sales in SalesTransactionType)
                    {
                        types = types + "<SalesTrans>" + XMLHelper.XMLFriendlyString(sales) + "</SalesTrans>";
                    }
                    return types;
                }
                else
                {
                    return "<SalesTrans />";
                }
            }
        }

        private string RefundTransactionTypeXML
        {
            get
            {
                // Same shape as the sales fragment, with RefundTrans elements.
                if (RefundTransactionType.Length > 0)
                {
                    string types = "";

                    foreach (string refund in RefundTransactionType)
                    {
                        types = types + "<RefundTrans>" + XMLHelper.XMLFriendlyString(refund) + "</RefundTrans>";
                    }
                    return types;
                }
                else
                {
                    return "<RefundTrans />";
                }
            }
        }

        #endregion

    }

}
