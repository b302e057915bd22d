/*
 * Offers a store item to users who have not bought before. Create spawns the popup and sets two
 * CRSystem flags. Awake looks up the store item and writes its price and trophy count into the
 * description. BuyOk runs the purchase and then refreshes user info; every path ends in OnExit,
 * which reports Cancel and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoneBuyUser : PopupBase
{
    public UILabel firstBuyuserDesc;

    protected ePacketState m_ePacketState = ePacketState.None;
    protected StorePayData m_StorePayData = null;

    static NoneBuyUser ms_Instance = null;

    public enum ePacketState
    {
        None = 0,
        Success,
        Retry,
        Fail,

        MaxCount
    }

    public static NoneBuyUser Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        ms_Instance = new NoneBuyUser();

        GameObject gameObject = ms_Instance.SetPopup("UI/Prefabs/NoneBuyUser");

        ms_Instance = gameObject.GetComponent<NoneBuyUser>();
        ms_Instance.m_ResultHandle = resultHandle;

        // ReleaseObject clears ExceptRival again; Start is left as set here.
        CRSystem.instance.ExceptRival = true;
        CRSystem.instance.Start = true;

        return ms_Instance;
    }

    void Awake()
    {
        m_StorePayData = StorePayDataBase.instance.GetDataByItemCode(StorePayDataBase.eItemCode.Event_NoneBuyUser);
        if (m_StorePayData == null)
        {
            Debug.LogError("not exist eItemCode.Event_BuyUserRebuy in StorePayDataBase.");
            Debug.DebugBreak();
        }
        
        // The format arguments are the localized price text, the item's trophy count and its USD
        // price.
        firstBuyuserDesc.text = string.Format(Localization.instance.Get("FirstBuyEventDesc"),
        Localization.instance.Get("FirstBuyEventPrice"), m_StorePayData.trophyCount, m_StorePayData.GetPrice(StorePayDataBase.ePriceCurrency.USD));
    }

    public static void ReleaseObject()
    {
        if( ms_Instance == null )
        {
            return;
        }

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        CRSystem.instance.ExceptRival = false;
        ms_Instance = null;
    }

    void OnExit()
    {
        SendResult(PopupResult.eResultType.Cancel);
        ReleaseObject();
    }

    void BuyOk()
    {
        // In offline mode a failure popup is shown and no purchase starts.
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        StartCoroutine(DoPurchaseAndExit());
    }

    IEnumerator DoPurchaseAndExit()
    {
        // The loop body runs once; break jumps to OnExit after either outcome.
        while (true)
        {
            Loading.Create("DoPurchaseAndExit");

            BillingProcessor BillingProcessor = global::BillingProcessor.MakeInstance();
            yield return StartCoroutine(BillingProcessor.PurchaseProcess(m_StorePayData.itemName));
        
            // The result is read before the processor instance is destroyed on the next line.
            ResponseResult processorResult = BillingProcessor.result;

            BillingProcessor.DestroyInstance();
            Loading.ReleaseObject();

            if (processorResult.isSuccess == false)
            {
                BillingProcessorErrorData errorData = processorResult.GetResultData<BillingProcessorErrorData>();

                ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
                Vector3 vPopupPos = new Vector3(0.0f, 0.0f, -100.0f);
                // On failure, the processor's error code is shown and the coroutine waits for that
                // popup to close before exiting.
                PopUp.CreateByHandle(vPopupPos, PopUp.eStyle.Done, popupReciver.responseHandle, "Done", string.Empty, "FailPurchase", errorData.errorCode);
                yield return StartCoroutine(popupReciver.WaitForRecive());
                popupReciver.DestroyInstance();
                break;
            }

            yield return StartCoroutine(WaitForGetUserInfo());
            break;
        }

        // Success and failure both end here, so the result handle receives Cancel either way.
        OnExit();
    }

    IEnumerator WaitForGetUserInfo()
    {
        Loading.Create("WaitForGetUserInfo");

        NetQuery.UserInfo userInfo = new NetQuery.UserInfo();
        userInfo.SetAsRequest();
       
        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(userInfo, dispatcherResult, true));
        // A failed user-info request is not reported; the loading indicator is released in both
        // cases.
        if (dispatcherResult.isSuccess == true)
        {
            NetRecive.UserInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.UserInfo>();
            CRSystem.instance.SetUserInfo(recivePacket, false);
        }

        Loading.ReleaseObject();
    }
}
