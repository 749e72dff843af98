/*
 * Holds internal states and callback shapes for JSON reading and writing. Condition names
 * positions inside JSON, such as array, object or property. The delegates plug in custom
 * exporters, importers, factories and wrappers, and JsonType labels a value's kind.
 */
using System;

namespace LitJson {
    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

    internal delegate object FactoryFunc ();
    public delegate T FactoryFunc<T> ();

    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);

    /// <summary>
    /// Because this is a flags enum, Serializing | Deserializing (3) ignores a member both ways,
    /// while Never (0) ignores it in neither.
    /// </summary>
    [Flags]
    public enum JsonIgnoreWhen {
        Never = 0,
        Serializing = 1,
        Deserializing = 2
    }

    public enum JsonType {
        None,

        Object,
        Array,
        String,
        Natural,
        Real,
        Boolean
    }

    public delegate IJsonWrapper WrapperFactory ();
}
