/*
 * Runs a single purchase as a Unity coroutine. It registers the item with the game server, passes
 * the returned transaction ID into the platform purchase and confirms the bought item code with
 * the server. Only after that does it consume items and, outside the editor platform, report the
 * purchase to a third-party SDK and an HTTP log. Each network or platform step yields until its
 * reply arrives, and every outcome lands in the inherited m_Result, which the caller reads after
 * the coroutine ends. Breadcrumbs recorded at each stage show how far the flow got.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BillingProcessorForGlobal : BillingProcessor
{
    public BillingProcessorForGlobal()
    {
    }

    /// <summary>
    /// Purchases one item in four awaited steps: register, buy through the platform with the
    /// server's transaction ID, confirm, then consume and report. m_Result is replaced at the start
    /// and then set by whichever step ends the single-pass loop, whether by failure or success.
    /// </summary>
    public override IEnumerator PurchaseProcess(string itemID)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("BillingProcessorForGlobal PurchaseProcess 0");
        m_Result = new ResponseResult();

        while (true)
        {
            // Each breadcrumb records a stage and its outcome, so a crash report shows the last
            // stage the flow reached.
            CrittercismManager.instance.SetBreadcrumb(this.name, "PurchaseProcess", "Start");
            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();
            NetDispatcherResult netResult = new NetDispatcherResult();

            BillingPlatformData.PurchaseData data = BillingPlatformFactory.instance.CreatePurchaseData(itemID);

            CrittercismManager.instance.SetBreadcrumb(this.name, "Regist", "Start");
            // 서버에 구매 인증 요청
            NetQuery.Packet_BillingRavenRegist query = new NetQuery.Packet_BillingRavenRegist();
            
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("PurchaseProcess 4 Raven Regist");
                
            // Unlike the DraveLio flow, this registration query carries the item ID, and netResult
            // is reset before dispatch.
            query.SetItemId(itemID);
            netResult.Reset();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
            
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("PurchaseProcess 5");
                
            responseReciver.DestroyInstance();

            // Network failure is checked before server rejection. A rejection passes the server's
            // error code through as both the result code and the error detail.
            if (!netResult.isNetError)
            {
                if (!netResult.isSuccess)
                {
                    CrittercismManager.instance.SetBreadcrumb(this.name, "Regist error", netResult.errorCode);
                    if (Glocalization.instance.spec.isDebugLog)
                        Debug.Log("netResult.isSuccess == false netResult.errorCode =" + netResult.errorCode);

                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                CrittercismManager.instance.SetBreadcrumb(this.name, "Regist", "NetworkError");
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }

            // 서버에 구매 인증 요청 결과 Parsing
            NetRecive.Packet_BillingRavenRegist registReciveData = netResult.GetReciveData<NetRecive.Packet_BillingRavenRegist>();
            
            // The server's transaction ID is kept as a string. It is attached to the platform
            // purchase below and later written to the trophy log.
            string r_tid = registReciveData.transactionId.ToString();
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log(("tid =" + r_tid));

            CrittercismManager.instance.SetBreadcrumb(this.name, "Purchase","Start");
            // 실제 구매 과정
            ResponseSyncReciver responseReciverOther = ResponseSyncReciver.MakeInstance();
            // The platform purchase carries the transaction ID that the server issued at
            // registration.
            data.itemData.transactionId = r_tid;
            BillingPlatform.instance.Purchase(responseReciverOther.responseHandle, data);
            
            yield return StartCoroutine(responseReciverOther.WaitForRecive());

            ResponseResult result = responseReciverOther.result;
            // The item code used for confirmation comes from this success payload; on failure, the
            // PurchaseFail payload is read instead.
            BillingPlatformResponseResult.Purchase PurchaseResult = result.GetResultData<BillingPlatformResponseResult.Purchase>();
            responseReciverOther.DestroyInstance();

            if (!result.isSuccess)
            {
                BillingPlatformResponseResult.PurchaseFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseFail>();

                if (Glocalization.instance.spec.isDebugLog)
                    Debug.Log("failResult.errorCode.ToString() =" + failResult.errorCode.ToString());

                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());
                CrittercismManager.instance.SetBreadcrumb(this.name, "Purchasefail", failResult.errorCode.ToString());
                m_Result.InitFail(failResult.errorCode.ToString(), errorData);
                break;
            }

            // 게임서버 구매 완료 요청
            string purchases = PurchaseResult.itemData.itemCode;
            CrittercismManager.instance.SetBreadcrumb(this.name, "Confirm","Start");
            NetQuery.Packet_BillingRavenConfirm queryConfirm = new NetQuery.Packet_BillingRavenConfirm();

            // The confirmation reports the item code returned by the platform, not the requested
            // itemID, together with the fixed tag "PU".
            queryConfirm.SetConfirm(purchases, "PU");

            netResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryConfirm, netResult));

            if (!netResult.isNetError)
            {
                if (!netResult.isSuccess)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                        Debug.Log("hmk netResult.isSuccess == false");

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

            CrittercismManager.instance.SetBreadcrumb(this.name, "ConsumeItems", "Start");
            // Items are consumed only after the server has confirmed, because a failed
            // confirmation breaks out before this call.
            BillingPlatform.instance.ConsumeItems();

            // The reported values come from store data looked up by the requested itemID: the
            // trophy count and the price in the current currency type.
            StorePayData payData = StorePayDataBase.instance.GetData(itemID);
            int getTrophy = payData.trophyCount;
            float payAmount = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);

            // All SDK reporting and HTTP logging is skipped when the active platform is the editor
            // platform.
            if (!(BillingPlatform.instance is BillingPlatform_Editor))
            {
                //trophy charge
                ThirdParytSDKManager.instance.GrowMobileAction(ThirdParytSDKManager.GrowMobileEvent.trophy.ToString(), getTrophy.ToString());
                ThirdParytSDKManager.instance.GrowMobilePurchase(StorePayDataBase.instance.priceCurrencyType.ToString(), payAmount.ToString());

                int index = 0;
                // The index is the text starting three characters after the first underscore. When
                // that text is empty, index stays 0.
                string indexStr = itemID.Substring(itemID.IndexOf('_') + 3); //ex) "chacha_CN_00X"
                if (!string.IsNullOrEmpty(indexStr))
                {
                    index = int.Parse(indexStr);
                }

                // Only the first stored tid is logged, and the whole list is cleared afterwards,
                // so any later entries are dropped. With an empty list, nothing is logged.
                if (CRSystem.instance.purchaseTidList.Count > 0)
                {
                    string tid = CRSystem.instance.purchaseTidList[0];
                    // The price is truncated to int for the log, so 4.99 is logged as 4.
                    Generic_HTTP_Log.TrophyCharge((int) payAmount, index, getTrophy, r_tid, tid);
                    CRSystem.instance.purchaseTidList.Clear();
                }
            }

            CrittercismManager.instance.SetBreadcrumb(this.name, "PurchaseProcess", "Success");
            m_Result.InitSuccess(null);
            break;
        }
    }
        
    /// <summary>
    /// Works like the DraveLio processor's cancel request: if the server accepts, m_Result is left
    /// as it was; a rejection or network error overwrites it.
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
            break;
        }
    }

    private void _UpdateBillRegistResultData(BillingPlatformData.DraveLio.BillRegistResultData billRegistResultData, NetRecive.Packet_BillingRavenRegist registRecivePacket)
    {
        
    }

    /// <summary>
    /// Uses the same mapping as the DraveLio processor's StoreTypeItemId. Only the six listed item
    /// IDs combined with store type "cm360" are replaced; everything else comes back unchanged.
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
        return tmpItemId;
    }
}
