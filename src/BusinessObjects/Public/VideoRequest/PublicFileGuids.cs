/*
 * Holds an ordered list of file GUID strings, serialized as GUID elements under a GuidList root.
 * The AddGUID overloads upper-case each value and skip values already present, while the FileGUID
 * setter takes an array as it is given. Equality and hashing both follow the FileGUID sequence, so
 * two instances are equal when they hold the same strings in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Runtime.InteropServices;

#region Namespace BelriMex.BusinessObjects_Public.VideoRequest

namespace BelriMex.BusinessObjects.Public.VideoRequest
{
    /// <summary>
    /// A list of file guids associates with your returned file manifiest
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    [XmlRootAttribute("GuidList")]
    public class PublicFileGuids
    {

        #region Private fields
        private List<string> _guids = new List<string>();
        #endregion

        #region Construction
        public PublicFileGuids()
        {
        }

        public PublicFileGuids(PublicFileGuids copyMe)
        {
            this._guids = new List<string>(copyMe.FileGUID);
        }
        #endregion

        #region Public Properties
        
        
        [System.Runtime.Serialization.DataMemberAttribute]
        [XmlElement("GUID")]
        public string[] FileGUID
        {
            get
            {
                if ( this._guids == null )
                {
                    this._guids = new List<string>();
                }
                // Returns a fresh copy on each call, so callers cannot change the stored list
                // through the array.
                string[] retvals = new string[this._guids.Count];
                this._guids.CopyTo(retvals);
                return retvals;
            }
            set
            {
                // Null or an empty array leaves an empty list; any other values are stored without
                // upper-casing or duplicate checks.
                this._guids = new List<string>();
                if ( value != null && value.Length > 0 )
                {
                    this._guids = new List<string>(value);
                }
            }
        }

        /// <summary>
        /// Add a string guids represent a full ASSPI string guid
        /// </summary>
        /// <param name="aGuid"></param>
        public void AddGUID(string aGuid)
        {
            if ( this._guids == null )
            {
                this._guids = new List<string>();
            }
            // A value that GuidISOK rejects adds nothing. The duplicate check uses the upper-cased
            // form, so lower-case and upper-case spellings of the same GUID are stored once.
            if (BelriMex.Utility.General.GuidISOK(aGuid))
            {
                if (!this._guids.Contains(aGuid.ToUpper()))
                {
                    this._guids.Add(aGuid.ToUpper());
                }
            }
        }


        /// <summary>
        /// Add a guid
        /// </summary>
        /// <param name="aGuid"></param>
        public void AddGUID(Guid aGuid)
        {

            if (this._guids == null)
            {
                this._guids = new List<string>();
            }
            // Guid.ToString() gives the hyphenated 36-character form, which is upper-cased to
            // match the string overload.
            string sGuid = aGuid.ToString().ToUpper();
            if (!this._guids.Contains(sGuid))
            {
                this._guids.Add(sGuid);
            }
        }

        public override bool Equals(object obj)
        {
            if ( obj is PublicFileGuids )
            {
                PublicFileGuids oth = (obj as PublicFileGuids);
                // Order and case both matter here: {A,B} does not equal {B,A}.
                return oth.FileGUID.SequenceEqual(this.FileGUID);
            }
            return false;
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (string g in this.FileGUID)
            {
                // Combines hashes with 17 and 31 over the same sequence that Equals compares.
                // Unchecked lets the product wrap instead of throwing, and an empty list hashes to
                // 17.
                hash = unchecked(hash * 31 + (g == null ? 0 : g.GetHashCode()));
            }
            return hash;
        }
        #endregion

    }
}

#endregion
