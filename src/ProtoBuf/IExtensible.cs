using System.IO;

namespace ProtoBuf
{
    /// <summary>
    /// Indicates whether all fields are serialized, or whether it is opt-in
    /// </summary>
    public enum ImplicitFields
    {
        /// <summary>
        /// No fields are serialized
        /// </summary>
        None,
        /// <summary>
        /// All public fields and properties are serialized
        /// </summary>
        AllPublic,
        /// <summary>
        /// All fields (public or not) are serialized
        /// </summary>
        AllFields
    }
    /// <summary>
    /// Declared support for complex contracts using specified wire-format
    /// </summary>
    public interface IExtensible {
        /// <summary>
        /// Retrieve the existing (or create a new) IExtension instance for this object.
        /// </summary>
        IExtension GetExtensionObject(bool createIfMissing);
    }


    /// <summary>
    /// Declares the controls available for an extension object; the object is requesting
    /// that data be appened/fetched from the underlying stream, using the supplied format.
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// Open the underlying stream in a mode to append additional data.
        /// </summary>
        /// <returns>The stream to which additional data should be written.</returns>
        Stream BeginAppend();

        /// <summary>
        /// Open the underlying stream in a mode to query the current data.
        /// </summary>
        /// <returns>The stream from which existing data can be read.</returns>
        Stream BeginQuery();

        /// <summary>
        /// Indicate that writing has finished; if commit is false, then any changed should be (if possible) reverted.
        /// </summary>
        /// <param name="stream">The stream originally obtianed by BeginAppend.</param>
        /// <param name="commit">True if the append operation completed successfully; false if it should be reverted if possible.</param>
        void EndAppend(Stream stream, bool commit);

        /// <summary>
        /// Indicates that reading has finished.
        /// </summary>
        /// <param name="stream">The stream originally obtianed by BeginQuery.</param>
        void EndQuery(Stream stream);
        /// <summary>
        /// Obtain the length in bytes of the underlying stream.
        /// </summary>
        int GetLength();
    }
    

}
