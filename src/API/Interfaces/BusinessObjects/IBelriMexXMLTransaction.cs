/*
 * Describes an XML transaction: the full XmlNode, its ICICommData routing part (as object or XML
 * string), and the wrapped package. The package is available as an object or an XML string, and
 * its BelrimexXMLType comes from PackageXMLType.
 */
namespace BelriMex.API.Interfaces.BusinessObjects
{
    public interface IBelriMexXMLTransaction : IClassXML
    {
        System.Xml.XmlNode FullXMLTransaction { get; }

        ICICommData GetCICommData();

        string GetCICommDataXMLString();

        object GetPackageObject();

        string GetPackageXMLString(bool WithPackageXML);

        string GetPackageXMLString();


        Enums.BelrimexXMLType PackageXMLType { get; }

        string TransactionID { get; set; }

        string TransID { get; set; }
    }
}
