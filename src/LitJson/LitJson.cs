/*
 * Declares LitJson's delegate types for custom export, import and wrapper creation, plus an
 * internal member-metadata struct and the Condition enum.
 */
namespace LitJson
{
	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
	
	public delegate TValue ImporterFunc<TJson,TValue>(TJson input);
	
	public delegate IJsonWrapper WrapperFactory();

	struct PropertyMetadata
	{
		public System.Reflection.MemberInfo Info;
		public bool IsField;
		public System.Type Type;
	}

	enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}

	delegate void ExporterFunc(object obj,
			JsonWriter writer);
	
	delegate object ImporterFunc(object input);
}
