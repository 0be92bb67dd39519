namespace BelriMex.API.Interfaces.BusinessObjects
{
    public interface IClassXML
    {
        string XMLString { get; }

        /// <summary>
        /// This is an always non-encrypted copy of the XMLString. This is used internally when the calling user (exe)
        /// changed the state of the boolen.
        /// </summary>
        string XMLStringInternal { get; }

        /// <summary>
        /// XML element name for this class.
        /// </summary>
        string XMLClassTag { get; }

        /// <summary>
        /// Gets the BelrimexXMLType enum value for this class. When override in derived classes it will return a 
        /// value for that class. ONLY Classes that implement IBelriMexXMLTransaction will return a non-Unknown value.
        /// Classes that do not implement IBelriMexXMLTransaction will always return Unknown.
        /// </summary>
        Enums.BelrimexXMLType GetBelriMexXMLType { get; }

        /// <summary>
        /// XML text of the package this object carries.
        /// </summary>
        string XMLPackageString { get; }
    }
}
