using System;

using System.Xml;
using System.Xml.Serialization;

using BelriMex.Utility;

using BelriMex.API.Interfaces.BusinessObjects;



using BelriMex.API.Interfaces.BusinessObjects.Enums;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// This class is used to report when an HVR has uploaded a video file
    /// clip to the server: can be an error reporting transmitting file, or
    /// a reporting that all is okay and the file is ready for us.
    /// </summary>
    [XmlRoot("HVRFILEREQUESTSTATUS")]
    [DataContract]
    public class HVRFileRequestStatus : BelriMexXMLBase
    {
        #region Private properties

        /// <summary>
        /// The GUID fields start empty rather than null so the Trim and ToUpper calls in their
        /// getters work before anything is assigned.
        /// </summary>
        string _fileGuid = "";
        string _hvrGUID = "";
        string _statusString = "";
        bool _isDone = false;
        bool _isError = false;

        #endregion



        #region Default ctor
        /// <summary>
        /// Default ctor
        /// </summary>
        public HVRFileRequestStatus()
        { 
        
        }

        /// <summary>
        /// Fill the HVR and FILE guid for you. Marked as NOT done and not error by default.
        /// </summary>
        /// <param name="frequest">add HVR and File guid from this object to me</param>
        public HVRFileRequestStatus(HVRFileRequest frequest)
        {
            // Both GUIDs pass through the property setters, so they are stored trimmed and
            // upper-cased. The done and error flags keep their false defaults.
            HVRGuid = frequest.HVRGuid;
            FileGuid = frequest.FileGuid;
        }
        #endregion

        #region BelriMexXMLBase overrides
        /// <summary>
        /// The HVRFileRequestStatus class item TAG for our stream. This
        /// is really NOT the class name (for getting .Net), but the definition
        /// of the class item for XML.
        /// </summary>
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRFileRequestStatus"; }
        }

        /// <summary>
        /// String of all my data elements
        /// </summary>
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Element order is fixed: base elements, file GUID, HVR GUID, status, done flag,
                // then error flag. Readers that expect this order break if it changes.
                return base.XMLStringInternal + FileGuidXML + HvrGuidXML + StatusStringXML + IsUploadDoneINTXML + IsErrorINTXML;
            }
        }
        #endregion

        #region BelriMexXMLBase Overrides

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRFileRequestStatus; }
        } 

        #endregion

        #region Private properties

        /// <summary>
        /// <STAT>XML Friendly STATUS STRING</STAT>
        /// </summary>
        private string StatusStringXML
        {
            // Only the status text is escaped for XML. The GUID elements are written raw because
            // they are expected to hold GUID characters only.
            get { return "<STAT>" + XMLHelper.XMLFriendlyString(StatusString) + "</STAT>"; }
        }

        /// <summary>
        /// <FileGUID>XML</FileGUID>
        /// </summary>
        private string FileGuidXML
        {
            // This hand-built tag is "FileGUID", while the serializer attribute on FileGuid uses
            // "FILEGUID". Each reader must match the path that wrote the data.
            get { return "<FileGUID>" + FileGuid + "</FileGUID>"; }
        }

        /// <summary>
        /// <HVRGUID>XML</HVRGUID>
        /// </summary>
        private string HvrGuidXML
        {
            get { return "<HVRGUID>" + HVRGuid + "</HVRGUID>"; }
        }

        /// <summary>
        /// <ISERROR>INT VALUE</ISERROR>
        /// </summary>
        private string IsErrorINTXML
        {
            // The flag is written as 0 or 1, not true or false, to match the int element the
            // serializer declares.
            get { return "<ISERROR>" + IsErrorINT.ToString() + "</ISERROR>"; }
        }

        /// <summary>
        /// <ISDONE>INT VALUE</ISDONE>
        /// </summary>
        private string IsUploadDoneINTXML
        {
            get { return "<ISDONE>" + IsUploadDoneINT.ToString() + "</ISDONE>"; }
        }

       

        #endregion

        #region Public properties

        /// <summary>
        /// Is the file request GUID ok?
        /// </summary>
        [XmlIgnore]
        public bool FileGuidIsOK
        {
            // An empty or malformed GUID gives false here. Check this before using the GUID for
            // lookups.
            get { return General.GuidISOK(FileGuid); }
        }

        /// <summary>
        /// Do we have a valid HVR guid?
        /// </summary>
        [XmlIgnore]
        public bool HVRGuidIsOK
        {
            get { return General.GuidISOK(HVRGuid); }
        }

        

        [XmlElement("HVRGUID", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [DataMember]
        public string HVRGuid
        {
            // The value is normalised on both read and write, so two GUIDs that differ only in
            // case or surrounding spaces compare equal as strings.
            get { return _hvrGUID.Trim().ToUpper(); }
            set { _hvrGUID = value.Trim().ToUpper(); }
        }

        [XmlElement("FILEGUID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string FileGuid
        {
            get { return _fileGuid.Trim().ToUpper(); }
            set { _fileGuid = value.Trim().ToUpper(); }
        }

        [DataMember]
        [XmlElement("STAT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        public string StatusString
        {
            get { return _statusString; }
            // Only surrounding whitespace is removed. The case of the status text is kept.
            set { _statusString = value.Trim(); }
        }

        /// <summary>
        /// Is the upload done?
        /// </summary>
        [XmlElement("ISDONE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int IsUploadDoneINT
        {
            // Any nonzero value read in counts as true, but output is always 0 or 1. For example,
            // reading 5 and writing back gives 1.
            get { return _isDone == false ? 0 : 1; }
            set { _isDone = value == 0 ? false : true; }
        }

        /// <summary>
        /// Is this just an error report
        /// </summary>
        [XmlElement("ISERROR", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int IsErrorINT
        {
            get { return _isError == false ? 0 : 1; }
            set { _isError = value == 0 ? false : true; }
        }

        /// <summary>
        /// Is the upload done?
        /// </summary>
        [XmlIgnore]
        public bool IsUploadDone
        {
            // This shares its backing field with IsUploadDoneINT. The int form is for XML and the
            // bool form is for code.
            get { return _isDone; }
            set { _isDone = value; }
        }

        /// <summary>
        /// Is this just an error report
        /// </summary>
        [XmlIgnore]
        public bool IsError
        {
            // This shares its backing field with IsErrorINT, so setting either form changes both.
            get { return _isError; }
            set { _isError = value; }
        } 

        #endregion
    }
}
