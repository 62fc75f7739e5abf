/*
 * Decorator that stores a Uri through an inner string serializer and rebuilds it on read.
 */
using System;

namespace ProtoBuf.Serializers
{
    sealed class UriDecorator : ProtoDecoratorBase
    {
        private static readonly Type expectedType = typeof(System.Uri);

        public UriDecorator(ProtoBuf.Meta.TypeModel model, IProtoSerializer
            tail) : base(tail) { }
#pragma warning disable 1591

        public override Type ExpectedType { get { return expectedType; } }
        public override bool RequiresOldValue { get { return false; } }

        public override bool ReturnsValue { get { return true; } }

        public override void Write(object value, ProtoWriter dest)
        {
            System.Uri uri = (System.Uri)value;
            // Absolute URIs are written in their normalized AbsoluteUri form; relative ones keep
            // their original text.
            Tail.Write(uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString, dest);
        }

        public override object Read(object value, ProtoReader source)
        {
            string s = (string)Tail.Read(null, source);
            // An empty string reads back as null, and any other text may be relative or absolute.
            return s.Length == 0 ? null : new Uri(s, UriKind.RelativeOrAbsolute);
        }
#pragma warning restore 1591
    }
}
