/*
 * Hosts the driver-trade panel as a single-instance popup. Create replaces any open one, loads the
 * prefab and starts InitTrade, and ExitPopup reports Ok or Cancel before destroying it.
 */
using UnityEngine;

public class TradeCharacterPop : PopupBase {
	public TradeCharacterEvent m_tradeChar;
	
	static TradeCharacterPop ms_Instance = null;
	
	public static TradeCharacterPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		ms_Instance = new TradeCharacterPop();
		GameObject obj = ms_Instance.SetPopup("UI/Prefabs/TradeCharacterPop");
		// ms_Instance switches to the component on the loaded prefab.
		ms_Instance = obj.GetComponent<TradeCharacterPop>();

		ms_Instance.m_ResultHandle = resultHandle;
		
		ms_Instance.m_tradeChar.InitTrade();
		
		return ms_Instance;
	}
	
	public static void ReleaseObject()
	{
		if(ms_Instance == null)
			return ;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	public void ExitPopup(bool isSuccess)
	{
		if(isSuccess)
			SendResult(PopupResult.eResultType.Ok);
		else
			SendResult(PopupResult.eResultType.Cancel);
		
		ReleaseObject();
	}
	
	void OnExit() {
		ExitPopup(false);
	}
}
