/*
 * Displays one gift row and claims its gift. Init fills the row from a MailBoxData: a localized
 * message built from the sender and present type, a remaining-time label, and sprites. Claiming
 * sends the gift's sequence to the server and applies the reward to player data. Item gifts, and
 * gifts whose time has run out, first refresh the item inventory and then ask MailBoxScrollList to
 * drop the entry and rebuild its rows.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MailBoxScrollUnit : MonoBehaviour 
{
	#region Variable
	/// <summary>
	/// The entry now shown. The border replaces it by calling Init again whenever it recycles this
	/// row.
	/// </summary>
	public CRSystem.MailBoxData data;

    public UISprite backSprite;
    public UISprite buttonSprite;
    public UILabel commentLabel;
    public UILabel dDayLabel;

    public UISysFontLabel sysFontCommontLabel;

    /// <summary>
    /// Owning list, used to remove this row's entry after a claim or expiry.
    /// </summary>
    public MailBoxScrollList mailBoxScrollList;
	#endregion

    /// <summary>
    /// The system-font label carries the message text, so it is switched on when the row wakes.
    /// </summary>
    private void Awake()
    {
        NGUITools.SetActive(sysFontCommontLabel.gameObject, true);
    }
    /// <summary>
    /// The scroll border calls this each time it gives the row an entry, so every shown field is
    /// overwritten each time.
    /// </summary>
    public void Init(CRSystem.MailBoxData mailBox)
    {
        data = mailBox;

        SetMessage( data.nickName );
        SetDate( data.acceptableDate );

        if (data.accountSeq == -1)
        {
            backSprite.spriteName = "PTRanking1";
        }
        else
        {
            backSprite.spriteName = "PTRanking1";
        }

        // Present type 001 gets a different button sprite from every other type.
        if (data.presentType == "001")
        {
            buttonSprite.spriteName = "BTTire4";
        }
        else
        {
            buttonSprite.spriteName = "BTEventBox";
        }
    }

    /// <summary>
    /// The present text is the item name for type 004 and the localized RecvType_ text for other
    /// types. Sender type 100 formats its Sender_ template with three arguments: name, present text
    /// and quantity. Other sender types pass only the present text and quantity, and name goes
    /// unused.
    /// </summary>
    public void SetMessage( string name )
    {
        //GetTextTable [key("Sender_" + key100) + key001 + key100] 
        string resultValue;
        if (data.presentType == "004")   //itemNo
        {
            resultValue = Localization.instance.Get("itemcodeName" + data.itemNo);
        }
        else
        {
            resultValue = Localization.instance.Get("RecvType_" + data.presentType);
        }

        if (data.senderType == "100")
        {
            string key = Localization.instance.Get("Sender_" + data.senderType);
            string message = string.Format(key, name, resultValue, data.presentQty);
            sysFontCommontLabel.Text = message;
        }
        else
        {
            string key = Localization.instance.Get("Sender_" + data.senderType);
            string message = string.Format(key, resultValue, data.presentQty);
            sysFontCommontLabel.Text = message;
        }
    }

    /// <summary>
    /// Shows how long the gift is still kept. The date is cut at the first '.', 'U', 'T' or 'C',
    /// which drops fractional seconds or a zone suffix. The rest must match yyyy-MM-dd HH:mm:ss, or
    /// ParseExact throws FormatException.
    /// </summary>
    public void SetDate( string date )
    {
        //"2013-08-25 19:15:11.0"
        char[] delimiters = new char[] { 'U', 'T', 'C', '.' };
 
        string[] resultDate = date.Split(delimiters);

        DateTime dateTime =
            DateTime.ParseExact(resultDate[0], "yyyy-MM-dd HH:mm:ss", null);

        // Gap to the local clock. For a past date all of its parts are zero or negative, so it
        // lands in the final branch.
        TimeSpan gap = dateTime - DateTime.Now;
        // Whole days are checked first. For example, a gap of 2 days 5 hours shows 2 days, and 0
        // days 3 hours 20 minutes shows 3 hours.
        if (gap.Days > 0)
        {
            dDayLabel.text = string.Format(Localization.instance.Get("StoredPeriod_Day"), gap.Days);
        }
        else if (gap.Hours >= 1)
        {
            dDayLabel.text = string.Format(Localization.instance.Get("StoredPeriod_Hour"), gap.Hours );
        }
        else if (gap.Minutes > 0)
        {
            // The minute count is prefixed with an NGUI color tag before it goes into the
            // template.
            string message = "[DF0101]" + gap.Minutes;
            dDayLabel.text = string.Format(Localization.instance.Get("StoredPeriod_Minute"), message);
        }
        else
        {
            // With under one minute left, or already past, the inventory is refreshed and the
            // entry is removed from the list.
            StartCoroutine(ReqItemList(data.presentSeq));
        }
    }

    /// <summary>
    /// In offline mode it only shows the offline popup; otherwise it claims this row's gift.
    /// </summary>
    private void OnGetGift()
    {
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        StartCoroutine(ReqeustRecvGift( data.presentSeq ));
    }

    /// <summary>
    /// Claims one gift by its sequence. Errors SVC_8003 and SVC_4019 show their popups and leave
    /// the entry in place. SVC_4021 starts an inventory refresh that later removes the entry, then
    /// shows Fail_Acceptance. Each early branch releases the loading indicator itself before yield
    /// break.
    /// </summary>
    private IEnumerator ReqeustRecvGift( long presentSeq )
    {
        Loading.Create("ReqeustRecvGift");

        NetQuery.ReciveGift query = new NetQuery.ReciveGift();
        query.bdd(presentSeq);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

        if (netResult.isSuccess == true)
        {
            NetRecive.ReciveGift packet = netResult.GetReciveData<NetRecive.ReciveGift>();
            RecvGiftCompleteServer(packet);
        }
        else if (netResult.errorCode == "SVC_8003")
        {
            Loading.ReleaseObject();
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "OverSendTire");
            yield break;
        }
        else if (netResult.errorCode == "SVC_4019")
        {
            Loading.ReleaseObject();
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "OverSendItem");
            yield break;
        }
        else if (netResult.errorCode == "SVC_4021")
        {
            StartCoroutine(ReqItemList(data.presentSeq));
            Loading.ReleaseObject();
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "Fail_Acceptance");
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
    /// Applies a successful claim. Types 001 to 003 assign the returned quantity to tires, supply
    /// and money, and log it with type number 1 to 3 and the quantity in the matching slot. Type
    /// 004 keeps the entry for now, because ReqItemList removes it after the inventory refresh.
    /// </summary>
    private void RecvGiftCompleteServer( NetRecive.ReciveGift mailBox )
    {
        bool isCompleteDelete = true;

        if (mailBox.m_PresentType == "001")
        {
            // The quantity is assigned to the tire count, not added to it.
            PlayerDataBase.instance.Tire = (int)mailBox.m_PresentQTY;  //타이어
            Generic_HTTP_Log.PresentRecive(data.senderType, data.accountSeq, data.presentSeq, 1, 0, 0, mailBox.m_PresentQTY);
        }
        else if (mailBox.m_PresentType == "002")
        {
            PlayerDataBase.instance.m_Supply = mailBox.m_PresentQTY; //부품
            Generic_HTTP_Log.PresentRecive(data.senderType, data.accountSeq, data.presentSeq, 2, 0, mailBox.m_PresentQTY, 0);
        }
        else if (mailBox.m_PresentType == "003")
        {
            PlayerDataBase.instance.m_Money = mailBox.m_PresentQTY;       //골드
            Generic_HTTP_Log.PresentRecive(data.senderType, data.accountSeq, data.presentSeq, 3, mailBox.m_PresentQTY, 0, 0);
        }
        else if (mailBox.m_PresentType == "004")
        {
            isCompleteDelete = false;
            StartCoroutine(ReqItemList(data.presentSeq));
        }
        // Item gifts get a formatted popup with the item name and quantity; other types use a
        // RecvComplete_ key per type.
        if (mailBox.m_PresentType == "004")
        {
            string itemName = string.Format(Localization.instance.Get("AttendRewardExplain"), Localization.instance.Get("itemcodeName" + data.itemNo), mailBox.m_PresentQTY);
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, itemName);
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "RecvComplete_" + mailBox.m_PresentType);
        }

        if (isCompleteDelete == true)
        {
            mailBoxScrollList.RemoveMailBoxList(data.presentSeq);
        }
    }

    private void RecvFailServer()
    {
         if (Glocalization.instance.spec.isDebugLog == true)
             Debug.Log("[GiftUnit::RecvFailServer]");
    }

    /// <summary>
    /// Refreshes the inventory, then removes the entry from the list whether or not the request
    /// succeeded. In offline mode it leaves before doing either, so the entry stays.
    /// </summary>
    private IEnumerator ReqItemList(long presentSeq)
	{
		if(OfflineManager.instance.isOfflineMode == true)
		{
			yield break;
		}

		Loading.Create("GetItemList");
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
		mailBoxScrollList.RemoveMailBoxList(presentSeq);
	}

	/// <summary>
	/// Rebuilds the inventory the same way MailBoxScrollList does: it clears it, refills it from
	/// the packet, and turns ToolBox on for car components.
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
}
