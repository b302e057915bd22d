/*
 * Holds one quality setting, read from PlayerPrefs when constructed and written back by
 * SavePlayOptionAll; the key is the PlayQuality member's name, and Default is used when nothing is
 * stored.
 */
using UnityEngine;

public class PlayOption
{
	public enum eQuality
	{
		PlayQuality = -2,
	    None        =-1,
	    Default     = 0,
	    Low,
	    End,
	    High = Default,
	}
	
	private eQuality m_Quality;
	public eQuality quality					{ get {return m_Quality; } set {m_Quality=value;}}
	/// <summary>
	/// Reads and writes the same field as quality.
	/// </summary>
	public eQuality mglShadowQuality		{ get {return m_Quality; } set {m_Quality=value;}}

	
	public PlayOption()
	{
		LoadPlayOptionAll();
	}
	
	public bool SaveQuality()
	{
		PlayerPrefs.SetInt(eQuality.PlayQuality.ToString(), (int)quality );
		return true;
	}
	
	
	public void SavePlayOptionAll()
	{
		SaveQuality();
	}
	void LoadPlayOptionAll()
	{
		quality			= (eQuality)PlayerPrefs.GetInt(eQuality.PlayQuality.ToString(), (int)eQuality.Default);
	}
}
