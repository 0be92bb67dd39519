namespace BelriMex.API.Interfaces.Internal
{
    /// <summary>
    /// Same XML members as IClassXML, without the type or package members.
    /// </summary>
    public interface IDataXML
    {
        string XMLString { get; }

        /// <summary>
        /// This is an always non-encrypted copy of the XMLString. This is used internally when the calling user (exe)
        /// changed the state of the boolen.
        /// </summary>
        string XMLStringInternal { get; }

        string XMLClassTag { get; }
    }
}
