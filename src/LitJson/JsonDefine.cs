/*
 * Internal JSON state conditions, plus callbacks that write an object, untyped or typed, to a
 * JsonWriter.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray = 0,
        InObject,
        NotAProperty,
        Property,
        Value,
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
}
