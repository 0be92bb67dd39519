using System;
using System.Collections;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;

using BelriMex.Utility;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.HVR_DVR; using BelriMex.API.Interfaces.BusinessObjects.Enums;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// This class is used as a list of HVR's by the back end to send to the front end
    /// </summary>
    [XmlRoot("HVRLIST")]
    [DataContract]
    public class HVRList : BelriMexXMLBase, IHVRList, IClassXML
    {
        #region Private Members

        /// <summary>
        /// The list is created lazily. Every member that touches it first replaces null with an
        /// empty list.
        /// </summary>
        ArrayList _listhvrs; 

        private string _errMsg = "";

        #endregion
        
        #region Default Ctor
        /// <summary>
        /// Default ctor
        /// </summary>
        public HVRList()
        { 
        }
        /// <summary>
        /// Create a copy of me
        /// </summary>
        public HVRList(HVRList copyMe)
        {
            // Each recorder is deep-copied, so changes to the copy do not reach the source list.
            ErrorString = copyMe.ErrorString;
            _listhvrs = new ArrayList();
            foreach (HVRListRecorder h in copyMe.HVRs)
                _listhvrs.Add(new HVRListRecorder(h));
        }
        #endregion

        #region Public Members

        [DataMember()]
        [XmlElement("ERR", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        public string ErrorString
        {
            get { return _errMsg; }
            set { _errMsg = value; }
        } 

        /// <summary>
        /// XML Serializable form for use by HVR stream.
        /// 
        /// <BR />
        /// Zero or more instances of <see cref="BelriMex.BusinessObjects.HVRListRecorder"/> in an array.
        /// </summary>
        [XmlElement("RIL")]
        public HVRListRecorder[] HVRsXML
        {
            get
            {
                if (_listhvrs == null) _listhvrs = new ArrayList();
                HVRListRecorder[] retMe = new HVRListRecorder[_listhvrs.Count];
                _listhvrs.CopyTo(retMe);
                return retMe;
            }
            set
            {
                // A null value leaves the current recorders in place instead of clearing them.
                if (value == null) return;
                if (_listhvrs == null) _listhvrs = new ArrayList();
                _listhvrs.Clear();

                foreach (HVRListRecorder h in value)
                {
                    // Recorders are stored by reference, not copied, so the caller and this list
                    // share the same objects.
                    HVRListRecorder copyMe = h;
                    _listhvrs.Add(copyMe);
                }
            }
        }

        /// <summary>
        /// Not XmlSerializable for .Net. Is converted
        /// to an equivalent <see cref="BelriMex.BusinessObjects.HVRListRecorder"/> object when
        /// transmitted
        /// </summary>
        [XmlIgnore]
        public IHVRListRecorder[] HVRs
        {
            get
            {
                if (_listhvrs == null) _listhvrs = new ArrayList();
                HVRListRecorder[] retMe = new HVRListRecorder[_listhvrs.Count];
                _listhvrs.CopyTo(retMe);
                return retMe;
            }
            set
            {
                if (value == null) return;
                if (_listhvrs == null) _listhvrs = new ArrayList();
                _listhvrs.Clear();

                foreach (IHVRListRecorder h in value)
                {
                    // Every element must be a concrete HVRListRecorder. Any other implementation
                    // of the interface throws InvalidCastException here.
                    HVRListRecorder copyMe = (HVRListRecorder)h;
                    _listhvrs.Add(copyMe);
                }
            }
        }
        #endregion
        
        #region Public Methods

        /// <summary>
        /// Add an HVRListRecorder to my internal list
        /// </summary>
        public void AddHVRToList(IHVRListRecorder addMe)
        {
            if (_listhvrs == null) _listhvrs = new ArrayList();
            // The item is deep-copied on add, so later changes by the caller do not reach this
            // list. This relies on addMe being an HVRListRecorder.
            _listhvrs.Add(new HVRListRecorder(addMe as HVRListRecorder));
        }

        /// <summary>
        /// True if this HVRListRecorder is in my list of added HVRListRecorders
        /// </summary>
        /// <param name="checkMe"></param>
        /// <returns></returns>
        public bool IsHVRInList(IHVRListRecorder checkMe)
        {
            if (_listhvrs == null) _listhvrs = new ArrayList();
            foreach (HVRListRecorder h in _listhvrs)
            {
                // Store numbers match either as exact text or as equal integers, so "0042" and
                // "42" count as the same store.
                if (h.StoreNumber == checkMe.StoreNumber) return true;
                else
                {
                    int I = 0;
                    if (int.TryParse(h.StoreNumber, out I))
                    {
                        int I2 = 0;
                        if (int.TryParse(checkMe.StoreNumber, out I2))
                            if (I == I2) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Call to see if we have an error message stored
        /// </summary>
        public bool HasError()
        {
            // Text made only of whitespace counts as no error.
            return ErrorString.Trim() != "";
        }

        /// <summary>
        /// Returns a list of all IP Addresses for a store
        /// </summary>
        /// <param name="store_number"></param>
        /// <returns></returns>
        public List<string> GetIPAddressForStore(string store_number)
        {
            if (_listhvrs == null) _listhvrs = new ArrayList();
            List<string> retMe = new List<string>();
            foreach (HVRListRecorder h in _listhvrs)
            {
                // The lookup key is trimmed but the stored number is not, and the match is exact
                // text. "0042" will not match "42" here, unlike the int overload.
                if (h.StoreNumber == store_number.Trim())
                {
                    foreach (string s in h.DVRIPAddresses)
                        retMe.Add(s);
                    // Only the first matching recorder's addresses are returned. An unknown store
                    // gives an empty list, not null.
                    break; //We will break out since there are not supposed to be any duplicated lookups.
                }
            }
            return retMe;
        }

        /// <summary>
        /// Returns a list of all IP Addresses for a store
        /// </summary>
        /// <param name="store_number"></param>
        /// <returns></returns>
        public List<string> GetIPAddressForStore(int store_number)
        {
            if (_listhvrs == null) _listhvrs = new ArrayList();
            List<string> retMe = new List<string>();
            foreach (HVRListRecorder h in _listhvrs)
            {
                int I = 0;
                // Recorders whose store number is not numeric are skipped by this overload.
                if (int.TryParse(h.StoreNumber, out I))
                {
                    if (I == store_number)
                    {
                        foreach (string s in h.DVRIPAddresses)
                            retMe.Add(s);
                        break; //We will break out since there are not supposed to be any duplicated lookups.
                    }
                }
            }
            return retMe;
        }
        #endregion
        #region BelriMexXMLBase overrides
        /// <summary>
        /// The HVRList class item TAG for our stream. This
        /// is really NOT the class name (for getting .Net), but the definition
        /// of the class item for XML.
        /// </summary>
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRLIST"; }
        }

        /// <summary>
        /// Returns my XML string contents
        /// </summary>
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string retMe = base.XMLStringInternal;

                if (_listhvrs == null) _listhvrs = new ArrayList();

                // Unlike the camera lists, no placeholder is written when there are no recorders.
                // Only the ERR element follows.
                if (_listhvrs.Count != 0)
                    foreach (HVRListRecorder c in _listhvrs)
                        retMe += "<RIL>" + c.XMLStringInternal + "</RIL>";
                retMe += ErrorStringXML;
                return retMe;
            }
        }
        #endregion

        #region BelriMexXMLBase Overrides

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRList; }
        } 

        #endregion

        #region Private XML Properties
        /// <summary>
        /// An empty or blank error is written as a self-closing tag. Any other error text is
        /// escaped for XML.
        /// </summary>
        private string ErrorStringXML { get { return ErrorString.Trim() == "" ? "<ERR />" : "<ERR>" + XMLHelper.XMLFriendlyString(ErrorString) + "</ERR>"; } }
        #endregion
    }
}
