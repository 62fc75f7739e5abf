namespace ProtoBuf
{
    /// <summary>
    /// Specifies the method used to encode values on the wire
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// The default encoding for the value's type
        /// </summary>
        Default = 0,
        /// <summary>
        /// Zig-zag encoded variant
        /// </summary>
        ZigZag = 1,
        /// <summary>
        /// Two's complement variant
        /// </summary>
        TwosComplement = 2,
        /// <summary>
        /// Fixed-size encoding
        /// </summary>
        FixedSize = 3,
        /// <summary>
        /// Group encoding for sub-objects
        /// </summary>
        Group = 4
    }
}
