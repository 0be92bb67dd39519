/*
 * Declares read-only properties for a class's XML type, tag and XML string forms; the type enum
 * comes from the API enums namespace.
 */
namespace BelriMex.BusinessObjects
{
    using BelriMex.API.Interfaces.BusinessObjects.Enums;

    public interface IClassXML_old
    {
        BelrimexXMLType GetBelriMexXMLType {get;}
        string XMLClassTag {get;}
        string XMLPackageString {get;}
        string XMLString {get;}
        string XMLStringInternal {get;}
    }
}
