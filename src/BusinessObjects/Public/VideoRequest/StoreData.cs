/*
 * Pairs a store number string with an online flag for XML transfer; the flag travels as an integer
 * element, and the number can be read back as an int. Equality and hashing rest only on the store
 * number, ignoring case.
 */
using System;

using System.Xml.Serialization;
using System.Xml;
using BelriMex.BusinessObjects;

using BelriMex.API.Interfaces.BusinessObjects.Enums;
using System.Security.AccessControl;

namespace BelriMex.BusinessObjects.Public.VideoRequest
{
    /// <summary>
    /// A simple pair to hold some "online status information" and store number.
    /// </summary>
    [XmlRoot("StoreData")]
    public class StoreData
    {
        #region Private Members

        string _storeNumber = "";
        bool _isOnline = false;

        #endregion

        #region Default Ctor
        /// <summary>
        /// Default ctor
        /// </summary>
        public StoreData()
        {
            
        }
        /// <summary>
        /// Make a copy of me
        /// </summary>
        /// <param name="copyMe">The object to copy</param>
        public StoreData(StoreData copyMe)
        {
            // The setters store values as given, so the copy matches the source field for field.
            IsOnline = copyMe.IsOnline;
            StoreNumberString = copyMe.StoreNumberString;
        }
        #endregion

        #region Public Properties

        [XmlElement("SNUM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string StoreNumberString
        {
            get { return _storeNumber; }
            set { _storeNumber = value; }
        }

        /// <summary>
        /// Is this store online?
        /// </summary>
        [XmlElement("Online", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int IsOnlineINT
        {
            get { return _isOnline == false ? 0 : 1; }
            // Any nonzero value counts as online: writing 5 and reading back gives 1.
            set { _isOnline = value == 0 ? false : true; }
        }
        #endregion

        #region Public Non-XML Properties

        /// <summary>
        /// The store number as an int!
        /// </summary>
        [XmlIgnore]
        public int StoreNumberINT
        {
            get
            {
                try
                {
                    int retMe = 0;
                    // An empty, null, non-numeric or out-of-range string, such as "abc" or
                    // "99999999999", yields 0, the same as "0".
                    if (Int32.TryParse(StoreNumberString, out retMe))
                        return retMe;
                    else
                        return 0;
                }
                catch (Exception) { }
                return 0;
            }
        }

        /// <summary>
        /// Is this store online?
        /// </summary>
        [XmlIgnore]
        public bool IsOnline
        {
            get { return _isOnline; }
            set { _isOnline = value; }
        } 
        #endregion

        #region Override Equals
        public override bool Equals(object obj)
        {
            // Compares the strings only, so "12" and "012" are different stores even though
            // StoreNumberINT gives 12 for both.
            return obj is StoreData && ((obj as StoreData).StoreNumberString.ToLower() == StoreNumberString.ToLower());
        }

        public override int GetHashCode()
        {
            // Lowercases as Equals does, so equal objects share a hash; a null number hashes like
            // an empty one.
            return (StoreNumberString ?? "").ToLower().GetHashCode();
        }
        #endregion
    }
}
