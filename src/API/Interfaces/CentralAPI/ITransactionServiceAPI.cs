/*
 * Declares the client side of the central transaction service. ITransBase holds the connection
 * settings (IP and port, or a URL selected by UseCentralURL, plus proxy, encryption flag and
 * Close). ITransactionServiceAPI adds pings, the recorder list, and sends that return either an
 * IClassXML object or a string. IActionServiceDVRFromCentral has one heartbeat call aimed at a DVR
 * address and port.
 */
namespace BelriMex.API.Interfaces.CentralAPI
{
    using BelriMex.API.Interfaces.BusinessObjects;
    using BelriMex.API.Interfaces.BusinessObjects.HVR_DVR;

    public interface ITransBase
    {
        string CentralIPAddress { get; }

        long CentralPortNumber { get; }

        string CentralURL { get; }

        void Close();
        string FriendlyName { get; set; }

        bool IsCentralDataEncrypted { get; }

        string ProxyServerURL { get; }

        bool UseCentralURL { get; }
    }

    public interface ITransactionServiceAPI : ITransBase
    {
        IHVRList GetHVRList(string CentralUserName, string CentralPassword, string CompanyName);

        bool PingTransactionService(string encryptPassword);

        bool PingTransactionService();

        IClassXML SendToCentral(IClassXML sendMe);

        /// <summary>
        /// The overloads differ only in their extra arguments: forced encryption, and this one also
        /// takes a DVR GUID.
        /// </summary>
        IClassXML SendToCentral(IClassXML sendMe, bool forceUseEncryption, string dvrGUID);

        IClassXML SendToCentral(IClassXML sendMe, bool forceUseEncryption);

        string SendTransactionToCentral(string encryptedXML);

        /// <summary>
        /// Transaction sends return a string; the overloads add an encryption password and a
        /// forced-encryption flag. The single-string overload takes XML that is already encrypted.
        /// </summary>
        string SendTransactionToCentral(IBelriMexXMLTransaction trans, string encryptPassword);

        string SendTransactionToCentral(IBelriMexXMLTransaction trans, string encryptPassword, bool forceEncryption);

        string SendTransactionToCentral(IBelriMexXMLTransaction trans);
    }

    public interface IActionServiceDVRFromCentral
    {
        void SendHeartbeat(string dvrIPAddress, long portNumber);
    }
}
