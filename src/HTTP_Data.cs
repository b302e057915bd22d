/*
 * Base for response payloads that read typed values out of a JSONObject by key. SetContent simply
 * calls Parse, whose base version returns true without reading anything. Every protected getter
 * reads jsonData, which this class never assigns, so a subclass must set it before using them.
 */
using UnityEngine;

public class HTTP_Data {
	
    protected JSONObject jsonData;
	
    protected string _getStringData(string key){
		return jsonData.GetString(key);
	}

	protected int _getIntegerData(string key){
		return jsonData.GetInt(key);
	}

	protected bool _getBoolData(string key){
		return jsonData.GetBoolean(key);
	}

	protected long _getLongData(string key){
		return jsonData.GetLong(key);
	}
    
    protected float _getFloatData(string key) {
		return (float)jsonData.GetDouble(key);
	}

	protected JSONObject _getObjectData(string key){
		return jsonData.GetJSONObject(key);
	}

	protected JSONObject[] _getObjectArrayData(string key){
		return jsonData.GetJSONArray(key);
	}
    
	protected int[] _getIntArrayData(string key) {
		return jsonData.GetIntArray(key);
	}

    protected long[] _getLongArrayData(string key) {
		return jsonData.GetLongArray(key);
	}

	protected bool[] _getBooleanArrayData(string key) {
		return jsonData.GetBooleanArray(key);
	}

	protected double[] _getDoubleArrayData(string key) {
		return jsonData.GetDoubleArray(key);
	}
	
	public virtual bool Parse( JSONObject reader ){
		return true;
	}

	public virtual bool SetContent( JSONObject jo ){
		return Parse(jo);
	}
}
