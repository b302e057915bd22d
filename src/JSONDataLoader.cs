using UnityEngine;

//인터페이스 Loader (From Resource, From Asset At Run Time)
//! JSON 데이터 파일 로드 Interface
public interface IJSONDataLoader
{
	JSONObject LoadJSON(string path, string filename);
}

//! JSON 데이터 파일 로드 Implements 
class JSONDataLoaderFromResource : IJSONDataLoader
{
	public JSONObject LoadJSON(string path, string filename)
	{
		// The path and filename are joined without a separator, so path needs its own trailing
		// slash.
		string loadPath = path + filename;

		// A missing resource leaves jsonFile null, and reading .text then throws.
		TextAsset jsonFile = (TextAsset) Resources.Load(loadPath, typeof(TextAsset));
		JSONObject jsData = new JSONObject (jsonFile.text);
		
		return jsData;
	}
}

//! JSON 데이터 파일 로드 Implements 
class JSONDataLoaderFromAssetBundle : IJSONDataLoader
{
	/// <summary>
	/// This implementation also loads from Resources, the same way as the resource loader.
	/// </summary>
	public JSONObject LoadJSON(string path, string filename)
	{
		string loadPath = path + filename;
		
		TextAsset jsonFile = (TextAsset) Resources.Load(loadPath, typeof(TextAsset));
		JSONObject jsData = new JSONObject (jsonFile.text);
		
		return jsData;
	}
}
