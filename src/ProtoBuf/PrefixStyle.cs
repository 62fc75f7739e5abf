namespace ProtoBuf
{
    /// <summary>
    /// Indicates how submessages (sub-objects) are encoded
    /// </summary>
    public enum PrefixStyle
    {
        /// <summary>
        /// No length prefix is used
        /// </summary>
        None,
        /// <summary>
        /// A base-128 length prefix is used, similar to Google's protocol-buffers
        /// </summary>
        Base128,
        /// <summary>
        /// A little-endian 32-bit length prefix is used, similar to .NET remoting
        /// </summary>
        Fixed32,
        /// <summary>
        /// A big-endian 32-bit length prefix is used, common in some binary formats
        /// </summary>
        Fixed32BigEndian
    }

}
