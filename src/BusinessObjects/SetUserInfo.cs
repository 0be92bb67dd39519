/*
 * Carries a batch of user records for serialization. Each record holds a PIN, name, password,
 * group, privilege, card number, second PIN, three time-zone numbers, a verify type and an enabled
 * flag. SetUserInfo keeps the records in an ArrayList and builds its fragment by wrapping each
 * record's inherited XMLString in a Row element, or writes a single empty Row when there are none.
 * SetUserInfoRow treats -1 as "not set" for its integer fields and writes most of them as empty
 * elements in that case. It also offers fixed-size byte arrays for name, password and card number.
 */
using System;
using System.Collections;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;
using System.Xml.Serialization;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("SETUSERINFO")]
    public class SetUserInfo : BelriMexXMLBase
    {
        #region Member Variables
        private ArrayList listUsers = null;
        #endregion

        #region Constructor
        public SetUserInfo()
        {
            listUsers = new ArrayList();
        }
        #endregion

        #region External Properties

        [XmlElement("ROW")]
        public SetUserInfoRow[] SetUserInfoRows
        {
            get
            {
                // Returns a fresh copy on each read; XMLStringInternal iterates this copy, not the
                // list.
                SetUserInfoRow[] UserInfoCollection = new SetUserInfoRow[listUsers.Count];
                listUsers.CopyTo(UserInfoCollection);
                return (SetUserInfoRow[])UserInfoCollection;
            }
            set
            {
                // Null leaves the existing rows; any other array replaces them.
                if (value == null) { return; }
                SetUserInfoRow[] userInfoCollection = (SetUserInfoRow[])value;
                listUsers.Clear();
                foreach (SetUserInfoRow ui in userInfoCollection)
                {
                    listUsers.Add(ui);
                }
            }
        }

        #endregion



        #region Public Methods

        public int AddSetUserInfoRow(SetUserInfoRow ui)
        {
            // Returns the new row's zero-based index; the same row may be added twice.
            return listUsers.Add(ui);
        }

        #endregion



        #region Internal Properties
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "SetUserInfo"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string xml = "";
                if (listUsers.Count > 0)
                {
                    foreach (SetUserInfoRow ui in this.SetUserInfoRows)
                    {
                        // Uses each row's inherited XMLString rather than its XMLStringInternal,
                        // which is what SetSchedule uses for its rows.
                        xml += "<Row>" + ui.XMLString + "</Row>";
                    }
                }
                else
                {
                    xml += "<Row />";
                }
                return xml;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.SetUser;
            }
        }

        #endregion



    }

    public class SetUserInfoRow : BelriMexXMLBase
    {
        #region Properties
        [XmlElement("PIN", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int PIN
        {
            get { return _pin; }
            set { _pin = value; }
        }

        [XmlElement("NAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "string")]
        public string Name
        {
            // Name and Password are stored raw and trimmed on every read, so both must stay
            // non-null; the constructor passes its arguments straight through.
            get { return _name.Trim(); }
            set { _name = value; }
        }


        [XmlElement("PASSWORD", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "string")]
        public string Password
        {
            get { return _password.Trim(); }
            set { _password = value; }
        }


        [XmlElement("GROUP", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int Group
        {
            get { return _group; }
            set { _group = value; }
        }


        [XmlElement("PRIVILEGE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int Privilege
        {
            get { return _privilege; }
            set { _privilege = value; }
        }


        [XmlElement("CARDNO", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int CardNo //byte[5]
        {
            get { return _cardno; }
            set { _cardno = value; }
        }

        [XmlElement("PIN2", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int Pin2
        {
            get { return _pin2; }
            set { _pin2 = value; }
        }

        [XmlElement("TZ1", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int TZ1
        {
            get { return _tz1; }
            set { _tz1 = value; }
        }

        [XmlElement("TZ2", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int TZ2
        {
            get { return _tz2; }
            set { _tz2 = value; }
        }

        [XmlElement("TZ3", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int TZ3
        {
            get { return _tz3; }
            set { _tz3 = value; }
        }

        [XmlElement("VERIFYTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int VerifyTypeINT
        {
            get { return (int)_vt; }
            set
            {
                // Values outside VerifyTypeEnum are ignored, and the previous type (FP_or_PW_or_RF
                // by default) is kept.
                if (Enum.IsDefined(typeof(VerifyTypeEnum), value))
                {
                    _vt = General.NumToEnum<VerifyTypeEnum>(value);
                }
            }
        }

        [XmlElement("ENABLED", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int EnabledINT
        {
            get { if (_enabled) return 1; return 0; }
            // Only exactly 1 enables; 0, 2 or -1 all disable, unlike EventUserEnable, where any
            // non-zero value enables.
            set { if (value == 1) { _enabled = true; } else { _enabled = false; } }
        }



        [XmlIgnore]
        public bool EnabledBool
        {
            get { return _enabled; }
            set { _enabled = value; }
        }


        [XmlIgnore]
        public int[] TimeZones
        {
            get
            {
                // Collects TZ1, TZ2 and TZ3 in that order into a new three-element array on each
                // read.
                Int32[] tz = new Int32[3];

                tz[0] = TZ1;
                tz[1] = TZ2;
                tz[2] = TZ3;

                // All three zero means no time zones and yields null. The default -1 values do
                // not, so an untouched row returns {-1, -1, -1}.
                if (tz[0] == 0 && tz[1] == 0 && tz[2] == 0) { return null; }

                return tz;
            }
        }


        [XmlIgnore]
        public byte[] NameAsByteArray
        {
            get
            {
                // Fixed 20-byte buffer: the trimmed name is encoded with Encoding.Default, cut at
                // 20 bytes and zero-padded. Under an ASCII-compatible encoding, "ABC" gives three
                // letter bytes followed by 17 zeros.
                byte[] name = new byte[20];
                byte[] copyMe = new byte[20];
                copyMe = System.Text.Encoding.Default.GetBytes(Name);
                Array.Copy(copyMe, name, (copyMe.Length > 20 ? 20 : copyMe.Length));
                return name;
            }
        }


        [XmlIgnore]
        public byte[] PasswordAsByteArray
        {
            get
            {
                byte[] password = new byte[20];
                byte[] copyMe = new byte[20];
                copyMe = System.Text.Encoding.Default.GetBytes(Password);
                Array.Copy(copyMe, password, (copyMe.Length > 20 ? 20 : copyMe.Length));
                // Same 20-byte layout as the name. A password whose first byte after trimming is a
                // hyphen, such as "-", "-12" or " -1", is replaced by 20 zero bytes.
                if (password[0] == 0x2D) { //0x2D = char:- 
                    Array.Clear(password, 0, password.Length);
                }
                return password;
            }
        }

        [XmlIgnore]
        public byte[] CardNoAsByteArray
        {
            get
            {
                byte[] cardno = new byte[5];
                byte[] copyMe = new byte[5];
                // BitConverter yields four bytes in machine byte order, copied into the first four
                // of five slots. On a little-endian machine, CardNo 258 gives {0x02, 0x01, 0, 0,
                // 0} and the default -1 gives {0xFF, 0xFF, 0xFF, 0xFF, 0}.
                copyMe = System.BitConverter.GetBytes(CardNo);
                Array.Copy(copyMe, cardno, copyMe.Length);

                return cardno;
            }
        }

        [XmlIgnore]
        public VerifyTypeEnum VerifyType
        {
            get { return _vt; }
            set { _vt = value; }
        }

        #endregion

        #region Internal Properties
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Elements follow this order: PIN, Name, Password, Group, Privilege, CardNo, PIN2,
                // TZ1, TZ2, TZ3, VerifyType, Enabled; the base fragment is not included.
                string xml = this.PINXML + this.NameXML + this.PasswordXML + this.GroupXML + this.PrivilegeXML + this.CardNoXML
                    + this.Pin2XML + this.TZ1XML + this.TZ2XML + this.TZ3XML
                    + this.VerifyTypeXML + this.EnabledXML;
                return xml;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                // Rows report Unknown; only the SetUserInfo container carries the SetUser type.
                return BelrimexXMLType.Unknown;
            }
        }

        private string PINXML
        {
            get
            {
                // -1 is the not-set marker and is written as an empty element; a PIN of 0 or any
                // other value is written as a number.
                if (this.PIN == -1)
                {
                    return "<PIN />";
                }
                return "<PIN>" + this.PIN.ToString() + "</PIN>";
            }
        }

        private string NameXML
        {
            get
            {
                // The check runs after trimming, so a blank or whitespace-only name becomes <Name
                // />; otherwise the text goes through XMLHelper.XMLFriendlyString.
                if (this.Name == "")
                {
                    return "<Name />";
                }
                return "<Name>" + XMLHelper.XMLFriendlyString(this.Name) + "</Name>";
            }
        }

        private string PasswordXML
        {
            get
            {
                if (this.Password == "")
                {
                    return "<Password />";
                }
                return "<Password>" + XMLHelper.XMLFriendlyString(this.Password) + "</Password>";
            }
        }

        private string GroupXML
        {
            get
            {
                // Group, Privilege, PIN2 and the three time zones follow the same -1 rule as PIN.
                if (this.Group == -1)
                {
                    return "<Group />";
                }
                return "<Group>" + this.Group + "</Group>";
            }
        }

        private string PrivilegeXML
        {
            get
            {
                if (this.Privilege == -1)
                {
                    return "<Privilege />";
                }
                return "<Privilege>" + this.Privilege + "</Privilege>";
            }
        }

        private string CardNoXML
        {
            get
            {
                // Card number has no not-set branch, so the default -1 is written as
                // <CardNo>-1</CardNo>.
                return "<CardNo>" + this.CardNo + "</CardNo>";
            }
        }

        private string Pin2XML
        {
            get
            {
                if (this.Pin2 == -1)
                {
                    // The element name is PIN2 in upper case, matching the serializer attribute,
                    // while the property is named Pin2.
                    return "<PIN2 />";
                }
                return "<PIN2>" + this.Pin2 + "</PIN2>";
            }
        }

        private string TZ1XML
        {
            get
            {
                if (this.TZ1 == -1)
                {
                    return "<TZ1 />";
                }
                return "<TZ1>" + this.TZ1 + "</TZ1>";
            }
        }

        private string TZ2XML
        {
            get
            {
                if (this.TZ2 == -1)
                {
                    return "<TZ2 />";
                }
                return "<TZ2>" + this.TZ2 + "</TZ2>";
            }
        }

        private string TZ3XML
        {
            get
            {
                if (this.TZ3 == -1)
                {
                    return "<TZ3 />";
                }
                return "<TZ3>" + this.TZ3 + "</TZ3>";
            }
        }



        private string VerifyTypeXML
        {
            get
            {
                // Written as the enum's integer value via VerifyTypeINT; Enabled below is likewise
                // written as 1 or 0.
                return "<VerifyType>" + this.VerifyTypeINT.ToString() + "</VerifyType>";
            }
        }

        private string EnabledXML
        {
            get
            {
                return "<Enabled>" + this.EnabledINT.ToString() + "</Enabled>";
            }
        }

        #endregion


        /// <summary>
        /// Integer fields start at -1, the not-set marker the XML writers test for; the verify type
        /// starts at FP_or_PW_or_RF and the user starts enabled.
        /// </summary>
        private int _pin = -1;
        private string _name = "";
        private string _password = "";
        private int _group = -1;
        private int _privilege = -1;
        private int _cardno = -1;
        private int _pin2 = -1;
        private int _tz1 = -1;
        private int _tz2 = -1;
        private int _tz3 = -1;
        private VerifyTypeEnum _vt = VerifyTypeEnum.FP_or_PW_or_RF;
        private bool _enabled = true;

        public SetUserInfoRow() { }

        /// <summary>
        /// Sets the ten listed fields through their setters; the verify type and enabled flag keep
        /// their defaults. A null name or password is accepted here but makes later reads throw.
        /// </summary>
        public SetUserInfoRow(int PIN, string name, string password, int group, int privilege, int cardno, int pin2, int tz1, int tz2, int tz3)
        {
            this.PIN = PIN;
            this.Name = name;
            this.Password = password;
            this.Group = group;
            this.Privilege = privilege;
            this.CardNo = cardno;
            this.Pin2 = pin2;
            this.TZ1 = tz1;
            this.TZ2 = tz2;
            this.TZ3 = tz3;
        }


    }
}
