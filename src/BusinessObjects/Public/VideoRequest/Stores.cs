/*
 * A generic list of store entries that XmlSerializer exposes as repeated SD elements. Add and
 * OnlineStores treat the stored items as StoreData, so T should be StoreData. OnlineStores casts
 * each item in its foreach loop and throws InvalidCastException for any other type.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects.Public.VideoRequest
{
    [XmlRoot("Stores")]
    public class Stores<T>
    {
        private ArrayList _allStores;

        [XmlElement("SD")]
        public T[] AllStores
        {
            get
            {
                // The list is created lazily, so the getter returns an empty array before anything
                // has been added.
                if (_allStores == null) _allStores = new ArrayList();
                T[] ta = new T[_allStores.Count];
                _allStores.CopyTo(ta);

                return ta;
            }
            set
            {
                if (value == null) return;
                if (_allStores == null) _allStores = new ArrayList();

                _allStores.Clear();

                T[] sdarray = value;
                foreach (T sd in sdarray)
                {
                    _allStores.Add(sd);
                }
            }
        }

        public void Add(StoreData sd)
        {
            if (_allStores == null) _allStores = new ArrayList();
            // Skips sd when ArrayList.Contains finds an item equal to it under Equals; otherwise
            // stores new StoreData(sd) in place of the argument.
            if(_allStores.Contains(sd) == false) _allStores.Add(new StoreData(sd));
        }

        /// <summary>
        /// Builds a new array of the entries whose IsOnline is true; with no stores it is empty,
        /// never null.
        /// </summary>
        public StoreData[] OnlineStores()
        {
            List<StoreData> sl = new List<StoreData>();
            if (_allStores != null)
            {
                foreach (StoreData sd in _allStores)
                {
                    if (sd.IsOnline == true) sl.Add(sd);
                }
            }
            return sl.ToArray();
        }

    }
}
