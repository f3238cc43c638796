/*
 * Declares delegate signatures for converting JSON input into values and writing objects to a
 * JsonWriter, plus an internal five-state Condition enum.
 */
namespace LitJson
{
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
	
    /// <summary>
    /// Untyped counterpart of the generic importer, taking and returning object.
    /// </summary>
    internal delegate object ImporterFunc (object input);
	
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

    internal delegate void ExporterFunc (object obj, JsonWriter writer);
	
    public delegate IJsonWrapper WrapperFactory ();
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
