using System.Collections.Generic;
using static CRSystem;

/// <summary>
/// The player's drivers and the last driver trade, kept in CRSystem.
/// </summary>
public class DriverManager
{
	static DriverManager ms_Instance = new DriverManager();
	public static DriverManager instance
	{
		get { return ms_Instance; }
	}

	public bool isModifyDriverInfo = false;

	public Dictionary<long, Driver> dic
	{
		get { return Instance.m_drivers; }
	}

	public long trade_sourceCharNo
	{
		get { return Instance.tradeOutDriver; }
		set { Instance.tradeOutDriver = value; }
	}

	public long trade_newCharNo
	{
		get { return Instance.tradeInDriver; }
		set { Instance.tradeInDriver = value; }
	}
}
