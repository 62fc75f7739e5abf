/*
 * Protobuf serializers for unsigned 16-, 32- and 64-bit integers, each calling the matching
 * ProtoReader or ProtoWriter primitive. None needs the field's prior value, and each returns the
 * value it reads, boxed.
 */
using System;
namespace ProtoBuf.Serializers
{ 
    class UInt16Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(System.UInt16);
        public UInt16Serializer(ProtoBuf.Meta.TypeModel model) { }
#pragma warning disable 1591
        public virtual Type ExpectedType {  get { return expectedType; } }
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        /// <summary>
        /// The incoming value is ignored because RequiresOldValue is false; the result is a boxed
        /// ushort.
        /// </summary>
        public virtual object Read(object value, ProtoReader source)
            => source.ReadUInt16();

        /// <summary>
        /// This unboxing cast needs value to be exactly a boxed UInt16; a boxed int, for example,
        /// throws InvalidCastException.
        /// </summary>
        public virtual void Write(object value, ProtoWriter dest)
            => global::ProtoBuf.ProtoWriter.WriteUInt16((System.UInt16)value, dest);

#pragma warning restore 1591
    }
    sealed class UInt32Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(System.UInt32);
        public UInt32Serializer(ProtoBuf.Meta.TypeModel model) {}
#pragma warning disable 1591
        public Type ExpectedType {  get { return expectedType; } }
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public object Read(object value, ProtoReader source)
            => source.ReadUInt32();

        public void Write(object value, ProtoWriter dest)
            => ProtoBuf.ProtoWriter.WriteUInt32((System.UInt32)value, dest);

#pragma warning restore 1591
    }
    sealed class UInt64Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(System.UInt64);
        public UInt64Serializer(ProtoBuf.Meta.TypeModel model) { }
#pragma warning disable 1591
        public Type ExpectedType {  get { return expectedType; } }
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        /// <summary>
        /// Reads the field as a UInt64 and boxes it; the passed value is not used.
        /// </summary>
        public object Read(object value, ProtoReader source)
            => source.ReadUInt64();

        public void Write(object value, ProtoWriter dest)
            => ProtoBuf.ProtoWriter.WriteUInt64((System.UInt64)value, dest);
#pragma warning restore 1591
    }
}
