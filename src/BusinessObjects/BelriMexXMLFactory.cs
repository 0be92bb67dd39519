/*
 * Turns incoming XML message text into typed business objects, or reports only which message type
 * a text carries. The entry points normally pass the text through XMLHelper.ConvertElementsToUpper
 * first, because every later tag search is written in upper case. They then try the TRANSACTION
 * wrapper and strip PACKAGE wrapper tags. _getObj takes the rest, walking an ordered chain of tag
 * searches and deserializing with XMLHelper.FromXML into the first type that matches. EVENTINFO
 * text reached through _GetBelriMexObjectFromXML is split row by row in GetEventInfo, and the
 * class keeps no state, so its methods need no call order.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;
using BelriMex.API.Interfaces.BusinessObjects.HVR_DVR;
using System.Diagnostics;

namespace BelriMex.BusinessObjects
{
    public static class BelriMexXMLFactory
    {
        /// <summary>
        /// Classifies a message without handing back the parsed object. Any exception while
        /// checking or deserializing is logged and becomes Unknown, as does text that no check
        /// recognises.
        /// </summary>
        public static BelrimexXMLType GetXMLType(string xml)
        {
            try
            {
                // Upper-casing the element names lets every tag search below use a single
                // spelling.
                string processedXML = BelriMex.Utility.XMLHelper.ConvertElementsToUpper(xml);

                // Plain substring search, so the tag must appear exactly as <TRANSACTION>, with no
                // attributes.
                if (processedXML.Contains("<TRANSACTION>") == true)
                {
                    // Built from the caller's original text, not the upper-cased copy. It counts
                    // as a transaction only if it yields CICommData and a known package type;
                    // otherwise classification goes on to the checks below.
                    BelriMexXMLTransaction clTrans = new BelriMexXMLTransaction(xml);
                    if (clTrans.GetCICommData() != null && clTrans.PackageXMLType != BelrimexXMLType.Unknown)
                    {
                        return BelrimexXMLType.Transaction;
                    }
                }

                // Removing the PACKAGE wrapper tags leaves the inner message, so the searches
                // below see the same text whether it was wrapped or not. Each tag is removed on
                // its own, so a lone opening or closing tag is removed as well.
                if (processedXML.Contains("<PACKAGE>") == true)
                {
                    processedXML = processedXML.Replace("<PACKAGE>", "");
                }
                if (processedXML.Contains("</PACKAGE>") == true)
                {
                    processedXML = processedXML.Replace("</PACKAGE>", "");
                }

                // Only the self-closing form is answered here without parsing. A heartbeat written
                // with open and close tags falls to _getObj, which deserializes it to pick its
                // subtype.
                if (processedXML.Contains("<HEARTBEAT />") == true)
                {
                    return BelrimexXMLType.Heartbeat;
                }

                BelriMexXMLBase clBase = _getObj(processedXML);
                if (clBase != null)
                {
                    // The type comes from the deserialized object. _getObj returns null when no
                    // tag matches, and that case falls through to Unknown.
                    return clBase.GetBelriMexXMLType;
                }
            }
            catch (Exception ex)
            {
                Debugging.DebugMessage("GetXMLType Error: " + ex.ToString());
                Debugging.DebugMessage("XML=" + xml);
            }
            return BelrimexXMLType.Unknown;
        }

        /// <summary>
        /// Returns the parsed message as T, or default(T) in three cases: the text is not
        /// recognised, the parsed object is not a T, or parsing throws. A mismatched type makes the
        /// final cast throw, and that exception is caught below.
        /// </summary>
        public static T GetBelriMexObjectFromXML<T>(string xml)
        {
            string processedXML = BelriMex.Utility.XMLHelper.ConvertElementsToUpper(xml);

            try
            {
                // Asking for the transaction type skips the tag chain. Here the transaction is
                // built from the upper-cased text and rejected unless it carries CICommData and a
                // known package type.
                if (typeof(T) == typeof(BelriMexXMLTransaction))
                {
                    object o = new BelriMexXMLTransaction(processedXML);
                    BelriMexXMLTransaction clTrans = (BelriMexXMLTransaction)o;
                    if (clTrans.GetCICommData() != null && clTrans.PackageXMLType != BelrimexXMLType.Unknown)
                    {
                        return (T)o;
                    }
                    return default(T);
                }

                // false because the text was already upper-cased above. Any TRANSACTION tag found
                // on this path is rebuilt from this upper-cased text too.
                BelriMexXMLBase outObj = _GetBelriMexObjectFromXML(processedXML, false);
                // Casting through object lets the conversion compile for any T. A null result
                // comes back as null when T is a reference type.
                return (T)(object)outObj;
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error parsing XML: " + ex.ToString());
                // The raw text is logged next to the error so the failing message can be
                // inspected.
                Debugging.DebugMessage("XML=" + xml);
            }
            return default(T);
        }

        /// <summary>
        /// Builds an EventInfo with one row object per ROW child of the root element. It never
        /// returns null: if loading or the loop fails, it returns whatever rows were added so far,
        /// possibly none.
        /// </summary>
        public static EventInfo GetEventInfo(string xmlForEvent)
        {
            EventInfo info = new EventInfo();

            try
            {
                System.Xml.XmlDocument doc = null;
                System.Xml.XmlElement rootEle = null;

                //Anytime this is crashing, so just catch so we don't bring down 
                doc = XMLHelper.LoadXml(xmlForEvent);
                // Node names are compared case-sensitively below, so the text must already use
                // upper-case element names.
                rootEle = doc.DocumentElement;

                //****************************************************
                //This is how you would get the elements in case statement
                foreach (System.Xml.XmlNode node in rootEle.ChildNodes)
                {
                    // Root children other than ROW, and ROW elements without children, are skipped
                    // without error.
                    if (node.Name == "ROW")
                    {
                        if (node.HasChildNodes == true)
                        {
                            // The per-row try keeps one malformed row from discarding the rows
                            // already added or the ones after it.
                            try
                            {
                                // Only the first child of a ROW is read; any further children are
                                // ignored.
                                System.Xml.XmlNode rowNode = node.FirstChild;
                                string rowNodeXML = rowNode.OuterXml;

                                EventInfoRowBase rowBase = null;
                                // The element name selects the concrete row type. A name not
                                // listed here leaves rowBase null, so that row is dropped
                                // silently.
                                switch (rowNode.Name)
                                {
                                    case "DVRPOSLIVEEVENT":
                                        rowBase = XMLHelper.FromXML<DVRPOSLiveEvent>(rowNodeXML);
                                        break;
                                    case "DVRPOSDATAEVENT":
                                        rowBase = XMLHelper.FromXML<DVRPOSDataEvent>(rowNodeXML);
                                        break;
                                    case "DVRMOTIONEVENT":
                                        rowBase = XMLHelper.FromXML<DVRMotionEvent>(rowNodeXML);
                                        break;
                                    case "DVRSIGNALLOSSEVENT":
                                        rowBase = XMLHelper.FromXML<DVRSignalLossEvent>(rowNodeXML);
                                        break;
                                    case "DVRUDPCONTACTEVENT":
                                        rowBase = XMLHelper.FromXML<DVRUDPContactEvent>(rowNodeXML);
                                        break;
                                    case "EVENTTRANSACTION":
                                        rowBase = XMLHelper.FromXML<EventTransaction>(rowNodeXML);
                                        break;
                                    case "EVENTCARD":
                                        rowBase = XMLHelper.FromXML<EventCard>(rowNodeXML);
                                        break;
                                    case "ENROLLFINGEREVENT":
                                        rowBase = XMLHelper.FromXML<EnrollFingerEvent>(rowNodeXML);
                                        break;
                                    case "EVENTALARM":
                                        rowBase = XMLHelper.FromXML<EventAlarm>(rowNodeXML);
                                        break;
                                    case "EVENTMENUTRANSACTION":
                                        rowBase = XMLHelper.FromXML<EventMenuTransaction>(rowNodeXML);
                                        break;
                                    case "EVENTUSERENABLE":
                                        rowBase = XMLHelper.FromXML<EventUserEnable>(rowNodeXML);
                                        break;
                                    case "CENTRALLOG":
                                        rowBase = XMLHelper.FromXML<CentralLog>(rowNodeXML);
                                        break;
                                    case "DVRANALYTICSEVENT":
                                        rowBase = XMLHelper.FromXML<DVRAnalyticsEvent>(rowNodeXML);
                                        break;
                                }

                                // A null result, whether from an unlisted name or from FromXML, is
                                // not added.
                                if (rowBase != null)
                                {
                                    info.AddEventInfoRow(rowBase);
                                }
                            }
                            catch (Exception ex)
                            {
                              Debugging.DebugMessage("Error deserializing ROW for EventInfo: " + ex.ToString());
                            }
                        }
                    }
                }
               
            
            }
            catch (Exception ex)
            {
                Debugging.DebugMessage("Error looping through ROWs in EventInfo: " + ex.ToString());
            }
            return info;
        }

        #region Internal

        /// <summary>
        /// Upper-cases element names before parsing. Use the two-argument overload with false only
        /// when the text is already upper-case.
        /// </summary>
        public static BelriMexXMLBase GetBelriMexObjectFromXML(string xml)
        {
            return _GetBelriMexObjectFromXML(xml, true);
        }
        /// <summary>
        /// The tag searches that follow are case-sensitive, so passing false with mixed-case text
        /// will usually find nothing and return null.
        /// </summary>
        public static BelriMexXMLBase GetBelriMexObjectFromXML(string xml, bool convertUpper)
        {
            return _GetBelriMexObjectFromXML(xml, convertUpper);
        }

        /// <summary>
        /// Shared worker for the public getters. It tries the transaction wrapper, strips PACKAGE
        /// tags, routes EVENTINFO to GetEventInfo and sends everything else to _getObj. Exceptions
        /// after the transaction check are traced and yield null.
        /// </summary>
        private static BelriMexXMLBase _GetBelriMexObjectFromXML(string xml, bool convertUpper)
        {
            string processedXML = xml;

            if (convertUpper == true)
            {
                processedXML = BelriMex.Utility.XMLHelper.ConvertElementsToUpper(xml);
            }
            

            // This check sits outside the try, so an exception while building the transaction
            // reaches the caller. GetBelriMexObjectFromXML<T> catches it; the public overloads do
            // not.
            if (processedXML.Contains("<TRANSACTION>") == true)
            {
                // Constructed from the unconverted xml argument, so when convertUpper is true the
                // transaction sees the caller's original casing.
                BelriMexXMLTransaction clTrans = new BelriMexXMLTransaction(xml);
                if (clTrans.GetCICommData() != null && clTrans.PackageXMLType != BelrimexXMLType.Unknown)
                {
                    return clTrans;
                }
            }

            BelriMexXMLBase clBase = null;

            try
            {
                if (processedXML.Contains("<PACKAGE>") == true)
                {
                    processedXML = processedXML.Replace("<PACKAGE>", "");
                }
                if (processedXML.Contains("</PACKAGE>") == true)
                {
                    processedXML = processedXML.Replace("</PACKAGE>", "");
                }
                // Handled before _getObj so event rows are built one at a time through
                // GetEventInfo. Text reaching _getObj from GetXMLType is instead deserialized
                // whole as EventInfo.
                if (processedXML.Contains("<EVENTINFO>") == true)
                {
                    return GetEventInfo(processedXML);
                }

                clBase = _getObj(processedXML);

            }
            catch (Exception ex)
            {
                // Failures here go to Trace rather than Debugging and leave clBase null.
                Trace.WriteLine("Error Parsing XML: " + ex.ToString());
            }

            return clBase;

        }

        /// <summary>
        /// Maps message text to a type by searching for tags in a fixed order and deserializing
        /// into the first match. The order therefore decides the result when a document holds
        /// several known tags: FEATURESUPPORT text that also contains FEATURE elements becomes
        /// FeaturesSupported, because its check comes first. Most searches include the angle
        /// brackets, so they match only an opening tag written without attributes, and
        /// &lt;HVROPTION&gt; does not match &lt;HVROPTIONS&gt;. Returns null when nothing matches.
        /// </summary>
        private static BelriMexXMLBase _getObj(string processedXML)
        {

            if (processedXML.Contains("<HEARTBEAT>") == true)
            {
                HeartbeatBase base1 = BelriMex.Utility.XMLHelper.FromXML<HeartbeatBase>(processedXML);
                // A null base heartbeat skips the subtype switch and lets the remaining checks
                // run.
                if (base1 != null)
                {
                    // The base object is read only to learn the subtype; the same text is then
                    // deserialized again as that subtype. Basic and unlisted values return the
                    // base object itself.
                    switch (base1.HeartBeatType)
                    { 
                        case HeartBeatTypeEnum.Service:
                            return BelriMex.Utility.XMLHelper.FromXML<ServiceHeartbeat>(processedXML);                            
                        case HeartBeatTypeEnum.Reader:
                            return BelriMex.Utility.XMLHelper.FromXML<ReaderHeartBeat>(processedXML);
                        case HeartBeatTypeEnum.Basic:
                            return base1;
                        case HeartBeatTypeEnum.BelriMexDVR:
                            return BelriMex.Utility.XMLHelper.FromXML<HVRHeartBeat>(processedXML);
                        default:
                            return base1;
                    }
                }
            }

            if (processedXML.Contains("<HVRPOSINFO>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRPOSInfo>(processedXML);
            }

            if (processedXML.Contains("<TRANSACTIONRESPONSE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<TransactionResponse>(processedXML);
            }

            if (processedXML.Contains("<CICOMMDATA>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<CICommData>(processedXML);
            }

            if (processedXML.Contains("<HVRSERIALNUMSTAT>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.HVRSerialNumberStatus>(processedXML);
            }

            if (processedXML.Contains("<PINGTS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<PingTransactionService>(processedXML);
            }

            if (processedXML.Contains("<HVRGETRECLIST>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRGetRecorderList>(processedXML);
            }

            if (processedXML.Contains("<FEATURESUPPORT>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<FeaturesSupported>(processedXML);
            }

            if (processedXML.Contains("<FEATURE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<Feature>(processedXML);
            }

            if (processedXML.Contains("<PRODUCTITEM>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.ProductItem>(processedXML);
            }

            if (processedXML.Contains("<ITEMTYPE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.ItemType>(processedXML);
            }

            if (processedXML.Contains("<HVRLIST>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRList>(processedXML);
            }

            if (processedXML.Contains("<VIDEOREQUESTVERSION>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<VideoRequestVersion>(processedXML);
            }

            if (processedXML.Contains("<HVRFILEREQUEST>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRFileRequest>(processedXML);
            }

            if (processedXML.Contains("<HVRVIDEOREQUESTLOG>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRVideoRequestLog>(processedXML);
            }

            if (processedXML.Contains("<HVRCAMERAREBOOTRESULT>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRCameraRebootResult>(processedXML);
            }

            if (processedXML.Contains("<HVRCAMERAFLIPRESULT>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRCameraFlipResult>(processedXML);
            }

            if (processedXML.Contains("<HVRVIDEOREQUEST>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRVideoRequest>(processedXML);
            }

            if (processedXML.Contains("<HVRFILEREQUESTSTATUS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRFileRequestStatus>(processedXML);
            }

            if (processedXML.Contains("<HVRIMAGEREQUEST>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRImageRequest>(processedXML);
            }

            // A document holding CENTRALLOGIN together with HVRGETCENTRALALARMS or
            // HVRCLEARCENTRALALARMS is not read as a CentralLogin. It is left to those messages'
            // own checks further down.
            if (processedXML.Contains("<CENTRALLOGIN>") == true &&
                processedXML.Contains("<HVRGETCENTRALALARMS>") == false &&
                processedXML.Contains("<HVRCLEARCENTRALALARMS>") == false)
            {
                return BelriMex.Utility.XMLHelper.FromXML<CentralLogin>(processedXML);
            }

            if (processedXML.Contains("<HVRCLEARCENTRALALARMS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRClearCentralAlarms>(processedXML);
            }

            if (processedXML.Contains("<HVRCENTRALALARMS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRCentralAlarms>(processedXML);
            }

            if (processedXML.Contains("<HVRCAMERAPINGRESULT>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRCameraPingResult>(processedXML);
            }

            if (processedXML.Contains("<HVRCENTRALALARM>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRCentralAlarm>(processedXML);
            }

            if (processedXML.Contains("<HVRPOSSUMMARY>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRPOSSummary>(processedXML);
            }

            if (processedXML.Contains("<HVRPOSSUMMARYCONFIG>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRPOSSummaryConfig>(processedXML);
            }

            if (processedXML.Contains("<HVRIPCAMERACMD>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRIPCameraCmd>(processedXML);
            }

            if (processedXML.Contains("<HVROPTION>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVROption>(processedXML);
            }

            if (processedXML.Contains("<HVROPTIONS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVROptions>(processedXML);
            }

            if (processedXML.Contains("<HVRLOGREQUEST>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRLogRequest>(processedXML);
            }

            if (processedXML.Contains("<ITEMTYPES>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.ItemTypes>(processedXML);
            }

            if (processedXML.Contains("<ITEM>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.Item>(processedXML);
            }

            if (processedXML.Contains("<IITEMS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.Items>(processedXML);
            }

            if (processedXML.Contains("<ITEMGETREQUEST>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.ItemGetRequest>(processedXML);
            }

            if (processedXML.Contains("<MANUFACTURER>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.Manufacturer>(processedXML);
            }

            if (processedXML.Contains("<PRODUCTITEMS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.ProductItems>(processedXML);
            }

            if (processedXML.Contains("<PRODUCT>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.Product>(processedXML);
            }

            if (processedXML.Contains("<PRODUCTSHIPPED>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.ProductShipped>(processedXML);
            }


            // Reached for get-central-alarms text only when none of the earlier tags is present;
            // the CENTRALLOGIN check above steps aside so this one can match.
            if (processedXML.Contains("<HVRGETCENTRALALARMS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRGetCentralAlarms>(processedXML);
            }

            if (processedXML.Contains("<PRODUCTGET>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<BelriMex.BusinessObjects.Internal.ProductGet>(processedXML);
            }

            if (processedXML.Contains("<EVENTINFO>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<EventInfo>(processedXML);
            }

            if (processedXML.Contains("<HVRRESTART>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRRestart>(processedXML);
            }

            if (processedXML.Contains("<HVRFILEREQUESTPREP>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRFileRequestPrep>(processedXML);
            }

            if (processedXML.Contains("<SOFTWAREUPDATETYPESSUPPORTED>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<SoftwareUpdateTypesSupported>(processedXML);
            }

            if (processedXML.Contains("<SOFTWAREUPDATELOGENTRY>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<SoftwareUpdateLogEntry>(processedXML);
            }

            if (processedXML.Contains("<SOFTWAREUPDATESTATUS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<SoftwareUpdateStatus>(processedXML);
            }

            if (processedXML.Contains("<SOFTWAREUPDATE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<SoftwareUpdate>(processedXML);
            }

            if (processedXML.Contains("<HVRECORDERUSERS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRecorderUsers>(processedXML);
            }

            if (processedXML.Contains("<HVRUSERBASEDATA>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRUserBaseData>(processedXML);
            }

            if (processedXML.Contains("<HVRCAMERA2USAGE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRCameraUsage2>(processedXML);
            }

            if (processedXML.Contains("<HVRCAMERAUSAGE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRCameraUsage>(processedXML);
            }

            if (processedXML.Contains("<HVRUSAGE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRUsage>(processedXML);
            }

            if (processedXML.Contains("<HVRDRIVEINFO>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRDriveInfo>(processedXML);
            }

            if (processedXML.Contains("<DATAMININGCENTRAL>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<DataMiningCentral>(processedXML);
            }

            if (processedXML.Contains("<HVRHANDSHAKE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRHandShake>(processedXML);
            }

            if (processedXML.Contains("<HVRECORDERCAMERAS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRecorderCameras>(processedXML);
            }

            if (processedXML.Contains("<POSREPORTDATA>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<POSReportData>(processedXML);
            }

            if (processedXML.Contains("<HVRECORDER>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRecorder>(processedXML);
            }

            if (processedXML.Contains("<HVRSITEINFO>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<HVRSiteInfo>(processedXML);
            }

            // A READERS tag is deserialized as a DeviceReader.
            if (processedXML.Contains("<READERS>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<DeviceReader>(processedXML);
            }

            if (processedXML.Contains("<SETSCHEDULE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<SetSchedule>(processedXML);
            }

            if (processedXML.Contains("<SETDEVICEINFO>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<SetDeviceInfo>(processedXML);
            }

            if (processedXML.Contains("<USERTEMPLATE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<UserTemplate>(processedXML);
            }

            if (processedXML.Contains("<PING>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<Ping>(processedXML);
            }

            if (processedXML.Contains("<ERRORLOG>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<ErrorLog>(processedXML);
            }

            if (processedXML.Contains("<SETREADERDATETIME>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<SetReaderDateTime>(processedXML);
            }

            if (processedXML.Contains("<DELETEUSER>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<DeleteUser>(processedXML);
            }

            if (processedXML.Contains("<READERHWINFO>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<ReaderHWInfo>(processedXML);
            }

            // From here up to the SOFTWAREUPDATEBASE check, the searches omit the angle brackets.
            // They match the name anywhere in the text, including inside longer element names or
            // values, and placing them last lets every bracketed match above win first.
            if (processedXML.Contains("DEVICEREADERRESET") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<DeviceReaderReset>(processedXML);
            }
            if (processedXML.Contains("DEVICEREADERHALT") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<DeviceReaderHalt>(processedXML);
            }
            if (processedXML.Contains("CONFIGPARMS") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<ConfigParms>(processedXML);
            }
            if (processedXML.Contains("DEVICEREADERCOMKEY") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<DeviceReaderComKey>(processedXML);
            }
            if (processedXML.Contains("GETDEVICESTATUS") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<GetDeviceStatus>(processedXML);
            }
            if (processedXML.Contains("DEVICEREADERDOORALARM") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<DeviceReaderDoorAlarm>(processedXML);
            }
            if (processedXML.Contains("CAMERAANALYTICS") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<CameraAnalytics>(processedXML);
            }
            if (processedXML.Contains("<SOFTWAREUPDATEBASE>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<SoftwareUpdateBase>(processedXML);
            }
            if (processedXML.Contains("<SETUSERINFO>") == true)
            {
                return BelriMex.Utility.XMLHelper.FromXML<SetUserInfo>(processedXML);
            }
            // No recognised tag. Callers turn this into Unknown, null or default(T).
            return null;
        }

        #endregion

        
    }
}
