/*
 * Popup offering a one-off store purchase. Pressing buy runs the billing flow for the store item
 * registered under Event_BuyUserRebuy, and on success it refreshes the user's info from the server
 * before closing. Only one instance lives at a time in ms_Instance, and Create releases any
 * previous one first. Awake looks up the store item whose itemName DoPurchaseAndExit later buys.
 * Whatever the purchase outcome, the popup ends through OnExit, which reports Cancel to the result
 * handler and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class BuyUserRebuy : PopupBase
{
    #region PopupStd
    static private BuyUserRebuy ms_Instance = null;
    static public BuyUserRebuy Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        // A throwaway instance is built only to call SetPopup. ms_Instance is then replaced by the
        // component on the spawned prefab, which is the object that lives in the scene.
        ms_Instance = new BuyUserRebuy();
        GameObject popupObject = ms_Instance.SetPopup("UI/Prefabs/BuyUserRebuy");

        ms_Instance = popupObject.GetComponent<BuyUserRebuy>();

        ms_Instance.m_ResultHandle = resultHandle;

        return ms_Instance;
    }
    #endregion
    #region MonoBehaviour

    void Awake()
    {
        // Looked up once per popup. If the item code is missing, an error is logged and the
        // debugger is broken into.
        m_StorePayData = StorePayDataBase.instance.GetDataByItemCode(StorePayDataBase.eItemCode.Event_BuyUserRebuy);
        if (m_StorePayData == null)
        {
            Debug.LogError("not exist eItemCode.Event_BuyUserRebuy in StorePayDataBase.");
            Debug.DebugBreak();
        }
    }
    #endregion
    #region public

    static public void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }
    #endregion
    #region private

    public enum ePacketState
    {
        None,
        Success,
        Retry,
        Fail,

        MaxCount,
    };
    protected ePacketState m_ePacketState;
    protected StorePayData m_StorePayData;

    void OnExit()
    {
        SendResult(PopupResult.eResultType.Cancel);
        ReleaseObject();
    }

    void BuyOk()
    {
        // In offline mode no purchase is attempted and the popup stays open.
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        StartCoroutine(DoPurchaseAndExit());
    }

    IEnumerator DoPurchaseAndExit()
    {
        // The loop body ends in a break on every path, so it runs exactly once; the break in the
        // failure branch serves as an early exit.
        while( true )
        {
            Loading.Create("PurchaseAndExit");

            BillingProcessor BillingProcessor = BillingProcessor.MakeInstance();

            yield return StartCoroutine(BillingProcessor.PurchaseProcess(m_StorePayData.itemName));

            ResponseResult processorResult = BillingProcessor.result;

            // The billing helper and the loading indicator are torn down before the result is
            // examined, so neither remains while the error popup is shown.
            BillingProcessor.DestroyInstance();
            Loading.ReleaseObject();

            if (!processorResult.isSuccess)
            {
                BillingProcessorErrorData errorData = processorResult.GetResultData<BillingProcessorErrorData>();
                ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
                Vector3 vPopupPos = new Vector3(0.0f, 0.0f, -100.0f);
                // The error popup is placed at z -100. The coroutine waits on its receiver until
                // the user dismisses it, then leaves without refreshing user info.
                PopUp.CreateByHandle(vPopupPos, PopUp.eStyle.Done, popupReciver.responseHandle, "Done", string.Empty, errorData.errorCode);
                yield return StartCoroutine(popupReciver.WaitForRecive());
                popupReciver.DestroyInstance();

                break;
            }

            // Only a successful purchase reaches here. User info is reloaded so the purchase shows
            // up in the local slot data.
            yield return StartCoroutine(WaitForGetUserInfo());

            break;
        }

        // Reached on both success and failure, so the handler receives Cancel either way.
        OnExit();
    }
    // 데이터 갱신용 코드
    IEnumerator WaitForGetUserInfo()
    {
        // Queries user info and, if the query succeeds, pushes it into CRSystem.slot. On failure
        // the slot is left as it was, and the loading indicator is released in both cases.
        Loading.Create("WaitForGetUserInfo");
        NetQuery.UserInfo userInfoReq = new NetQuery.UserInfo();
        userInfoReq.yieldLoadingType();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(userInfoReq, netResult));

        if (netResult.isSuccess)
        {
            NetRecive.UserInfo recivePacket = netResult.GetReciveData<NetRecive.UserInfo>();
            CRSystem.slot.updateUserInfo(recivePacket);
        }
        Loading.ReleaseObject();
    }

    #endregion
}
