/*
 * Reflection metadata for a mapped field or property, plus delegates that create JSON wrappers and
 * convert imported values.
 */
using System;
using System.Reflection;
namespace LitJson
{
internal struct PropertyMetadata
{
public MemberInfo Info;
public bool IsField;
public Type Type;
}

public delegate IJsonWrapper WrapperFactory ();

internal delegate object ImporterFunc (object input);

public delegate TValue ImporterFunc<TJson,TValue> (TJson input);

}
