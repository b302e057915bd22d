/*
 * Runs a trophy shop popup that sells in-app trophy packs, either to the player or as a gift to
 * another account. Create keeps one instance in a static slot, pauses CRSystem dispatch until
 * ReleaseObject, and starts a coroutine that loads per-pack sale bonuses from the server and then
 * settles any purchase the billing platform still reports as remaining. Awake fills the price and
 * count labels from store data. A pack button opens a yes/no confirmation, and OnBuyOk then runs
 * either the self-purchase or the gift coroutine, depending on whether the recipient account is
 * the player's own. Both purchase paths finish in OnExit, which reports Done and destroys the
 * popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopTrophy : PopupBase
{
    /// <summary>
    /// Holds the single open shop popup; Create replaces it and ReleaseObject clears it, so at most
    /// one is tracked at a time.
    /// </summary>
    private static ShopTrophy currentShopTrophy = null;
    public static ShopTrophy getThis
    {
        get
        {
            return currentShopTrophy;
        }
    }

    public LocalizePool local;
    public GameObject couponButton;

    /// <summary>
    /// Account that receives the purchase. When it equals HTTP.instance.accountSeq, OnBuyOk buys
    /// for the player; any other value sends a gift.
    /// </summary>
    private long reciveAccountSeq = 0;
    /// <summary>
    /// Opens the shop at the default depth for the given account; pass another player's account to
    /// gift trophies to them.
    /// </summary>
    public static ShopTrophy Create(long accountSeq)
    {
        Vector3 popupPos = new Vector3(0, 0, -50);

        return Create(popupPos, accountSeq);
    }

    /// <summary>
    /// Opens the shop so that the player buys for their own account.
    /// </summary>
    public static ShopTrophy Create(Vector3 popPos)
    {
        return Create(popPos, HTTP.instance.accountSeq);
    }

    public static ShopTrophy Create(Vector3 popPos, long accountSeq)
    {
        // Any earlier popup is destroyed first, and its dispatch flag is reset before it is set
        // again below.
        ReleaseObject();
        // This instance only serves to call SetPopupWithPosition; the component on the spawned
        // prefab replaces it on the next line.
        ShopTrophy shopTrophy = new ShopTrophy();
        GameObject obj = shopTrophy.SetPopupWithPosition("UI/Prefabs/ShopTrophyMain", popPos);
        shopTrophy = obj.GetComponent<ShopTrophy>();
        currentShopTrophy = shopTrophy;

        shopTrophy.reciveAccountSeq = accountSeq;

        // 팝업이 떠있는 동안 디스패치 정지
        CRSystem.instance.isStopDispatch = true;

        shopTrophy.OnTransaction();

        // The bonus table is assigned after the transaction coroutine starts. The coroutine writes
        // into it only once the dispatch inside SendTrophyBonusInfo resumes, so this assignment
        // must not move below any code that could reach the table synchronously.
        shopTrophy.m_bonustrophyinfo = new Dictionary<int, int>();

        return shopTrophy;
    }

    void OnTransaction()
    {
        StartCoroutine(TransactionProcess());
    }

    /// <summary>
    /// The loop body runs once, because every path reaches the break. It loads bonus info, then
    /// asks the billing platform for a remaining transaction. On success it consumes items,
    /// confirms the transaction data with the server, and reports how many trophies arrived.
    /// </summary>
    IEnumerator TransactionProcess()
    {
        while(true)
        {
            CrittercismManager.instance.SetBreadcrumb(this.name, "TransactionProcess", "Start");

            yield return StartCoroutine("SendTrophyBonusInfo");

            if( Glocalization.instance.spec.isDebugLog )
            {
                Debug.Log("TransactionProcess GetRemainTransaction start");
            }
            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();
            BillingPlatform.instance.GetRemainTransaction(responseReciver.responseHandle);
            yield return StartCoroutine(responseReciver.WaitForRecive());

            ResponseResult TransactionResult = responseReciver.result;
            responseReciver.DestroyInstance();

            // The result data is read before isSuccess is checked, and it is used only in the
            // success branch.
            BillingPlatformResponseResult.GetRemainTransaction GetRemainTransactionResult = TransactionResult.GetResultData<BillingPlatformResponseResult.GetRemainTransaction>();

            NetDispatcherResult netResult = new NetDispatcherResult();
            NetQuery.Packet_BillingRavenConfirm queryConfirm = new NetQuery.Packet_BillingRavenConfirm();

            if (TransactionResult.isSuccess)
            {
                CrittercismManager.instance.SetBreadcrumb(this.name, "TransactionProcess", TransactionResult.isSuccess.ToString());

                CrittercismManager.instance.SetBreadcrumb(this.name, "ConsumeItems", "Start");

                BillingPlatform.instance.ConsumeItems();

                string R_transactionData = GetRemainTransactionResult.itemData.transactionData;
                // The store's transaction data is forwarded unchanged to the server confirm query
                // together with the "PU" tag.
                queryConfirm.SetData(R_transactionData, "PU");

                yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryConfirm, netResult, true));

                if (netResult.isSuccess)
                {
                    CrittercismManager.instance.SetBreadcrumb(this.name, "Confirm", netResult.isSuccess.ToString());

                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log("ShopTrophy GetRemainTransaction() success 2 ");
                    }

                    // The gain is measured around a user-info refresh. For example, 120 before and
                    // 150 after shows 30. If the refresh fails, the player data stays unchanged
                    // and the popup shows 0.
                    long oldTrophy = PlayerDataBase.instance.trophy;
                    yield return StartCoroutine(WaitForGetUserInfo());
                    long newTrophy = PlayerDataBase.instance.trophy;
                    long resultTrophy = newTrophy - oldTrophy;

                    PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "BuyTransactionTrophy", new object[] { resultTrophy.ToString() });
                }
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("ShopTrophy DoPurchaseAndExit TransactionResult.isSuccess == false");
                }
            }
            CrittercismManager.instance.SetBreadcrumb(this.name, "TransactionProcess", "End");
            break;
        }
    }

    /// <summary>
    /// Names the six shop slots; MaxCount (6) is the slot count, not a slot.
    /// </summary>
    public enum ePriceLabel : int
    {
        Trophy_1,
        Trophy_2,
        Trophy_3,
        Trophy_4,
        Trophy_5,
        Trophy_6,

        MaxCount,
    }

    /// <summary>
    /// Per-slot UI, indexed by the position in inApp_Key; each array needs at least
    /// inApp_Key.Length entries.
    /// </summary>
    public UILabel[] priceLabel;
    public UILabel[] countLabel;
    public GameObject[] saleGO;
    public UILabel[] salecountLabel;

    /// <summary>
    /// Maps a slot index to the bonus amount of a pack currently on sale; only slots listed here
    /// show a bonus.
    /// </summary>
    Dictionary<int, int> m_bonustrophyinfo;

    /// <summary>
    /// Fills the count and price labels for each key and hides every sale marker until
    /// SendTrophyBonusInfo turns on the active ones. On the first undefined item code it stops, and
    /// the remaining slots keep their prefab text.
    /// </summary>
    void Awake()
    {
        string prefixSymbol = string.Empty;
        StorePayDataBase.ePriceCurrency priceType = StorePayDataBase.instance.priceCurrencyType;

        for (int i = 0; i < inApp_Key.Length; ++i)
        {
            StorePayDataBase.eItemCode itemCode = StorePayDataBase.ConvertItemCode(inApp_Key[i]);
            if (itemCode == StorePayDataBase.eItemCode.Undefined)
            {
                Debug.LogError("invalid inapp_key value! check StorePayDataBase ItemCode");
                Debug.DebugBreak();
                return;
            }

            StorePayData payData = StorePayDataBase.instance.GetDataByItemCode(itemCode);
            countLabel[i].text = " x " + payData.trophyCount.ToString();

            string strCode = StorePayDataBase.GetStrCodePriceCurrency(priceType);
            prefixSymbol = Localization.instance.Get(strCode);

            float price = payData.GetPrice(priceType);
            // The price is the localized currency symbol followed by the float's default text, so
            // a price of 1.99 shows as the symbol then 1.99.
            priceLabel[i].text = prefixSymbol + price;

            // 프로모션 gameObject
            NGUITools.SetActive(saleGO[i], false);
        }
    }

    /// <summary>
    /// Does nothing when no popup is open; otherwise it resumes dispatch, destroys the popup object
    /// and clears the static slot.
    /// </summary>
    public static void ReleaseObject()
    {
        if (currentShopTrophy == null)
        {
            return;
        }
        // 팝업이 떠있는 동안 디스패치 재시작
        CRSystem.instance.isStopDispatch = false;

        getThis.DestroyObj(getThis.gameObject);

        currentShopTrophy = null;
    }
    /// <summary>
    /// Clears the recipient, tells the popup owner the result is Done, then destroys the popup.
    /// </summary>
    void OnExit()
    {
        reciveAccountSeq = 0;
        SendResult(PopupResult.eResultType.Done, null);
        ReleaseObject();
    }
    /// <summary>
    /// Buys CRSystem.instance.selectedItem for the player under a loading overlay. On failure it
    /// shows the billing error code and waits for that popup to close. On success it refreshes user
    /// info before the completion popup. It always closes the shop afterwards.
    /// </summary>
    IEnumerator DoPurchaseAndExit()
    {
        while (true)
        {
            Loading.Create("DoPurchaseAndExit");

            // 결제 프로세스
            BillingProcessor BillingProcessor = global::BillingProcessor.MakeInstance();
            yield return StartCoroutine(BillingProcessor.PurchaseProcess(CRSystem.instance.selectedItem));
            ResponseResult processorResult = BillingProcessor.result;
            BillingProcessor.DestroyInstance();

            Loading.ReleaseObject();

            if (processorResult.isSuccess == false)
            {
                // 실패했다면 에러 처리후 종료
                BillingProcessorErrorData errorData = processorResult.GetResultData<BillingProcessorErrorData>();
                ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
                Vector3 popupPos = this.transform.localPosition;
                popupPos.z -= 100;
                PopUp.CreateByHandle(popupPos, PopUp.eStyle.Done,
                    popupReciver.responseHandle, "Done", string.Empty, "FailPurchase", new object[] { errorData.errorCode });
                yield return StartCoroutine(popupReciver.WaitForRecive());
                popupReciver.DestroyInstance();
            }
            else
            {
                // 구매했다면 유저 정보 얻어오고 구매 완료 팝업을 띄우고 종료
                yield return StartCoroutine(WaitForGetUserInfo());

                StorePayData payData = StorePayDataBase.instance.GetData(CRSystem.instance.selectedItem);
                int getTrophy = payData.trophyCount;
                // For a sale slot, the popup shows the recorded bonus amount instead of the pack's
                // base trophyCount.
                if (m_bonustrophyinfo.ContainsKey(selItemIndex))
                {
                    PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "BuyCompleteTrophy", new object[] { m_bonustrophyinfo[selItemIndex] });
                }
                else
                {
                    PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "BuyCompleteTrophy", new object[] { getTrophy.ToString() });
                }
            }
            break;
        }

        OnExit();
    }

    /// <summary>
    /// Same flow as DoPurchaseAndExit, but the purchase is sent as a present to reciveAccountSeq.
    /// On success it asks whether to also send a message, naming the recipient by the nickname
    /// found in the rank list.
    /// </summary>
    IEnumerator DoPurchaseSendPresentAndExit()
    {
        while (true)
        {
            Loading.Create("DoPurchaseSendPresentAndExit");

            // 결제 프로세스
            BillingProcessor BillingProcessor = global::BillingProcessor.MakeInstance();

            yield return StartCoroutine(BillingProcessor.PurchaseSendPresent(CRSystem.instance.selectedItem, reciveAccountSeq));

            ResponseResult processorResult = BillingProcessor.result;
            BillingProcessor.DestroyInstance();

            Loading.ReleaseObject();

            if (processorResult.isSuccess == false)
            {
                // 실패했다면 에러 처리후 종료
                BillingProcessorErrorData errorData = processorResult.GetResultData<BillingProcessorErrorData>();

                ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
                Vector3 popupPos = this.transform.localPosition;
                popupPos.z -= 100;
                PopUp.Create(popupPos, PopUp.eStyle.Ok, this.gameObject,
                    "Done", string.Empty, errorData.errorCode);

                yield return StartCoroutine(popupReciver.WaitForRecive());
                popupReciver.DestroyInstance();
            }
            else
            {
                // 구매했다면 선물 보내기 메세지 팝업을 띄워준다.
                ResponseSyncReciver popupSendMessageReciver = ResponseSyncReciver.MakeInstance();
                CRSystem.RankData rankData = CRSystem.instance.GetRankDataByAccountSeq(CRSystem.instance.rankDataList, reciveAccountSeq);
                PopUp.CreateByHandle(PopUp.eStyle.OkCancel,
                    popupSendMessageReciver.responseHandle, "SendPresentMessageOk", "SendPresentMessageCancel",
                    "SendPresentComplete", new object[] { rankData.nickname });

                yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());

                PopupResultData resultData = popupSendMessageReciver.result.GetResultData<PopupResultData>();
                // Only the Ok button's message name triggers the gift message; Cancel or any other
                // result skips it.
                if (resultData.message == "SendPresentMessageOk")
                {
                    // 메세지 전달하기로 선물 보내기
                    SendPresentMessageOk(rankData);
                }

                popupSendMessageReciver.DestroyInstance();
            }
            break;
        }

        Loading.ReleaseObject();
        OnExit();
    }

    /// <summary>
    /// Sends nothing when the target has blocked messages. Otherwise it picks a random gift
    /// template, inserts the sender's own nickname as {0}, and sends it as a Gift message to the
    /// target's app-friend entry.
    /// </summary>
    void SendPresentMessageOk(CRSystem.RankData targetUser)
    {
        if (targetUser.messagageBlock == false)
        {
            string message = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTrophy);
            CRSystem.RankData myData = CRSystem.instance.GetMyRankData(CRSystem.instance.rankDataList);
            message = string.Format(message, myData.nickname);

            SocialPlatformData.SocialPlatformFriendData userAppData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData(targetUser.userId);
            SocialPlatformData.SendMessageData sendMessageData = SocialPlatformFactory.instance.CreateSendMessageData(message, userAppData, SocialPlatformDefines.eSendMessageType.Gift);
            SocialPlatform.instance.SendMessage(null, sendMessageData);
        }
    }

    /// <summary>
    /// Fetches user info behind a loading overlay and applies it through SetGetAuthData only when
    /// the dispatch succeeds. Callers read PlayerDataBase after this completes.
    /// </summary>
    IEnumerator WaitForGetUserInfo()
    {
        Loading.Create("WaitForGetUserInfo");
        NetQuery.UserInfo query = new NetQuery.UserInfo();
        query.SetData();

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

        if (dispatcherResult.isSuccess)
        {
            NetRecive.UserInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.UserInfo>();
            CRSystem.instance.SetGetAuthData(recivePacket, false);
        }
        Loading.ReleaseObject();
    }

    /// <summary>
    /// Called by name from the confirmation popup's Yes button. In offline mode it shows the
    /// offline failure and closes without buying.
    /// </summary>
    void OnBuyOk()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            OnExit();
        }
        else
        {
            if (HTTP.instance.accountSeq == reciveAccountSeq)
            {
                StartCoroutine(DoPurchaseAndExit());
            }
            else
            {
                StartCoroutine(DoPurchaseSendPresentAndExit());
            }
        }
    }

    /// <summary>
    /// In-app keys in slot order; a slot's index here is the index used by the labels, the buttons
    /// and the bonus table.
    /// </summary>
    public string[] inApp_Key;
    int selItemIndex;
    /// <summary>
    /// Remembers the slot for the completion popup and stores the pack name in
    /// CRSystem.selectedItem, which both purchase coroutines read. It then opens a Yes/No popup
    /// whose Yes calls OnBuyOk on this popup. The prompt shows the bonus amount for sale slots and
    /// otherwise the count label text, such as " x 100".
    /// </summary>
    void OpenBuyAlertTrophyPopup(int index)
    {
        selItemIndex = index;
        StorePayDataBase.eItemCode itemCode = StorePayDataBase.ConvertItemCode(inApp_Key[index]);
        StorePayData payData = StorePayDataBase.instance.GetDataByItemCode(itemCode);

        CRSystem.instance.selectedItem = payData.itemName;

        Vector3 PopupPos = this.transform.localPosition;
        PopupPos.z -= 100;

        if (m_bonustrophyinfo.ContainsKey(index))
        {
            PopUp.Create(PopupPos, PopUp.eStyle.YesNo, currentShopTrophy.gameObject, "OnBuyOk", string.Empty,
                "TrophyPopupMent", new object[] { m_bonustrophyinfo[index] });
        }
        else
        {
            PopUp.Create(PopupPos, PopUp.eStyle.YesNo, currentShopTrophy.gameObject, "OnBuyOk", string.Empty,
                "TrophyPopupMent", new object[] { countLabel[index].text });
        }
    }

    /// <summary>
    /// Button handlers; OnTrophy0 through OnTrophy5 map to slots 0 to 5.
    /// </summary>
    void OnTrophy0()
    {
        OpenBuyAlertTrophyPopup(0);
    }
    void OnTrophy1()
    {
        OpenBuyAlertTrophyPopup(1);
    }
    void OnTrophy2()
    {
        OpenBuyAlertTrophyPopup(2);
    }
    void OnTrophy3()
    {
        OpenBuyAlertTrophyPopup(3);
    }
    void OnTrophy4()
    {
        OpenBuyAlertTrophyPopup(4);
    }
    void OnTrophy5()
    {
        OpenBuyAlertTrophyPopup(5);
    }

    /// <summary>
    /// Opens the coupon page for the player's game-server user id, then closes the shop.
    /// </summary>
    void OnCoupon()
    {
        string url = Generic_HTTP.CouponUrl(SocialPlatformDataBase.instance.userData.gameServerUserID);
        NoticeUrl.Show(url, true);
        OnExit();
    }

    /// <summary>
    /// Requests the current trophy sale list. For each sale entry it shows that slot's sale marker,
    /// writes the bonus label and records the bonus. If the request fails for a reason other than a
    /// system error, it shows the disconnect popup.
    /// </summary>
    IEnumerator SendTrophyBonusInfo()
    {
        Loading.Create("SendTrophyBonusInfo");

        NetQuery.TrophyBonusInfo query = new NetQuery.TrophyBonusInfo();
        query.SetData();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        if (netResult.isSuccess)
        {
            NetRecive.TrophyBonusInfo packet = netResult.GetReciveData<NetRecive.TrophyBonusInfo>();
            for (int i = 0; i < packet.recivedCount; i++)
            {
                int itemPos = (int)ePriceLabel.MaxCount;

                if (packet.GetIsSale(i) == true)
                {
                    StorePayData payData = StorePayDataBase.instance.GetData(packet.GetItemCode(i));
                    // 프로모션 gameObject
                    itemPos = (int)payData.itemCode;
                    NGUITools.SetActive(saleGO[itemPos], true);
                    salecountLabel[itemPos].text = string.Format("x {0}", packet.GetBonusAmount(i));
                    // Dictionary.Add throws on a duplicate key, so two sale entries that resolve
                    // to the same slot would stop this loop.
                    m_bonustrophyinfo.Add(itemPos, packet.GetBonusAmount(i));
                }
            }
        }
        else
        {
            if (!netResult.isSystemError)
            {
                OfflineManager.instance.DisConnectPop();
            }
        }
        Loading.ReleaseObject();
    }
}
