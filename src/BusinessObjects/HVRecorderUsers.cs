/*
 * Keeps a list of HVRUserBaseData entries for a recorder on top of the HVRBase data, and offers
 * lookup by user name, a comparison of whole lists and hand-built XML. Users come in through
 * AddUser, which stores a new instance built from its argument. They also come in through the
 * HVRUsers array setter used in serialization, which stores the given instances themselves.
 * Lookups scan the list in order and return the first entry whose IsUser accepts the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelriMex.BusinessObjects;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// A class to manage a list of hvruserdata objects
    /// </summary>
    [XmlRootAttribute("HVRECORDERUSERS")]
    [DataContract]
    public class HVRecorderUsers : HVRBase
    {
        /// <summary>
        /// Created by every constructor and replaced, not cleared, by ClearAllUsers; the other
        /// members read it without a null check.
        /// </summary>
        private System.Collections.ArrayList listUsers;

        [XmlElement("HVRUSERBASEDATA")]
        public HVRUserBaseData[] HVRUsers
        {
            get
            {
                // Returns a new array on each call; its elements are the stored user objects.
                HVRUserBaseData[] aRetVal = new HVRUserBaseData[listUsers.Count];
                listUsers.CopyTo(aRetVal);
                return aRetVal;
            }

            set
            {
                // Null keeps the current users; any other array replaces the contents of the list.
                if (value == null)
                {
                    return;
                }
                listUsers.Clear();
                HVRUserBaseData[] users = value;
                foreach (HVRUserBaseData uname in users)
                {
                    listUsers.Add(uname);
                }
            }
        }


        /// <summary>
        /// Add a copy of a user
        /// </summary>
        public void AddUser(HVRUserBaseData hvruser)
        {
                listUsers.Add(  new HVRUserBaseData(hvruser));
        }

        public void ClearAllUsers()
        {
            this.listUsers = new System.Collections.ArrayList();
        }

        public bool UserExists(string UserName)
        {
            HVRUserBaseData user = GetHVRUser(UserName);
            if (user == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans in insertion order and returns null when no entry accepts the name.
        /// </summary>
        public HVRUserBaseData GetHVRUser(string  UserName)
        {
            foreach (HVRUserBaseData hvru in listUsers)
            {
                if (hvru.IsUser(UserName))
                {
                    return hvru;
                }
            }
            return null;
        }



        /// <summary>
        /// Does my user data and input data match as exactly as possible?
        /// </summary>
        /// <param name="checkUsers"></param>
        /// <returns></returns>
        public bool UserListEqual(HVRUserBaseData[] checkUsers)
        {

            // Equal only when the counts match and every given user is found by its HVRUserName
            // and passes IsEqualUser against the stored entry; an empty input matches an empty
            // list.
            if (checkUsers.Length == listUsers.Count)
            {
                foreach ( HVRUserBaseData hvrUser in checkUsers )
                {
                    HVRUserBaseData chekUser = this.GetHVRUser(hvrUser.HVRUserName);
                    if ( chekUser == null )
                    {
                        return false;
                    }
                    else
                    {
                        if (!chekUser.IsEqualUser( hvrUser))
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                //we have differing user counts
                return false;
            }
            return true;
        }

        public HVRecorderUsers()
            : base()
        {
            listUsers = new System.Collections.ArrayList();
        }

        public HVRecorderUsers(HVRecorderUsers h)
            : base((HVRBase)h)
        {
            listUsers = new System.Collections.ArrayList();

            // Reads the source through HVRUsers and adds a new HVRUserBaseData built from each
            // entry.
            foreach (HVRUserBaseData u in h.HVRUsers)
            {
                HVRUserBaseData hUser = new HVRUserBaseData(u);
                listUsers.Add(hUser);
            }
        }

        public HVRecorderUsers(HVRBase hvr)
            :base(hvr)
         {
             listUsers = new System.Collections.ArrayList();
         }



        #region overriden XML methods
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRecorderUsers"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string sRetVal = base.XMLStringInternal;

                // An empty list still writes a self-closing element named by the XMLClassTag of a
                // default HVRUserBaseData.
                if (listUsers.Count > 0)
                {
                    foreach (HVRUserBaseData h in listUsers)
                    {
                        sRetVal += h.XMLString;
                    }
                }
                else
                {
                    HVRUserBaseData test = new HVRUserBaseData();
                    sRetVal += "<" + test.XMLClassTag + " />";
                }

                return sRetVal;
            }
        }

        [XmlIgnore]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRecorderUsers;
            }
        }
        #endregion
        
    }
}
