/*
 * Shows last week's time-attack ranking as a popup. Create destroys any earlier instance,
 * instantiates the prefab under the object tagged Popup, stores the result handle and calls
 * CreateScrollList. CreateScrollList adds the list prefab as a child and starts the
 * ReqeustPrevWeekRank coroutine. That coroutine shows a loading indicator and sends the ranking
 * query; on success it fills the list and opens a follow-up message chosen from
 * LastWeekTimeAttackAboveCount. The one live instance is kept in a static field, and OnExit
 * reports Done through SendResult before destroying it with ReleaseObject.
 */
using System.Collections;

using UnityEngine;

///<summary>
/// 先週のTimeAttackランキング popup処理
///</summary>
public class LastWeekTimeAttackBG : PopupBase {
	
	//-------------------------------------------------------------------------------
	// Field
	//-------------------------------------------------------------------------------
	//===============================================================================
	// public

	//===============================================================================
	// protected
	protected 	bool	m_ReciveServer		= false;

	//===============================================================================
	// private
	
	//-------------------------------------------------------------------------------
	// static method
	//-------------------------------------------------------------------------------
	//===============================================================================
	// public

	private static LastWeekTimeAttackBG ms_Instance = null;
	public static LastWeekTimeAttackBG Create(
		PopupStd.ResultHandle 	resultHandle
	) {
		// Any earlier popup is destroyed first, so a second Create replaces the popup rather than
		// stacking a new one on top of it.
		ReleaseObject();
		
		var go = Instantiate(Resources.Load("UI/Prefabs/LastWeekTimeAttackBG")) as GameObject;
		
		GameObject popupObj = GameObject.FindGameObjectWithTag("Popup");
		// If no Popup-tagged object exists, the popup stays at the scene root and keeps the
		// prefab's own transform values.
		if (popupObj != null)
		{
		    go.transform.parent = popupObj.transform;
		    go.transform.localPosition = new Vector3(0, 0, -40);
		    go.transform.localRotation = Quaternion.identity;
		    go.transform.localScale = Vector3.one;
		}
		
		ms_Instance = go.GetComponent<LastWeekTimeAttackBG>();
		// The handle is stored before the list and request are started, so a result sent later
		// through SendResult reaches this caller.
		ms_Instance.m_ResultHandle = resultHandle;
		
		
		// The ranking request starts here, so data begins loading as soon as the popup is created.
		ms_Instance.CreateScrollList();
		
		return ms_Instance;
	}
	
	public GameObject lastWeekRankScrollList_Obj;
	private LastWeekRankScrollList lastWeekRankScrollList;

	private void _CreateTestLastWeekData()
	{
		CRSystem.g_Instance.g_data.SetTestLastWeekData();
	}
	
	IEnumerator ReqeustPrevWeekRank()
    {
        Loading.Create("ReqeustPrevWeekRank");
        NetQuery.PrevTimeAttackRanking query = new NetQuery.PrevTimeAttackRanking();
        query.SetTopNumber();

        var netWork = new NetDispatcherResult();

        // DispatchSync runs as a nested coroutine, so the lines below wait for the request to end,
        // and the loading indicator is released on success and on failure alike.
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netWork, true));

        Loading.ReleaseObject();

        // On failure nothing further happens: the list stays empty and no follow-up message is
        // opened.
        if (netWork.isSuccess)
        {
			
            NetRecive.PrevTimeAttackRanking reciveResult = netWork.GetReciveData<NetRecive.PrevTimeAttackRanking>();
            
            // The reward check below reads LastWeekTimeAttackAboveCount from the global data after
            // the list has been built.
            lastWeekRankScrollList.CreateLastWeekTimeAttack(reciveResult);
            
			//	報酬対象
			if (CRSystem.g_Instance.g_data.LastWeekTimeAttackAboveCount >= 0 
			      && CRSystem.g_Instance.g_data.LastWeekTimeAttackAboveCount < 3)
			{
                // Only counts 0, 1 and 2 reach this message; for example 2 passes both tests,
                // while -1 or 3 go to the NotRewardUser branch.
                PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "rewardMent");
			}
			//	圏外
			else
			{
				PopUp pop = PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "NotRewardUser");
				// The not-rewarded message gets a label size of 24 by 24; the reward message keeps
				// its default size.
				pop.SetLabelSize(24, 24);
			}
        }

	}
	
	void CreateScrollList()
	{
		// The list is built from the inspector-assigned prefab and parented to this popup, so
		// ReleaseObject destroys it along with the popup.
		GameObject	goPopup	= Instantiate(lastWeekRankScrollList_Obj) as GameObject;
		goPopup.transform.parent = transform;
		goPopup.transform.localPosition = new Vector3(0,186,0);
		goPopup.transform.localScale = new Vector3(1,1,1);
		// GetComponentInChildren finds the list component whether it sits on the prefab root or on
		// any of its children.
		lastWeekRankScrollList	= goPopup.GetComponentInChildren<LastWeekRankScrollList>();
		
		// lastWeekRankScrollList must already be set at this point, because the coroutine fills it
		// once the response arrives.
		StartCoroutine("ReqeustPrevWeekRank");
	}

	//===============================================================================
	// private
	
	//-------------------------------------------------------------------------------
	// public method
	//-------------------------------------------------------------------------------
	//===============================================================================
	// public
	public static void	ReleaseObject() {
		if (ms_Instance == null) {
			return;
		}
		
		// DestroyImmediate removes the popup and its children, including the scroll list, at once
		// instead of at the end of the frame.
		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}

	// ボタンから登録
	public void	OnExit() {
		// The result is sent before the release, while the instance and its handle still exist.
		SendResult(PopupResult.eResultType.Done, null);
		ReleaseObject();
	}

	//-------------------------------------------------------------------------------
	// protected method
	//-------------------------------------------------------------------------------

	//-------------------------------------------------------------------------------
	// private method
	//-------------------------------------------------------------------------------
}
