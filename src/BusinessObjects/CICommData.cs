/*
 * Carries the addressing header of a message: sending and receiving computer names and unique
 * names, sending and receiving service numbers, and a device address or device GUID. Values arrive
 * through constructors or property setters, are stored as given, and are trimmed on each read.
 * Services are kept as ints and mapped to ServicesEnum only when read, and any number with no
 * member reads as UnknownService. Besides the XmlSerializer and DataContract attribute forms,
 * XMLStringInternal hand-builds the body for BelriMexXMLBase from one fragment property per field.
 * The swap methods exchange sender and receiver fields in place, so a received header can be
 * turned around to address a reply.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    ///DataContract and XMLRoot attributes are required for serialization.  
    ///When using xml attributes other than XmlElement or XmlRoot, must specify 
    ///Form = "qualified" as an attribute of each attribute or it won't deserailize
    ///correctly.
    /// </summary>
    /// <remarks>
    /// Call this to swap from and to computers and services.  For example
    /// if you have from : computer A, fromservice: Ifwebinterface, to: computer B, 
    /// toservice: someservice and you want to respond "OK" back:
    /// tData.SwapToFromComputerAndServices();
    /// then:  
    /// tData.FromComputer = computer B;
    /// tData.FromService = ServicesEnum.SomeService;
    /// tData.ToComputer = computerA;
    /// tData.ToService = ServicesEnum.IFWebInterface;
    /// 
    /// Now call push it out on the queue and continue
    /// </remarks>
    /// 

    [DataContract]
    [XmlRoot("CICOMMDATA")]
    public class CICommData : BelriMexXMLBase, ICICommData
    {

        #region Construction

        /// <summary>
        /// Leaves every string field at its "" initializer and both service numbers at 0; those
        /// numbers are then read back through GetServiceEnum like any other.
        /// </summary>
        public CICommData() { }
        /// <summary>
        /// Copies the addressing values from any ICICommData implementation.
        /// </summary>
        public CICommData(ICICommData CopyFrom) : this(CopyFrom.FromComputer, CopyFrom.FromComputerUniqueName, CopyFrom.ToComputer, CopyFrom.ToComputerUniqueName, CopyFrom.DeviceAddress, CopyFrom.DeviceGUID, (ServicesEnum)CopyFrom.ToService, (ServicesEnum)CopyFrom.FromService) { }
        /// <summary>
        /// Copies through the public getters, so the new object receives trimmed values; reading
        /// CopyFrom.DeviceGUID runs that getter on the source, which can clear the source's
        /// DeviceAddress.
        /// </summary>
        public CICommData(CICommData CopyFrom)
        {
            this.DeviceAddress = CopyFrom.DeviceAddress;
            this.DeviceGUID = CopyFrom.DeviceGUID;
            this.FromComputer = CopyFrom.FromComputer;
            this.FromComputerUniqueName = CopyFrom.FromComputerUniqueName;
            this.FromService = CopyFrom.FromService;
            this.ToService = CopyFrom.ToService;
            this.ToComputer = CopyFrom.ToComputer;
            this.ToComputerUniqueName = CopyFrom.ToComputerUniqueName;
        }

        /// <summary>
        /// Unique names and DeviceGUID keep their "" initializers; each enum is stored as its int
        /// value.
        /// </summary>
        public CICommData(string FromComputer, string ToComputer, string DeviceAddress, ServicesEnum ToServiceType, ServicesEnum FromServiceType)
        {
            this._fromcomputer = FromComputer;
            this._tocomputer = ToComputer;
            this._deviceaddress = DeviceAddress;
            this._toservice = (int)ToServiceType;
            this._fromservice = (int)FromServiceType;
        }


        /// <summary>
        /// Each service string must hold a decimal integer: int.Parse throws on null, non-numeric
        /// or out-of-range text, and the parsed number goes through General.NumToEnum before being
        /// stored as an int.
        /// </summary>
        public CICommData(string FromComputer, string ToComputer, string DeviceAddress, string ToServiceType, string FromServiceType)
        {

            this._fromcomputer = FromComputer;
            this._tocomputer = ToComputer;
            this._deviceaddress = DeviceAddress;
            this._toservice = (int)General.NumToEnum<ServicesEnum>(int.Parse(ToServiceType));
            this._fromservice = (int)General.NumToEnum<ServicesEnum>(int.Parse(FromServiceType));
        }


        /// <summary>
        /// Sets every addressing field directly on the backing fields, without trimming; the
        /// ICICommData copy constructor chains here.
        /// </summary>
        public CICommData(string FromComputer, string FromComputerUniqueName,
                          string ToComputer, string ToComputerUniqueName,
                          string DeviceAddress, string DeviceGUID,
                          ServicesEnum ToServiceType, ServicesEnum FromServiceType)
        {
            this._fromcomputer = FromComputer;
            this._tocomputer = ToComputer;
            this._deviceaddress = DeviceAddress;
            this._toservice = (int)ToServiceType;
            this._fromservice = (int)FromServiceType;
            this._toComputerUniqueName = ToComputerUniqueName;
            this._fromComputerUniqueName = FromComputerUniqueName;
            this._deviceGUID = DeviceGUID;
        }

        /// <summary>
        /// Same as the enum overload, but each service string goes through int.Parse and
        /// General.NumToEnum, so text that is not an integer makes construction throw.
        /// </summary>
        public CICommData(string FromComputer, string FromComputerUniqueName,
                          string ToComputer, string ToComputerUniqueName,
                          string DeviceAddress, string DeviceGUID,
                          string ToServiceType, string FromServiceType)
        {

            this._fromcomputer = FromComputer;
            this._tocomputer = ToComputer;
            this._deviceaddress = DeviceAddress;
            this._toservice = (int)General.NumToEnum<ServicesEnum>(int.Parse(ToServiceType));
            this._fromservice = (int)General.NumToEnum<ServicesEnum>(int.Parse(FromServiceType));
            this._toComputerUniqueName = ToComputerUniqueName;
            this._fromComputerUniqueName = FromComputerUniqueName;
            this._deviceGUID = DeviceGUID;
        }
        #endregion


        #region From and To computer
        /// <summary>
        /// Must not be null: the FromComputer getter calls Trim on this field on every read, so a
        /// null assigned through the setter would make that getter throw.
        /// </summary>
        string _fromcomputer = "";

        [XmlElement("FROMCOMPUTER", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string FromComputer
        {
            get { return _fromcomputer.Trim(); }
            set { this._fromcomputer = value; }
        }

        /// <summary>
        /// Fragment for XMLStringInternal: a name that is blank after trimming gives a self-closing
        /// element, otherwise the trimmed name is placed between the tags as it is.
        /// </summary>
        private string FromComputerXML
        {
            get
            {
                if (this.FromComputer == "")
                    return "<FromComputer />";
                return "<FromComputer>" + this.FromComputer + "</FromComputer>";
            }
        }

        string _tocomputer = "";

        [XmlElement("TOCOMPUTER", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string ToComputer
        {
            get { return _tocomputer.Trim(); }
            set { this._tocomputer = value; }
        }

        /// <summary>
        /// Same empty-or-filled rule as FromComputerXML, applied to the receiving computer.
        /// </summary>
        private string ToComputerXML
        {
            get
            {
                if (this.ToComputer == "")
                    return "<ToComputer />";
                return "<ToComputer>" + this.ToComputer + "</ToComputer>";
            }
        }


        #endregion


        #region To and From Service
        /// <summary>
        /// Stored as plain ints so any number round-trips through XML and DataContract, even one
        /// with no ServicesEnum member; the ServiceType properties do the mapping on read.
        /// </summary>
        private int _toservice;
        private int _fromservice;


        [XmlElement("TOSERVICE", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ToService
        {
            get { return _toservice; }
            set { _toservice = value; }
        }

        [XmlElement("FROMSERVICE", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int FromService
        {
            get { return _fromservice; }
            set { _fromservice = value; }
        }

        /// <summary>
        /// An undefined number counts as UnknownService here, so it is written as an empty element
        /// rather than as its digits: a ToService with no matching member gives &lt;ToService
        /// /&gt;.
        /// </summary>
        private string ToServiceXML
        {
            get
            {
                if (this.ToServiceType == ServicesEnum.UnknownService)
                    return "<ToService />";
                return "<ToService>" + this.ToService.ToString() + "</ToService>";
            }
        }
        private string FromServiceXML
        {
            get
            {
                if (this.FromServiceType == ServicesEnum.UnknownService)
                    return "<FromService />";
                return "<FromService>" + this.FromService.ToString() + "</FromService>";
            }
        }


        /// <summary>
        /// Read-only view with no setter; change the service through FromService or a constructor.
        /// </summary>
        [XmlIgnore]
        public ServicesEnum FromServiceType
        {
            get { return GetServiceEnum(_fromservice); }
        }

        [XmlIgnore]
        public ServicesEnum ToServiceType
        {
            get { return GetServiceEnum(_toservice); }
        }

        /// <summary>
        /// This determines with device the ticket or package
        /// originated from.
        /// </summary>
        [XmlIgnore]
        public DeviceTypeEnum PackageDeviceType
        {
            get
            {
                // Only the CIReader and CIDVR sending services map to a device type; all others give
                // NONE.
                if (FromServiceType == ServicesEnum.CIReader)
                    return DeviceTypeEnum.Reader;

                if (FromServiceType == ServicesEnum.CIDVR)
                    return DeviceTypeEnum.DVR;

                return DeviceTypeEnum.NONE;
            }
        }

        #endregion

        /// <summary>
        /// Holds either a plain address or, until DeviceGUID is first read, a GUID-form string that
        /// the DeviceGUID getter moves out.
        /// </summary>
        string _deviceaddress = "";

        [DataMember]
        [XmlElement("DEVICEADDRESS", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string DeviceAddress
        {
            get { return _deviceaddress.Trim(); }
            set { this._deviceaddress = value; }
        }

        private string DeviceAddressXML
        {
            get
            {
                if (this.DeviceAddress == "")
                    return "<DeviceAddress />";
                return "<DeviceAddress>" + this.DeviceAddress + "</DeviceAddress>";
            }
        }




        #region UniqueNamesAndIDs

        string _toComputerUniqueName = "";

        [DataMember]
        [XmlElement("TOCOMPUTERUNIQUENAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string ToComputerUniqueName
        {
            get { return _toComputerUniqueName.Trim(); }
            set { this._toComputerUniqueName = value; }
        }

        private string ToComputerUniqueNameXML
        {
            get
            {
                if (this.ToComputerUniqueName == "")
                    return "<ToComputerUniqueName />";
                return "<ToComputerUniqueName>" + this.ToComputerUniqueName + "</ToComputerUniqueName>";
            }
        }

        string _fromComputerUniqueName = "";

        [XmlElement("FROMCOMPUTERUNIQUENAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string FromComputerUniqueName
        {
            get { return _fromComputerUniqueName.Trim(); }
            set { this._fromComputerUniqueName = value; }
        }

        private string FromComputerUniqueNameXML
        {
            get
            {
                if (this.FromComputerUniqueName == "")
                    return "<FromComputerUniqueName />";
                return "<FromComputerUniqueName>" + this.FromComputerUniqueName + "</FromComputerUniqueName>";
            }
        }



        string _deviceGUID = "";

        [XmlElement("DEVICEGUID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string DeviceGUID
        {
            // Reading has a side effect, so what DeviceAddress returns depends on whether
            // DeviceGUID was read first. Example: DeviceAddress holds a string that
            // General.GuidISOK accepts and no GUID is stored; the first read of DeviceGUID returns
            // that string, and from then on DeviceAddress reads "".
            get
            {
                //This converts the address into a device GUID if it is of a guid type, which it could be
                if (_deviceGUID.Trim() == "" 
                    && DeviceAddress.Trim() != "" 
                    && General.GuidISOK(DeviceAddress))
                {
                    // The address is cleared after the move, so the value ends up in the GUID
                    // field only; DeviceGUIDXML and DeviceGUIDOK both read through this getter and
                    // see the moved value.
                    _deviceGUID = DeviceAddress;
                    DeviceAddress = "";
                }

                return _deviceGUID.Trim();
            }
            set { this._deviceGUID = value; }
        }

        private string DeviceGUIDXML
        {
            get
            {
                if (this.DeviceGUID == "")
                    return "<DeviceGUID />";
                return "<DeviceGUID>" + this.DeviceGUID + "</DeviceGUID>";
            }
        }

        [XmlIgnore]
        public bool DeviceGUIDOK
        {
            get
            {
                // True only when DeviceGUID is non-empty, parses as a Guid, and equals, ignoring
                // case, that Guid's default 36-character hyphenated string. A braced or
                // unhyphenated form parses but fails the comparison, and text that cannot be
                // parsed throws inside the try and yields false.
                bool tOK = true;
                try
                {
                    if (DeviceGUID.Length > 0)
                    {
                        System.Guid tTmpUUID = new System.Guid(DeviceGUID);
                        string tTmpString = tTmpUUID.ToString();
                        if (tTmpString.ToUpper() != DeviceGUID.ToUpper())
                            tOK = false;
                    }
                    else
                        tOK = false;
                }
                catch
                {
                    tOK = false;
                }
                return tOK;
            }
        }
        #endregion

        /// <summary>
        /// Enum.IsDefined with an int looks for a member with exactly that value, so a number with
        /// no member gives UnknownService instead of being cast to an unnamed enum value.
        /// </summary>
        private ServicesEnum GetServiceEnum(int aService)
        {
            if (Enum.IsDefined(typeof(ServicesEnum), aService))
                return General.NumToEnum<ServicesEnum>(aService);
            return ServicesEnum.UnknownService;
        }


        #region BelriMexXMLBase implementations


        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Fixed element order: from-computer, to-computer, to-service, from-service,
                // address, to-unique-name, from-unique-name, GUID, with each fragment emitting an
                // element even when empty. DeviceGUIDXML runs after DeviceAddressXML and can move
                // the address, so reordering these fragments can change what is written for the
                // address.
                string tXML = FromComputerXML
                    + ToComputerXML 
                    + ToServiceXML 
                    + FromServiceXML
                    + DeviceAddressXML
                    + ToComputerUniqueNameXML
                    + FromComputerUniqueNameXML
                    + DeviceGUIDXML;
                return tXML;
            }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            // Class tag handed to BelriMexXMLBase; the XmlSerializer root name is CICOMMDATA
            // instead.
            get { return "CICommData"; }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.CICommData; }
        }



        #endregion

        /// <summary>
        /// Works on the backing fields, so untrimmed values move as they are stored; device
        /// address, GUID and services stay put, and calling it twice restores the original.
        /// </summary>
        public void SwapToFromComputer()
        {
            string tTmpToFrom;

            tTmpToFrom = this._fromcomputer;
            this._fromcomputer = this._tocomputer;
            this._tocomputer = tTmpToFrom;

            tTmpToFrom = this._fromComputerUniqueName;
            this._fromComputerUniqueName = this._toComputerUniqueName;
            this._toComputerUniqueName = tTmpToFrom;
        }

        /// <summary>
        /// Swaps only the raw service numbers, so a number with no ServicesEnum member keeps its
        /// value across the swap.
        /// </summary>
        public void SwapToFromServices()
        {
            int tTmpToFromInt;

            tTmpToFromInt = this._fromservice;
            this._fromservice = this._toservice;
            this._toservice = tTmpToFromInt;
        }
        /// <summary>
        /// The two swaps touch separate fields, so their order does not affect the result.
        /// </summary>
        public void SwapToFromComputerAndServices()
        {
            SwapToFromComputer();
            SwapToFromServices();
        }

    }
}
