/*
 * Value type wrapping one readonly int; its field and constructor are internal, so code outside
 * the assembly cannot read or set it.
 */
using ProtoBuf.Serializers;
using ProtoBuf.Meta;

namespace ProtoBuf
{
    /// <summary>
    /// A token representing an in-process SubItem (consider it an "open block")
    /// </summary>
    public struct SubItemToken
    {
        internal readonly int value;

#pragma warning disable RCS1213 // Remove unused member declaration.
        internal SubItemToken(int value) { this.value = value; }
#pragma warning restore RCS1213 // Remove unused member declaration.
    }
}
