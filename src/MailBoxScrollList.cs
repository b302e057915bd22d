/*
 * Runs the gift mailbox. It fetches the gift list from the server and turns each entry into a
 * MailBoxData with a sender nickname. It shows the entries through a fixed pool of row objects
 * that MailBoxScrollBorder recycles while scrolling. The data list and the active row list are
 * passed to the border by reference, so both sides work on the same objects and the border may
 * reorder the row list. Claiming all gifts, or a single row removing its entry, rebuilds the rows
 * in reset mode; claiming all also refreshes user info, the gift list and the item inventory.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MailBoxScrollList : MonoBehaviour 
{
	#region Variable
	private int presentCount;
	/// <summary>
	/// Size of the row pool. scrollList must hold at least this many rows, since UnvisibleAllScroll
	/// deactivates indexes 0 through 5.
	/// </summary>
	private const int MaxMailBoxScrollCount = 6; 
	/// <summary>
	/// CreateMailBox clears and refills this list in place rather than replacing it, so the
	/// reference the border got from InitBorder keeps showing the current data.
	/// </summary>
	public List<CRSystem.MailBoxData>   mailBoxDataList = new List<CRSystem.MailBoxData>();
    /// <summary>
    /// Active rows in display order, shared with the border, which moves rows between the two ends
    /// of this list as it scrolls.
    /// </summary>
    private List<MailBoxScrollUnit>   mailBoxUnitList = new List<MailBoxScrollUnit>();
    /// <summary>
    /// Visible row count handed to the border. SetUnitCount sets it to 5 for exactly 5 entries
    /// and back to 4 otherwise.
    /// </summary>
    private int m_CurrentViewUnitNumber = 4;    //현재 보여줘야할 초기 버튼의 개수 
    public MailBoxScrollUnit[] scrollList;
    public MailBoxScrollBorder m_Border;
    public UIGrid giftGrid;
    public UIButton allOkButton;
    public GameObject m_NoGit;
	#endregion
	#region Proerty
	public int mailBoxCount { get { return mailBoxDataList.Count; } }		// mailBox 갯수, 또는 mailBox 엑셀 데이터 갯수
	#endregion

	#region public

    /// <summary>
    /// Returns the present sequence of the entry at index, or 0 when index is at or past the end of
    /// the list.
    /// </summary>
    public long _presentSeq(int index)
    {
        if (index < mailBoxDataList.Count)
        {
            return mailBoxDataList[index].presentSeq;
        }

        return 0;
    }
	/// <summary>
	/// The claim-all button stays disabled until a gift list arrives that has entries.
	/// </summary>
	public void Init()
    {
        allOkButton.isEnabled = false;

		StartCoroutine(ReciveGiftList(false));
	}
	#endregion

	#region Private
    /// <summary>
    /// Requests the gift list under a loading indicator. isReset false builds the rows for the
    /// first time; true rebuilds them after gifts were claimed. On failure the previous rows stay
    /// as they are and only the indicator is released.
    /// </summary>
    private IEnumerator ReciveGiftList( bool isReset )
    {
        Loading.Create("ReciveGiftList");

        NetQuery.GiftList query = new NetQuery.GiftList();
        query.ban();

        NetDispatcherResult giftResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, giftResult));
		if (giftResult.isSuccess)
		{
            NetRecive.GiftList recivePacket = giftResult.GetReciveData<NetRecive.GiftList>();
            CreateMailBox( recivePacket, isReset );
            // Sets the button again from the server's result count, after CreateMailBoxUnit has
            // already set it from the list size.
            if( recivePacket.m_resultCount > 0 )
            {
                allOkButton.isEnabled = true;
            }
            else
            {
                allOkButton.isEnabled = false;
            }
        }

        Loading.ReleaseObject();
    }

    /// <summary>
    /// Rebuilds mailBoxDataList from the packet, one entry per result index. The nickname defaults
    /// to the localized WithOutUserGift text. It is replaced only when the sender's account matches
    /// a total-ranking entry whose user id resolves to an app friend.
    /// </summary>
    public void CreateMailBox( NetRecive.GiftList mailBox, bool isReset)
    {
        mailBoxDataList.Clear();

        for (int i = 0; i < mailBox.m_resultCount; i++)
        {
            CRSystem.MailBoxData  data = new CRSystem.MailBoxData();
            data.senderType = mailBox.GetSenderType(i);
            data.accountSeq = mailBox.GetAccountSeq(i);
            data.presentSeq = mailBox.GetPresentSeq(i);
            data.acceptableDate = mailBox.GetDate(i);
            data.presentQty = mailBox.GetPresentQty(i);
            data.presentType = mailBox.GetPresentType(i);
            data.itemNo = mailBox.GetItemNo(i);
            data.nickName = Localization.instance.Get("WithOutUserGift");
	            
            //친구정보를 가져온다.
            List<CRSystem.RankData> list = CRSystem.Env.instance.GetRankDataList(CRSystem.eRankType.Total);
            CRSystem.RankData selectedRankData = null;
            // The loop has no break, so if several ranking entries share the account, the last one
            // wins.
            foreach (CRSystem.RankData rankData in list)
            {
                if (rankData.accountSeq == data.accountSeq)
                {
                    selectedRankData = rankData;
                }
            }

            if (selectedRankData != null)
            {
                SocialPlatformData.SocialPlatformFriendData userData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendDataForGameServerID(selectedRankData.userId);
                if (userData != null)
                {
                    data.nickName = userData.nickName;
                }
            }

            mailBoxDataList.Add(data);
        }

        CreateMailBoxUnit(isReset);
    }

    /// <summary>
    /// Shows as many pool rows as SetUnitCount allows and hands them to the border. In reset mode
    /// the border's updating is stopped first, because UnvisibleAllScroll clears the same row list
    /// the border scrolls; ResetBorder then restarts from the first entry. On the first build,
    /// InitBorder and then FocusUnit(false, 0) fill the rows from index 0.
    /// </summary>
    private void CreateMailBoxUnit( bool isReset )
    {
        if (isReset == true)
        {
            m_Border.StopUpdate();
        }

        UnvisibleAllScroll();
	    int count = SetUnitCount(mailBoxDataList.Count);
	    for (int i = 0; i < count; ++i)
	    {
		    NGUITools.SetActive(scrollList[i].gameObject, true);
		    mailBoxUnitList.Add(scrollList[i]);
	    }

        if (isReset == true)
        {
            m_Border.ResetBorder(mailBoxUnitList, m_CurrentViewUnitNumber);
        }
        else
        {
            m_Border.InitBorder(mailBoxUnitList, mailBoxDataList, m_CurrentViewUnitNumber);
            m_Border.FocusUnit(false, 0);
        }

        // Lays out the active rows after the border has filled them with data.
        giftGrid.Reposition();

        if (mailBoxDataList.Count > 0)
        {
            allOkButton.isEnabled = true;
            m_NoGit.SetActive(false);
        }
        else
        {
            allOkButton.isEnabled = false;
            m_NoGit.SetActive(true);
            // An empty mailbox also clears the new-item notice.
            GameEventSystem.instance.OnMailBoxNewItem(false);
        }
    }

    /// <summary>
    /// Empties the active row list and hides every pool row; the caller then reactivates the rows
    /// it needs.
    /// </summary>
    private void UnvisibleAllScroll()
    {
        mailBoxUnitList.Clear();
        for (int i = 0; i < MaxMailBoxScrollCount; ++i)
        {
            NGUITools.SetActive(scrollList[i].gameObject, false);
        }
    }

    /// <summary>
    /// Removes only the first entry with the given sequence. Leaving the loop right after Remove
    /// stops the enumeration from going on over the changed list.
    /// </summary>
    private void RemoveMailBoxData(long presentSeq)
    {
        foreach (CRSystem.MailBoxData data in mailBoxDataList)
        {
            if (data.presentSeq == presentSeq)
            {
                mailBoxDataList.Remove(data);
                break;
            }
        }
    }

    /// <summary>
    /// A row calls this after its gift is claimed or expires; it drops the entry and rebuilds the
    /// rows in reset mode.
    /// </summary>
    public void RemoveMailBoxList(long presentSeq)
    {
        RemoveMailBoxData(presentSeq);
        CreateMailBoxUnit(true);
    }

    /// <summary>
    /// Chooses how many pool rows to activate and, as a side effect, the visible count passed to
    /// the border. For example, 3 gifts give 3 rows with a visible count of 4; 5 gifts give 5 rows
    /// with a count of 5; 9 gifts give 6 rows (4 + 2), the two extra rows being the ones the border
    /// recycles.
    /// </summary>
    private int SetUnitCount(int _ListCount)
    {
        //현재 리스트 개수에 따라 Unit 개수 리턴 
        int unitCount = _ListCount;
        //특수 케이스 ( 현재 개수가 초기 해상도에 딱 맞는 순간 추가로 보여줘야할 Unit 개수 해상도만큼 더해주므로 초기 해상도 모자람 )
        if (unitCount == 5)
        {
            // With exactly 5 gifts the visible count becomes 5 and 5 rows are returned. Other
            // counts restore the visible count to 4, so larger lists stay within the 6-row pool.
            m_CurrentViewUnitNumber = 5;
            return unitCount;
        }
        m_CurrentViewUnitNumber = 4;
        if (unitCount <= m_CurrentViewUnitNumber)
        {
            return unitCount;
        }
        else
        {
            return (m_CurrentViewUnitNumber + 2);
        }
    }
    /// <summary>
    /// Claims every gift at once. In offline mode it only shows the offline popup.
    /// </summary>
    public void OnAllRecvGift()
    {
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("[OnAllRecvGift]");

        StartCoroutine(ReqeustReciveAllGift());
    }

    /// <summary>
    /// Sends the claim-all query under a loading indicator. On success the refresh flow starts and
    /// a done popup appears. Error SVC_4020 releases the indicator early, shows the OverSendItem
    /// popup and leaves, so the release at the end is not reached a second time. Other failures
    /// that are not system errors show the disconnect popup.
    /// </summary>
    private IEnumerator ReqeustReciveAllGift()
    {
        Loading.Create("ReqeustReciveAllGift");

        NetQuery.ReciveAllGift query = new NetQuery.ReciveAllGift();
        query.bdc();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

        if (netResult.isSuccess == true)
        {
            RecvAllGiftCompleteServer();
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "RecvAllGiftComplete");
        }
        else if (netResult.errorCode == "SVC_4020")
        {
            Loading.ReleaseObject();
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "OverSendItem");
            yield break;
        }
        else
        {
            if (netResult.isSystemError == false)
                OfflineManager.instance.DisConnectPop();
        }

        Loading.ReleaseObject();
    }

    /// <summary>
    /// Clears the new-item notice, then refreshes state through RecvCompleteGift.
    /// </summary>
    public void RecvAllGiftCompleteServer()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("[Gift::RecvAllGiftCompleteServer]");

        GameEventSystem.instance.OnMailBoxNewItem(false);
        StartCoroutine(RecvCompleteGift());
    }

    /// <summary>
    /// User info is awaited first. The gift list rebuild and the item list request then start
    /// together, and neither is awaited.
    /// </summary>
    private IEnumerator RecvCompleteGift()
    {
        yield return StartCoroutine(WaitForGetUserInfo());
        StartCoroutine(ReciveGiftList(true));
        StartCoroutine(ReqItemList());
    }

    /// <summary>
    /// Fetches user info and passes it to the environment. A failed request changes nothing apart
    /// from releasing the indicator.
    /// </summary>
    private IEnumerator WaitForGetUserInfo()
    {
        Loading.Create("WaitForGetUserInfo");

        NetQuery.UserInfo userInfo = new NetQuery.UserInfo();
        userInfo.bfq();

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(userInfo, dispatcherResult));
        if (dispatcherResult.isSuccess)
        {
            NetRecive.UserInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.UserInfo>();
            CRSystem.Env.instance.DoResponseNetUserInfo(recivePacket, false);
        }

        Loading.ReleaseObject();
    }

    /// <summary>
    /// Skipped in offline mode; otherwise it requests the item list and applies it.
    /// </summary>
    IEnumerator ReqItemList()
    {
        if (OfflineManager.instance.isOfflineMode == true)
        {
            yield break;
        }

        Loading.Create("ReqItemList");
        NetQuery.ItemList query = new NetQuery.ItemList();
        query.reqItemList();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		if (netResult.isSuccess)
		{
			NetRecive.ItemList packet = netResult.GetReciveData<NetRecive.ItemList>();
			GetItemListCompleteServer(packet);
		}

        Loading.ReleaseObject();
    }

	/// <summary>
	/// Replaces the local item inventory. It clears the data, resolves each item number to one or
	/// more item codes, and gives each code that entry's count. Any code at or above
	/// CarComponentFirstItem also sets ToolBox to 1. DoResponseItemList runs after the whole
	/// inventory is rebuilt.
	/// </summary>
	void GetItemListCompleteServer( NetRecive.ItemList itemList )
	{
		if(itemList != null)
		{
			if(CRSystem.Env.instance.m_MyItemInfo == null)
				CRSystem.Env.instance.m_MyItemInfo = new CRSystem.ItemInfo();
			
			CRSystem.Env.instance.m_MyItemInfo.ClearData();
			
			for (int i=0; i<itemList.m_ItemCount; ++i)
			{	
				List<CRSystem.eItemCode> itemlist;
				ItemDataBase.inst.GetItemIndexFromRandomIndex(itemList.GetItemNo(i), out itemlist);
				
				for(int j=0; j < itemlist.Count; ++j)
				{
					CRSystem.eItemCode code = itemlist[j];
					
					int data = itemList.GetCount(i);
					CRSystem.Env.instance.m_MyItemInfo.SetItemCount(code, data);
					
					if(code >= CRSystem.eItemCode.CarComponentFirstItem)		// 차량 부품이면 
						CRSystem.Env.instance.m_MyItemInfo.SetItemCount( CRSystem.eItemCode.ToolBox, 1);		// 투박스 활성화
				}
			}
			
			CRSystem.Env.instance.DoResponseItemList();
		}
	}
	#endregion
}
