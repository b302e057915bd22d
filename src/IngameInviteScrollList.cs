/*
 * Fetches an invite candidate list from the server each time the object is enabled. It copies each
 * entry except the player's own account into ingameIniviteList and shows up to ten of them on the
 * pooled scrollList rows. Inviting someone sends a request; on success that entry is removed from
 * the local list and CreateInviteList redraws from scratch. Any achievements in the reply are then
 * recorded and shown in a single alarm popup. Offline mode or a failed fetch hides every row and
 * shows the disconnect popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class IngameInviteScrollList : MonoBehaviour
{
	#region [멤버변수]
	/// <summary>
	/// The server list is not capped, so only this many entries are shown in scrollList.
	/// </summary>
	private const int MaxInamaeInviteScrollCount = 10;
    /// <summary>
    /// Below this count the list fits without scrolling, so CreateInviteList resets the drag panel
    /// and disables it.
    /// </summary>
    private const int m_LimitScrollCount = 4;
	public UIGrid m_InviteGrid;
	public UIDraggablePanel m_DragablePanel;
    public IngameScrollUnit[] scrollList;

	/// <summary>
	/// Built fresh from each server reply; index i here matches scrollList[i], but only the first
	/// ten entries get a row.
	/// </summary>
	private List<CRSystem.InGameFriendData> ingameIniviteList = new List<CRSystem.InGameFriendData>();
    #endregion
    #region [유니티 함수]
    void OnEnable()
	{
		// Runs on every enable, so the list is fetched again each time the object is shown.
		StartCoroutine(GameServer_GameInviteList());
	}
	#endregion

	#region 초대 함수

	IEnumerator GameServer_GameInviteList()
	{
        if (OfflineManager.instance.isOfflineMode)
        {
            UnvisibleAllScroll();            
            OfflineManager.instance.DisConnectPop();
            yield break;
        }

		Loading.Create("GameServer_GameInviteList");

		NetQuery.GameInviteList query = new NetQuery.GameInviteList();
		query.SetRequestData();
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		if (netResult.isSuccess)
		{
			NetRecive.GameInviteList packet = netResult.GetReciveData<NetRecive.GameInviteList>();
			ingameIniviteList.Clear();
			// friendCount is the raw reply count; skipping the player's own accountSeq can leave
			// the local list one entry shorter.
			int max = packet.friendCount;
			for (int i = 0; i < max; ++i)
			{
				NetRecive.GameInviteList.InGameInviteInfo friendInfo = packet.GetFriendInfo(i);
				if(friendInfo.accountSeq == HTTP.instance.accountSeq) continue;
				
				CRSystem.InGameFriendData newData = new CRSystem.InGameFriendData();
				
				newData.accountSeq = friendInfo.accountSeq;
				newData.carNo = friendInfo.carNo;
				newData.carClass = CRSystem.GetCarType(friendInfo.carType);
				newData.lastLoginTime = friendInfo.dtLastLogin;
				newData.nickName = friendInfo.nick;
				
				ingameIniviteList.Add(newData);
			}
			
			CreateInviteList();

		}
		else
		{
			UnvisibleAllScroll();
			OfflineManager.instance.DisConnectPop();
		}

		Loading.ReleaseObject();
	}

	void UnvisibleAllScroll()
	{
		// Indexes scrollList up to the constant, so the inspector array must hold at least ten
		// units.
		for (int i = 0; i < MaxInamaeInviteScrollCount; i++)
		{
			NGUITools.SetActive(scrollList[ i ].gameObject, false);
		}
	}

    private void CreateInviteList()
	{
		// Every row is hidden first, so rows left over from a longer earlier list do not stay
		// visible.
		UnvisibleAllScroll();
		
		int MAXFRIEND = ingameIniviteList.Count;
        if (MAXFRIEND < 1)
        {
            return;
        }

		// Example: 14 entries show rows 0 to 9; entries 10 to 13 stay in the list without a row
		// until earlier ones are removed.
		for (int i = 0; i < MAXFRIEND && i < MaxInamaeInviteScrollCount; i++)
		{
			CreateInviteUnit(i);
		}
		
        m_InviteGrid.Reposition();
        // Uses the full list count, not the rows shown: 3 entries reset and freeze the panel,
        // while 4 or more leave it draggable.
        if (MAXFRIEND < m_LimitScrollCount)
        {
            m_DragablePanel.ResetPosition();
            m_DragablePanel.enabled = false;
        }
        else
        {
            m_DragablePanel.enabled = true;
        }
	}

    private void CreateInviteUnit(int index)
    {
        NGUITools.SetActive(scrollList[index].gameObject, true);
        // Row index and list index are the same, so index must be below both the list count and
        // the scrollList length.
        scrollList[index].Init(ingameIniviteList[index], CRSystem.eInGameFriendType.InGame_Invite);
    }
    public void OnInviteIngameFriend(long accountSeq)
    {
        StartCoroutine(GameServer_GameInviteFriend(accountSeq));
    }

    IEnumerator GameServer_GameInviteFriend(long accountSeq)
	{
        if (OfflineManager.instance.isOfflineMode)
        {
            yield break;
        }

		Loading.Create("GameServer_GameInviteFriend");

		NetQuery.RequestIngameFriend query = new NetQuery.RequestIngameFriend();
		query.SetRequestData(accountSeq);
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		if (netResult.isSuccess)
		{
			// The entry is removed and the rows redrawn before the reply packet is read for
			// achievements.
			ResetIngameInviteList(accountSeq);
			NetRecive.RequestIngameFriend packet = netResult.GetReciveData<NetRecive.RequestIngameFriend>();
			// achievement is the number of entries; each one is pushed to AchievementManager and
			// collected for one popup.
			if(packet.achievement != 0)
			{
				AchievementData achievementdata = new AchievementData();
				
				List<AchievementData> achievedatalist = new List<AchievementData>();
				for(int i = 0; i < packet.achievement; i++)
				{
					AchievementManager.UpdateAchievementData(packet.GetAchivementID(i), packet.GetTargetVal(i));
					
					achievementdata.id = packet.GetAchivementID(i);
					achievementdata.missionType = packet.GetMissionType(i);
					achievementdata.cdnNo = packet.GetCDNNumber(i);
					achievementdata.target_val = packet.GetTargetVal(i);
					achievementdata.cur_val = packet.GetTargetVal(i);
					achievedatalist.Add(achievementdata);
				}
				
				AchievementAlarmPopup.Create(achievedatalist.ToArray());
			}
		}
		else
		{
			// System errors stay silent here; all other codes go to FailedInviteRequest.
			if (!netResult.isSystemError)
			{
				FailedInviteRequest(netResult.errorCode);
			}
		}
		Loading.ReleaseObject();
	}

	private void ResetIngameInviteList(long accountSeq)
	{
		int index = FindInviteFriendByAccount(accountSeq);
		
		if (index < 0)
			return;

        // After the removal the whole visible list is rebuilt, so later rows shift up to close the
        // gap.
        ingameIniviteList.Remove(ingameIniviteList[index]);
		
		CreateInviteList();
	}

    private int FindInviteFriendByAccount(long accountSeq)
    {
        int count = ingameIniviteList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (ingameIniviteList[i].accountSeq == accountSeq)
                return i;
        }
		
        return -1;
    }
	
	void FailedInviteRequest(string error)
	{
			// The six listed codes show a popup keyed by the code itself; any other code is
			// treated as a lost connection.
			if(error == "SVC_8111" ||
			error == "SVC_8112" ||
			error == "SVC_8115" ||
			error == "SVC_8116" ||
			error == "SVC_8117" ||
			error == "SVC_8118")
	{
	PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, error);
	}
	else
	{
	OfflineManager.instance.DisConnectPop();
	}
	}
	#endregion
}
