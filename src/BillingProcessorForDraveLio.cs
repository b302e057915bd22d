/*
 * Runs purchases and gift purchases as Unity coroutines. Each flow prices the item, asks the
 * billing platform for a store type, and runs PurchasePreprocess, which may show an OK/Cancel
 * popup. It then switches the platform to that store, registers with the game server, performs the
 * platform purchase and confirms with the server. Each step yields until its reply arrives through
 * a ResponseSyncReciver or NetDispatcherResult, and the outcome is written to the inherited
 * m_Result, so callers should read m_Result only after the coroutine finishes. The gift flow also
 * sends a cancel request when the platform purchase fails with any code other than ER_2000.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Purchase flow for the DraveLio platform. It adds a store-selection and confirmation step before
/// registering with the server. It does not consume items or send analytics.
/// </summary>
public class BillingProcessorForDraveLio : BillingProcessor
{
    public BillingProcessorForDraveLio()
    {
    }

    /// <summary>
    /// Decides whether the buyer must confirm before paying and writes the answer into the caller's
    /// result, because a coroutine cannot return a value. It prices the item in the current
    /// currency and asks the platform for a store type from the item code, amount and app ID. Only
    /// for "cm360" does it show an OK/Cancel popup; every other store type succeeds at once. The
    /// `as` cast gives null for purchase data of any other type, so this path relies on the factory
    /// producing DraveLio data.
    /// </summary>
    public IEnumerator PurchasePreprocess(StorePayData m_StorePayData, ResponseResult result)
    {
        // The unscaled price goes to GetStoreType, while the popup below receives the price times
        // 100. A price of 6 is sent here as "6" and passed to the popup as "600".
        float price = m_StorePayData.GetPrice(StorePayDataBase.instance.priceCurrencyType);
        string i_amount = price.ToString();
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("PurchasePreprocess() i_amount = " + i_amount);
        
        BillingPlatformData.PurchaseData data = BillingPlatformFactory.instance.CreatePurchaseData(m_StorePayData.itemName);
        BillingPlatformData.DraveLio.PurchaseData purchaseData = data as BillingPlatformData.DraveLio.PurchaseData;

        string storeType = BillingPlatform.instance.GetStoreType(purchaseData.itemData.itemCode, i_amount, purchaseData.billRegistResultData.appID);
        // 현재 구매자의 성향 파악
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("hmk PurchasePreprocess() BuyUser storeType =" + storeType);

        if (storeType == "cm360")
        {
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("go cm360 routine");

            #region 외부결제 확인 Popup
            // The loading overlay's label is saved before the overlay is released, so that
            // Loading.Create below can rebuild it with the same text once the popup closes.
            string curLabelText = Loading.currentLoading.CurrentLabelText;
            Loading.ReleaseObject();

            ResponseSyncReciver cm360popupReciver = ResponseSyncReciver.MakeInstance();
            i_amount = (price * 100).ToString();
            PopUp.CreateByHandle(PopUp.eStyle.OkCancel, PopUp.eRange.BottomLeft, cm360popupReciver.responseHandle, "OkBtn", "CancelBtn", "BillingMessage", m_StorePayData.trophyCount.ToString(), i_amount, price);
            // Execution pauses here until the popup handler posts a reply to the receiver, and the
            // loading overlay stays released for the whole wait.
            yield return StartCoroutine(cm360popupReciver.WaitForRecive());
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("Finish cm360popupReciver.WaitForRecive()");
            Loading.Create(curLabelText);

            // Only the exact message "OkBtn" counts as consent; any other reply, including the
            // cancel button, fails with "Cancel". The receiver is destroyed only after its result
            // has been read.
            PopupResultData resultData = cm360popupReciver.result.GetResultData<PopupResultData>();
            cm360popupReciver.DestroyInstance();

			if (resultData.message == "OkBtn")
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("POPUP OK");

                result.InitSuccess(null); //return Success
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("POPUP Cancel");

                result.InitFail("Cancel", null); //return Fail
            }
            #endregion
        }
        else
        {
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("go 360 routine");

            // Other store types show no popup, so preprocessing succeeds and the caller moves
            // straight on to the store change.
            result.InitSuccess(null);
        }
    }

    /// <summary>
    /// Runs the full purchase for one item in order: preprocessing, store change, server
    /// registration, platform purchase and server confirmation, each awaited before the next. The
    /// first failing step writes its error into m_Result and leaves the loop; reaching the end sets
    /// success. A new m_Result is created on each call, so the outcome of an earlier call is
    /// replaced.
    /// </summary>
    public override IEnumerator PurchaseProcess(string itemID)
    {
        m_Result = new ResponseResult();
        // The loop body runs at most once because every path ends in break. This lets each failed
        // step exit early with m_Result already set.
        while (true)
        {
            BillingPlatformData.PurchaseData data = BillingPlatformFactory.instance.CreatePurchaseData(itemID);
            // Store data is looked up by the item code taken from the factory's purchase data, not
            // by the raw itemID passed in.
            StorePayData storeItem = StorePayDataBase.instance.GetData(data.itemData.itemCode);
            BillingPlatformData.DraveLio.PurchaseData purchaseData = data as BillingPlatformData.DraveLio.PurchaseData;

            float price = storeItem.GetPrice(StorePayDataBase.instance.priceCurrencyType);
            string i_amount = price.ToString();
            // This store type is computed from the same inputs that PurchasePreprocess uses, and
            // it is the value handed to ChangeStore below.
            string storeType = BillingPlatform.instance.GetStoreType(purchaseData.itemData.itemCode, i_amount, purchaseData.billRegistResultData.appID);

            ResponseResult preProcessResult = new ResponseResult();
            // Preprocessing writes into its own ResponseResult, so a cancel there leaves m_Result
            // untouched until it is mapped to a UserCancel error below.
            yield return StartCoroutine(PurchasePreprocess(storeItem, preProcessResult));

            #region 구매 프로세스 전처리 단계
            // 구매 전처리 결과에 따른 처리
            if (!preProcessResult.isSuccess)
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("PurchasePreprocess() UserCancel");
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.UserCancel, string.Empty);  // 팝업에서 취소가 아닐 수도 있다
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("PurchasePreprocess() OK");
            }
            #endregion

            #region Billing 사용을 위한 준비 - change store
            ResponseSyncReciver storeChangeresponseReciver = ResponseSyncReciver.MakeInstance();

            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("Billing store change hmk     0");
            BillingPlatformData.ChangeStoreData changeStoreData = new BillingPlatformData.ChangeStoreData();
            changeStoreData.storeType = storeType;
            // The platform is switched to the chosen store before registration and purchase. A
            // failure here is reported as BillingSystemFail with the fixed ER_1001 code, not the
            // platform's own code.
            BillingPlatform.instance.ChangeStore(storeChangeresponseReciver.responseHandle, changeStoreData);

            yield return StartCoroutine(storeChangeresponseReciver.WaitForRecive());

            // 구매 전처리 결과에 따른 처리
            ResponseResult result = storeChangeresponseReciver.result;
            // The receiver is destroyed as soon as its result has been copied out, so it is
            // released on both the success and the failure path.
            storeChangeresponseReciver.DestroyInstance();
            if (!result.isSuccess)
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001.ToString());
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("ChangeStore success");
            #endregion

            // 서버에 구매 인증 요청
            NetQuery.Packet_BillingRavenRegist query = new NetQuery.Packet_BillingRavenRegist();
            #region 서버에 구매 인증 요청(string itemID, eNodeCategoryType category, double itemPrice)
            query.SetItemId(string.Empty);
            #endregion
            NetDispatcherResult netResult = new NetDispatcherResult();
            // Network errors are checked first, and isSuccess is examined only when the request
            // reached the server. On rejection, the server's error code becomes both the result
            // code and the error detail.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

            if (!netResult.isNetError)
            {
                if (!netResult.isSuccess)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                        Debug.Log("netResult.isSuccess == false netResult.errorCode =" + netResult.errorCode);

                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }

            // 서버에 구매 인증 요청 결과 Parsing
            NetRecive.Packet_BillingRavenRegist registReciveData = netResult.GetReciveData<NetRecive.Packet_BillingRavenRegist>();
            
            // 실제 구매 과정
            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();
            
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("Billing Purhcase hmk     0");
            // The registration reply is handed over only when the active platform is the DraveLio
            // one.
            if (BillingPlatform.instance is BillingPlatform_DraveLio)
            {
                BillingPlatformData.DraveLio.PurchaseData draveLioData = data as BillingPlatformData.DraveLio.PurchaseData;
                _UpdateBillRegistResultData(draveLioData.billRegistResultData, registReciveData);
            }
            // The platform buys the purchase data built at the top of the loop, which is the same
            // object whose registration data was handed over just above.
            BillingPlatform.instance.Purchase(responseReciver.responseHandle, data);

            yield return StartCoroutine(responseReciver.WaitForRecive());

            result = responseReciver.result;
            responseReciver.DestroyInstance();

            if (!result.isSuccess)
            {
                // On failure, the platform's error enum is converted to its name string and used
                // both as the m_Result code and as the BillingSystemFail detail.
                BillingPlatformResponseResult.PurchaseFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseFail>();
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());

                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("hmk result.isSuccess == false");
                m_Result.InitFail(failResult.errorCode.ToString(), errorData);
                break;
            }

            // 게임서버 구매 완료 요청
            NetQuery.Packet_BillingRavenConfirm queryConfirm = new NetQuery.Packet_BillingRavenConfirm();

            netResult = new NetDispatcherResult();
            // Confirmation is sent only after the platform purchase has succeeded; no fields are
            // set on the confirm query here.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryConfirm, netResult));

            if (!netResult.isNetError)
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("hmk netResult.isNetError == false");

                if (!netResult.isSuccess)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                        Debug.Log("hmk netResult.isSuccess == false");

                    // Unlike registration, a rejected confirmation records the fixed detail
                    // "FailPurchase", while m_Result still receives the server's error code.
                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, "FailPurchase");
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("hmk netResult.isNetError != false");

                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }

            // Success is set only here, after server confirmation, which is the last step.
            m_Result.InitSuccess(null);
            break;
        }
    }

    /// <summary>
    /// Buys an item as a present for the user identified by targetUserSequence. It follows the same
    /// steps as PurchaseProcess, but the platform call is PurchaseSendPresent. If that call fails,
    /// it also asks the server to cancel the billing, unless the platform reported ER_2000.
    /// </summary>
    public override IEnumerator PurchaseSendPresent(string itemID, long targetUserSequence)
    {
        m_Result = new ResponseResult();
        while (true)
        {
            BillingPlatformData.PurchaseData data = BillingPlatformFactory.instance.CreatePurchaseData(itemID);
            StorePayData storeItem = StorePayDataBase.instance.GetData(data.itemData.itemCode);
            BillingPlatformData.DraveLio.PurchaseData purchaseData = data as BillingPlatformData.DraveLio.PurchaseData;

            float price = storeItem.GetPrice(StorePayDataBase.instance.priceCurrencyType);
            // Here the amount given to GetStoreType is scaled by 100 before formatting, so a price
            // of 6 becomes "600"; PurchaseProcess passes "6".
            string i_amount = (price * 100).ToString();
            string storeType = BillingPlatform.instance.GetStoreType(purchaseData.itemData.itemCode, i_amount, purchaseData.billRegistResultData.appID);

            ResponseResult preProcessResult = new ResponseResult();
            // This is the same preprocessing as in PurchaseProcess, so a confirmation popup
            // appears only for store type "cm360".
            yield return StartCoroutine(PurchasePreprocess(storeItem, preProcessResult));

            #region 구매 프로세스 전처리 단계
            // 구매 전처리 결과에 따른 처리
            if (!preProcessResult.isSuccess)
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.UserCancel, string.Empty);  // 팝업에서 취소가 아닐 수도 있다
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }
            #endregion

            #region Billing 사용을 위한 준비 - change store
            ResponseSyncReciver storeChangeresponseReciver = ResponseSyncReciver.MakeInstance();
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("Billing store change hmk     0");
            BillingPlatformData.ChangeStoreData changeStoreData = new BillingPlatformData.ChangeStoreData();
            changeStoreData.storeType = storeType;
            BillingPlatform.instance.ChangeStore(storeChangeresponseReciver.responseHandle, changeStoreData);

            yield return StartCoroutine(storeChangeresponseReciver.WaitForRecive());

            // 구매 전처리 결과에 따른 처리
            ResponseResult result = storeChangeresponseReciver.result;
            storeChangeresponseReciver.DestroyInstance();
            if (!result.isSuccess)
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001.ToString());
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("ChangeStore success");
            #endregion

            // 서버에 구매 인증 요청
            NetQuery.Packet_BillingRavenRegist query = new NetQuery.Packet_BillingRavenRegist();
            NetDispatcherResult netResult = new NetDispatcherResult();
            // Registration errors are mapped as in PurchaseProcess: a network error is checked
            // first, then a server rejection, which carries the server's own code.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

            if (!netResult.isNetError)
            {
                if (!netResult.isSuccess)
                {
                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }

            // 서버에 구매 인증 요청 결과 Parsing
            NetRecive.Packet_BillingRavenRegist registReciveData = netResult.GetReciveData<NetRecive.Packet_BillingRavenRegist>();
            long transactionID = 111;
            
            // 실제 구매처리
            ResponseSyncReciver responseBillingPurchaseReciver = ResponseSyncReciver.MakeInstance();
            // The gift request is built separately from the purchase data above, from the item ID
            // and the target user sequence as a string. This object, not `data`, is what
            // PurchaseSendPresent receives.
            BillingPlatformData.PurchaseSendPresentData purchaseSendPresendData = BillingPlatformFactory.instance.CreatePurchaseSendPresentData(itemID, targetUserSequence.ToString());
            if (BillingPlatform.instance is BillingPlatform_DraveLio)
            {
                BillingPlatformData.DraveLio.PurchaseSendPresentData draveLioData = purchaseSendPresendData as BillingPlatformData.DraveLio.PurchaseSendPresentData;
                _UpdateBillRegistResultData(draveLioData.billRegistResultData, registReciveData);
            }
            data.itemData.itemCode = itemID;
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("hmk itemID =" + itemID);
           
            BillingPlatform.instance.PurchaseSendPresent(responseBillingPurchaseReciver.responseHandle, purchaseSendPresendData);

            yield return StartCoroutine(responseBillingPurchaseReciver.WaitForRecive());

            result = responseBillingPurchaseReciver.result;
            responseBillingPurchaseReciver.DestroyInstance();

            if (!result.isSuccess)
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("111");
                // The failure payload is read as a PurchaseSendPresentFail, and m_Result is set to
                // failure before any cancel is attempted.
                BillingPlatformResponseResult.PurchaseSendPresentFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseSendPresentFail>();
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());

                m_Result.InitFail(failResult.errorCode.ToString(), errorData);

                // For every error code except ER_2000, the server is asked to cancel the billing.
                // If that cancel request fails, it overwrites m_Result with its own error;
                // otherwise the purchase failure set above remains.
                if (failResult.errorCode != BillingPlatformDefines.eResponseError.BilingPlatform_ER_2000)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                        Debug.Log("222");
                    yield return StartCoroutine(SendServerBillingCancel(transactionID, storeType));
                }
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("333");
                break;
            }

            // 게임서버 구매 완료 요청
            NetQuery.Packet_BillingRavenConfirm queryConfirm = new NetQuery.Packet_BillingRavenConfirm();

            netResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryConfirm, netResult));

            if (!netResult.isNetError)
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("netResult.isNetError == false");
                if (!netResult.isSuccess)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                        Debug.Log("netResult.isSuccess");

                    // As in PurchaseProcess, a rejected confirmation keeps the server's code in
                    // m_Result, and the error data carries "FailPurchase".
                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, "FailPurchase");
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("netResult.isNetError != false");

                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");
                m_Result.InitFail(errorData.errorCode, errorData);

                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("netResult.isNetError == true errorcode =" + errorData.errorCode);
                break;
            }

            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("888");
            // Success is reached only after both the platform gift purchase and the server
            // confirmation have succeeded.
            m_Result.InitSuccess(null);
            break;
        }
    }


    /// <summary>
    /// Sends one cancel request for a billing transaction and store type. If the server accepts,
    /// m_Result is left untouched. Otherwise m_Result is overwritten with GameServerFail and the
    /// server's code, or with NetworkError and an empty code. A caller that set a failure
    /// beforehand therefore keeps that failure only when the cancel succeeds.
    /// </summary>
    protected IEnumerator SendServerBillingCancel(long billingTransaction, string storeType)
    {
        while (true)
        {
            NetQuery.Packet_BillingRavenCancel query = new NetQuery.Packet_BillingRavenCancel();
            query.SetCancel(billingTransaction, storeType);

            NetDispatcherResult netResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

            if (!netResult.isNetError)
            {
                if (!netResult.isSuccess)
                {
                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, string.Empty);
                m_Result.InitFail(string.Empty, errorData);
                break;
            }
            // This final break ends the single pass after a successful cancel, so the loop never
            // repeats.
            break;
        }
    }

    private void _UpdateBillRegistResultData(BillingPlatformData.DraveLio.BillRegistResultData billRegistResultData, NetRecive.Packet_BillingRavenRegist registRecivePacket)
    {
        
    }

    /// <summary>
    /// Returns a store-specific product ID for six known item IDs when the store type is exactly
    /// "cm360"; any other item ID or store type returns itemid unchanged. The comparisons are
    /// case-sensitive, so "CM360" does not match. For example, ("cm360", "chacha_CN_003") returns
    /// "000076221003", while ("other", "chacha_CN_003") returns "chacha_CN_003".
    /// </summary>
    public string StoreTypeItemId(string StoreType, string itemid)
    {
        string tmpItemId = itemid;

        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("hmk StoreTypeItemID() StoreType =" + StoreType + "itemid =" + itemid);

        if ("chacha_CN_001" == itemid)
        {
            if (StoreType == "cm360")
            {
                tmpItemId = "000076221001";
            }
        }
        else if ("chacha_CN_002" == itemid)
        {
            if (StoreType == "cm360")
            {
                tmpItemId = "000076221002";
            }
            else
            {
                if(Glocalization.instance.spec.isDebugLog)
                Debug.Log("sdfsdfsdf");
            }
        }
        else if ("chacha_CN_003" == itemid)
        {
            if (StoreType == "cm360")
            {
                tmpItemId = "000076221003";
            }
        }
        else if ("chacha_CN_004" == itemid)
        {
            if (StoreType == "cm360")
            {
                tmpItemId = "000076221004";
            }
        }
        else if ("chacha_CN_008" == itemid)
        {
            // The inputs skip 005 to 007, so chacha_CN_008 and chacha_CN_009 map to the fifth and
            // sixth IDs, "000076221005" and "000076221006".
            if (StoreType == "cm360")
            {
                tmpItemId = "000076221005";
            }
        }
        else if ("chacha_CN_009" == itemid)
        {
            if (StoreType == "cm360")
            {
                tmpItemId = "000076221006";
            }
        }

        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("hmk return itemid = " + tmpItemId + "StoreType =" + StoreType);
        // A null itemid matches no branch and is returned as null.
        return tmpItemId;
    }
}
