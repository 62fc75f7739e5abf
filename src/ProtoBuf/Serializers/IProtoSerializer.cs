/*
 * Extends the serializer contract with type-level hooks: a serializer can report and invoke
 * callbacks for a TypeModel.CallbackType and create instances from a ProtoReader. ISerializerProxy
 * exposes an underlying IProtoSerializer.
 */
namespace ProtoBuf.Serializers
{
    internal interface IProtoTypeSerializer : IProtoSerializer
    {
        bool HasCallbacks(ProtoBuf.Meta.TypeModel.CallbackType callbackType);

        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, ProtoBuf.Meta.TypeModel.CallbackType callbackType, SerializationContext context);
    }

    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
