/*
 * Keeps a fixed pool of six IngameScrollUnit rows in step with CRSystem.UserData.ingameFriendList.
 * On Awake it hides the pool, activates as many rows as SetUnitCount asks for, and hands them to
 * m_Border with the visible-row count. Deleting a friend sends a server request, then removes the
 * friend from user data and rebuilds the active rows. On enable, a pending flag starts a
 * friend-list fetch, which then starts a rank-list fetch that rebuilds the rows again. Each
 * rebuild stops the border's update, clears ingameUnitList through UnvisibleAllScroll, refills it
 * from index 0, then calls ResetBorder and repositions the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IngameFriendScrollList : MonoBehaviour
{
	#region [멤버변수]
    /// <summary>
    /// Size of the scrollList pool; UnvisibleAllScroll indexes scrollList up to this count, so the
    /// inspector array must hold at least six units.
    /// </summary>
    private const int MaxIngameScrollCount = 6;
	public IngameScrollBorder m_Border;
    public UIGrid m_Grid;
    public IngameScrollUnit[] scrollList;

	/// <summary>
	/// Rows the border treats as visible. SetUnitCount rewrites it to 4 or 5 on every call, and it
	/// is passed to InitBorder and ResetBorder right after.
	/// </summary>
	private int m_CurrentViewUnitNumber = 4;
	/// <summary>
	/// The active subset of scrollList, in pool order. It is refilled from index 0 on every
	/// rebuild, so entry i is always scrollList[i].
	/// </summary>
	private List<IngameScrollUnit> ingameUnitList = new List<IngameScrollUnit>();
	#endregion
	
	#region [유니티 함수]
	void Awake()
	{
		Init();
	}
	#endregion
	
	#region [스크롤 초기화]
	void Init()
	{
		// The overlay is released on both exits below: the empty-list return and the normal end.
		Loading.Create("Make Ingame Friend scroll!");
		
		// Hides every pool row and clears ingameUnitList before any row is chosen, so Init never
		// appends to stale entries.
		UnvisibleAllScroll();

        int MAXFRIEND = CRSystem.UserData.ingameFriendList.Count;
        if (MAXFRIEND < 1)
        {
            Loading.ReleaseObject();
            return;
        }

		// Example: 3 friends gives 3 rows with view 4; 9 friends gives 4 + 2 = 6 rows with view 4.
		int limitObject = SetUnitCount(MAXFRIEND);

		for (int i = 0; i < limitObject; i++)
		{
			NGUITools.SetActive(scrollList[i].gameObject, true);
			ingameUnitList.Add(scrollList[i]);
		}

		m_Border.InitBorder(ingameUnitList, m_CurrentViewUnitNumber, CRSystem.eInGameFriendType.InGame_Friend);
		m_Border.FocusUnit(false);
		m_Grid.Reposition();

		Loading.ReleaseObject();
	}
	
	void UnvisibleAllScroll()
	{	
		// Clearing here is what lets every caller's later Add loop start from an empty list.
		ingameUnitList.Clear();

		for (int i = 0; i < MaxIngameScrollCount; i++)
		{
			NGUITools.SetActive(scrollList[ i ].gameObject, false);
		}
	}
	
	/// <summary>
	/// Number of pool units to show: up to 4 friends shows that many; exactly 5 sets the view to 5
	/// and shows 5; 6 or more shows the view count plus 2, e.g. 4 + 2 = 6. The view goes back to 4
	/// on each call, so a later large list asks for 6 units, not 7.
	/// </summary>
	int SetUnitCount(int _ListCount) {
		int returncount = _ListCount;
		m_CurrentViewUnitNumber = 4;
		if (returncount == 5)
		{
			m_CurrentViewUnitNumber = 5;
			return returncount;
		}
		else if (returncount <= m_CurrentViewUnitNumber)
		{
			return returncount;
		}
		
		return (m_CurrentViewUnitNumber + 2);
	}
	
	#endregion
	
	#region 인게임 친구 삭제 관련 함수
	
	public void BreakeIngameFriend(long accountSeq)
	{
		StartCoroutine(GameServer_DeleteIngameFriend(accountSeq));
	}
	
	/// <summary>
	/// In offline mode the popup is shown and the coroutine returns before the overlay exists, so
	/// that path needs no release.
	/// </summary>
	IEnumerator GameServer_DeleteIngameFriend(long accountSeq)
	{
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            yield break;
        }
		Loading.Create("GameServer_DeleteIngameFriend");

		NetQuery.BreakIngameFriend query = new NetQuery.BreakIngameFriend();
		query.SetRequestData(accountSeq);
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		// On success the local rows are rebuilt. On a failure that is not a system error, the two
		// listed codes show a popup keyed by the code itself, and any other code shows the
		// disconnect popup. System errors show nothing here.
		if (netResult.isSuccess)
		{
			ResetIngameUnitList(accountSeq);
		}
		else
		{
			if (!netResult.isSystemError)
			{
				if (netResult.errorCode == "SVC_8113" ||
					netResult.errorCode == "SVC_8114")
				{
					PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode);
				}
				else
				{
					OfflineManager.instance.DisConnectPop();
				}
			}
		}
		Loading.ReleaseObject();
	}
	
	/// <summary>
	/// Linear search by account over the active rows only; it returns -1 when nothing matches,
	/// which ResetIngameUnitList treats as nothing to do.
	/// </summary>
	int FindIngameUnitListByAccount(long accountSeq)
	{
		int count = ingameUnitList.Count;
		for(int i = 0; i < count; ++i)
		{
			if(ingameUnitList[i].accountSeq == accountSeq)
				return i;
		}
		
		return -1;
	}
	
	void ResetIngameUnitList(long accountSeq)
	{
		// A friend without an active row is not found, so user data stays unchanged for that
		// account.
		int index = FindIngameUnitListByAccount(accountSeq);
	
		if (index < 0)
			return;
	
		// The border's update is stopped before its row list is cleared and refilled; ResetBorder
		// gets the new list afterwards.
		m_Border.StopUpdate();
	
		CRSystem.UserData.RemoveIngameFriend(accountSeq);
		
		UnvisibleAllScroll();
		// The count is taken after the removal, e.g. 5 friends minus one gives 4 rows with view 4.
		int limitcount = SetUnitCount(CRSystem.UserData.ingameFriendList.Count);
		
		for (int i = 0; i < limitcount; i++)
		{
			
			NGUITools.SetActive(scrollList[i].gameObject, true);
			ingameUnitList.Add(scrollList[i]);	
		}
		m_Border.ResetBorder(ingameUnitList, m_CurrentViewUnitNumber);
		m_Grid.Reposition();
	}
	
	
	//when Friend Break User from server on connect, request!
	void OnEnable()
	{
		// 인게임 친구 프렌드 리스트를 받아온다.
		if(CRSystem.UserData.isRequestIngameFriend)
		{
			// The flag is cleared right after the start, so re-enabling does not launch a second
			// request, and a failed request does not set it back.
			StartCoroutine(Request_InGameFriendInfo());
			CRSystem.UserData.isRequestIngameFriend = false;
		}
	}
	
	IEnumerator Request_InGameFriendInfo()
	{
        if (OfflineManager.instance.isOfflineMode)
        {
            // When offline or on failure the refresh flag is cleared here; on success it is
            // cleared only after the rank list arrives in ReciveRankList.
            CRSystem.UserData.isRefreshFriendPage = false;
            yield break;
        }

		Loading.Create("Requeest_InGameFriendInfo");

		NetQuery.GameFriendList query = new NetQuery.GameFriendList();
		query.SetRequestData();
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		if (netResult.isSuccess)
		{
			NetRecive.GameFriendList packet = netResult.GetReciveData<NetRecive.GameFriendList>();
			CRSystem.UserData.SavingUnitList(packet);
			// Started without waiting, so this overlay is released while the rank request runs
			// under its own overlay.
			StartCoroutine(ReciveRankList());
		}
		else
		{
			CRSystem.UserData.isRefreshFriendPage = false;
		}
		Loading.ReleaseObject();
	}
	
	IEnumerator ReciveRankList()
	{
        if (OfflineManager.instance.isOfflineMode)
        {
            yield break;
        }

		Loading.Create("GameServer_GetRankList");

		NetQuery.RankList query = new NetQuery.RankList();
		query.SetRequestData();
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		if (netResult.isSuccess)
		{
			NetRecive.RankList packet = netResult.GetReciveData<NetRecive.RankList>();
			CRSystem.UserData.SavingRankList(packet);
			CRSystem.UserData.isRefreshFriendPage = false;	// 스크롤 영역이 생성된 이후, 다시 리로딩된 처리.
			ResetIngameUnitList();
		}
		Loading.ReleaseObject();
	}
	
	/// <summary>
	/// Rebuilds without an account to match. It sets every pool row's active state explicitly,
	/// hiding rows past the count again after UnvisibleAllScroll already did.
	/// </summary>
	void ResetIngameUnitList()
	{
		m_Border.StopUpdate();
		
		UnvisibleAllScroll();
		
		int MAXFRIEND = SetUnitCount(CRSystem.UserData.ingameFriendList.Count);
		
		for(int i = 0; i < MaxIngameScrollCount; i++)
		{
			if (i < MAXFRIEND)
			{
				NGUITools.SetActive(scrollList[i].gameObject, true);
				ingameUnitList.Add(scrollList[i]);
			}
			else
			{
				NGUITools.SetActive(scrollList[i].gameObject, false);
			}
		}
		
		m_Border.ResetBorder(ingameUnitList, m_CurrentViewUnitNumber);
		m_Grid.Reposition();
	}
	#endregion
}
