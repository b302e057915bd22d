// Stands in for the third-party JSONObject library (keyed getters over parsed JSON); parsing by Newtonsoft.Json.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
	readonly JToken token;

	public JSONObject(string json)
	{
		using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
			token = JToken.ReadFrom(reader);
	}

	JSONObject(JToken token) { this.token = token; }

	JToken Field(string key)
	{
		JToken t = (token as JObject)?[key];
		return t == null || t.Type == JTokenType.Null ? null : t;
	}

	static string Text(JToken t)
	{
		if (t == null) return "";
		return t is JValue v ? Convert.ToString(v.Value, CultureInfo.InvariantCulture) : t.ToString(Formatting.None);
	}

	static double Double(JToken t)
	{
		if (t == null) return 0;
		if (t.Type == JTokenType.Boolean) return (bool)t ? 1 : 0;
		double d;
		return double.TryParse(Text(t), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
	}

	static long Long(JToken t)
	{
		long l;
		return t != null && long.TryParse(Text(t), NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : (long)Double(t);
	}

	static bool Bool(JToken t)
	{
		if (t == null) return false;
		if (t.Type == JTokenType.Boolean) return (bool)t;
		string s = Text(t);
		return s.Equals("true", StringComparison.OrdinalIgnoreCase) || Double(t) != 0;
	}

	static JSONObject Wrap(JToken t) { return t == null ? null : new JSONObject(t); }

	T[] Array<T>(string key, Func<JToken, T> convert)
	{
		JArray a = Field(key) as JArray;
		return a == null ? null : a.Select(convert).ToArray();
	}

	public object Get(string key)
	{
		JToken t = Field(key);
		return t is JValue v ? v.Value : Wrap(t);
	}

	public string GetString(string key) { return Text(Field(key)); }
	public int GetInt(string key) { return (int)Long(Field(key)); }
	public long GetLong(string key) { return Long(Field(key)); }
	public float GetFloat(string key) { return (float)Double(Field(key)); }
	public double GetDouble(string key) { return Double(Field(key)); }
	public bool GetBoolean(string key) { return Bool(Field(key)); }
	public JSONObject GetJSONObject(string key) { return Wrap(Field(key) as JObject); }
	public JSONObject[] GetJSONArray(string key) { return Array(key, Wrap); }
	public int[] GetIntArray(string key) { return Array(key, t => (int)Long(t)); }
	public long[] GetLongArray(string key) { return Array(key, Long); }
	public double[] GetDoubleArray(string key) { return Array(key, Double); }
	public bool[] GetBooleanArray(string key) { return Array(key, Bool); }
	public string[] GetStringArray(string key) { return Array(key, Text); }

	public override string ToString() { return token.ToString(Formatting.None); }
}
