/*
 * A popup shop that trades trophies for tires in six fixed slots, indexed like the three parallel
 * arrays. Create replaces any open instance, blocks town touch input and calls Init, which asks
 * the server for bonus tire amounts. Each slot button sets selectIdx and opens a shortage or
 * confirmation prompt. Confirming runs RequestExchangeTire, which applies the server's tire and
 * trophy counts. Unlike the gold shop, it keeps the popup open after a purchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopTire : PopupBase {
    // Instance	================================================================
    static ShopTire currentShopTire = null;    //타이어상점 인스턴스

    // PopUp Setting	================================================================
    UnityEngine.GameObject _sender;		// Popup띄우는 오브젝트
    /// <summary>
    /// The object that opened the popup, as passed to Create.
    /// </summary>
    public UnityEngine.GameObject sender
    {
        get { return _sender; }
        set { _sender = value; }
    }

    // 변수 Setting
    int selectIdx = 0;

    // 리스트 순서는 텍스쳐 이름 기준
    int[] exchangeIndexList = new int[] { 1, 2, 5, 6, 7, 8 };
    /// <summary>
    /// Base tires for each slot. For example, slot 4 costs 50 trophies and gives 90 tires unless a
    /// bonus amount is set.
    /// </summary>
    int[] tireAmountList = new int[] { 5, 12, 30, 50, 90, 200 };
    int[] payTrophyList = new int[] { 5, 10, 20, 30, 50, 100 };

    public GameObject[] bonusGO;
    public UILabel[] bonusTireLabel;
    /// <summary>
    /// Maps a slot index to the tire amount that replaces tireAmountList for that slot. It is
    /// filled by SendTireBonusInfo.
    /// </summary>
    Dictionary<int, int> m_bonustireinfo;

    // LifeCircle	================================================================
    // Method		----------------------------------------------------------------
    static ShopTire ms_Instance;	// instance	

    /// <summary>
    /// Both statics receive the new component. ReleaseObject checks currentShopTire.
    /// </summary>
    public static ShopTire Create(UnityEngine.GameObject sender) {

        ReleaseObject();

        ms_Instance = new ShopTire();

        GameObject go = ms_Instance.SetPopup("UI/Prefabs/ShopTireMain");

        ms_Instance = go.GetComponent<ShopTire>();

        currentShopTire = ms_Instance;

        ms_Instance.sender = sender;

        // 이 팝업이 켜져 있을 때는 TownManager의 Update를 정지 시킨다.
        CRSystem.instance.isTouchBlock = true;

        ms_Instance.Init();

        return ms_Instance;
    }
    /// <summary>
    /// Lifts the touch block and destroys the popup. With nothing open it does nothing.
    /// </summary>
    public static void ReleaseObject() {

        if (currentShopTire == null)
            return;

        // 팝업 Release 시 TouchBlock을 푼다.
        CRSystem.instance.isTouchBlock = false;

        currentShopTire.DestroyObj(currentShopTire.gameObject);
        currentShopTire = null;
    }


    void OnExitButton() {
        ReleaseObject();
    }

    // 트로피가 부족한 경우 트로피 상점으로 이동한다.
    void OnBuyTrophy() {

        // In offline mode it shows a failure popup and keeps this shop open. Otherwise it opens
        // the trophy shop and closes this one.
        if (OfflineManager.instance.isOfflineMode) {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        ShopTrophy.Create(HTTP.instance.accountSeq);
        
        ReleaseObject();
    }

    // 구입 화면에서 Ok을 누르면 구매 항목을 서버에 요청한다.
    void OnBuyOk() {

        // In offline mode nothing is sent, and the shop closes after the failure popup.
        if (OfflineManager.instance.isOfflineMode) {
            OfflineManager.instance.OfflineFailedPop();
            ReleaseObject();
            return;
        }
        
        StartCoroutine(RequestExchangeTire());

    }

    /// <summary>
    /// Sends the item number, not the slot index; for example, slot 2 sends 5. It waits for the
    /// dispatch before reading the result.
    /// </summary>
    IEnumerator RequestExchangeTire() {

        Loading.Create("ReciveLastWeekReward");

        NetQuery.ChangeTire query = new NetQuery.ChangeTire();
        query.SetPacket(exchangeIndexList[selectIdx]);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
        if (netResult.isSuccess) {
            NetRecive.ChangeTire recv = netResult.GetReciveData<NetRecive.ChangeTire>();

            //tire amount

            PlayerDataBase.instance.tireCount = (int)recv.tireCount;
            // The tire and trophy counts are replaced with the server's values. The tire count is
            // cast to int.
            PlayerDataBase.instance.trophySelectCar = recv.trophySelectCar;

            // Only the completion message and the log use this amount. The bonus amount takes
            // precedence over the base amount.
            int tireAmount = 0;
            if (m_bonustireinfo.ContainsKey(selectIdx)) {
                tireAmount = m_bonustireinfo[selectIdx];
            }
            else {
                tireAmount = tireAmountList[selectIdx];
            }

            // 완료 팝업
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty,
                "BuyCompleteTire"
                , tireAmount);

            //add growmobile log
            Generic_HTTP_Log.CashExchange(
                selectIdx,
                payTrophyList[selectIdx],
                0,
                tireAmount);
        }
        else if (netResult.errorCode == "SVC_8003") {
            // The server error code SVC_8003 gets its own "OverSendTire" message instead of the
            // disconnect popup.
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "OverSendTire");
        }
        else if (!netResult.isSystemError) {
            OfflineManager.instance.DisConnectPop();
        }

        // The loading overlay is removed on every path, but the shop stays open.
        Loading.ReleaseObject();
    }

    /// <summary>
    /// The prompts here target the current shop object and use the default popup position.
    /// </summary>
    void OnBuyTire_1() {

        selectIdx = 0;

        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        }
        else {

            OpenBuyAlertTirePopup(selectIdx);
            
        }
    }
    void OnBuyTire_2() {

        selectIdx = 1;

        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        }
        else {

            OpenBuyAlertTirePopup(selectIdx);

        }
    }
    void OnBuyTire_3() {

        selectIdx = 2;
        
        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        }
        else {

            OpenBuyAlertTirePopup(selectIdx);

        }
    }
    void OnBuyTire_4() {

        selectIdx = 3;

        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        }
        else {

            OpenBuyAlertTirePopup(selectIdx);

        }
    }
    void OnBuyTire_5() {

        selectIdx = 4;

        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        }
        else {

            OpenBuyAlertTirePopup(selectIdx);

        }
    }
    void OnBuyTire_6() {

        selectIdx = 5;

        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        }
        else {

            OpenBuyAlertTirePopup(selectIdx);

        }
    }

    /// <summary>
    /// Reads selectIdx, which every caller passes as index. Answering yes calls OnBuyOk.
    /// </summary>
    void OpenBuyAlertTirePopup(int index) {

        if( m_bonustireinfo.ContainsKey(selectIdx) )
        {
            PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk", string.Empty, "BuyTireExp", m_bonustireinfo[selectIdx], payTrophyList[selectIdx]);
        }
        else
        {
            PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk", string.Empty, "BuyTireExp", tireAmountList[selectIdx], payTrophyList[selectIdx]);
        }
    }


    /// <summary>
    /// A balance equal to the cost counts as enough.
    /// </summary>
    bool CheckTrophy( long cost ) {
        if (PlayerDataBase.instance.trophySelectCar >= cost)
            return true;

        return false;
    }
    
    /// <summary>
    /// Creates an empty bonus map so base amounts apply until the server replies. Unlike the gold
    /// shop, it leaves the position as set by the prefab.
    /// </summary>
    void Init() {

        m_bonustireinfo = new Dictionary<int, int>();

        for (int i = 0; i < exchangeIndexList.Length; i++) {
            NGUITools.SetActive(bonusGO[i], false);
        }

        StartCoroutine("SendTireBonusInfo");
    }

    /// <summary>
    /// For each entry flagged true, it shows that slot's badge as "x N" and records N for that
    /// slot. Non-system failures show the disconnect popup.
    /// </summary>
    IEnumerator SendTireBonusInfo() {

        Loading.Create("SendTireBonusInfo");

        NetQuery.TireBonusInfo query = new NetQuery.TireBonusInfo();

        query.SetPacket();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
        if (netResult.isSuccess) {
            NetRecive.TireBonusInfo packet = netResult.GetReciveData<NetRecive.TireBonusInfo>();

            for (int i = 0; i < packet.exchangeTireListLength; i++) {

                int itemPos = 6;
                if (packet.GetExchangeTireListBool(i)) {
                    itemPos = CheckItemPos(packet.GetExchangeTireListItemNo(i));
                    NGUITools.SetActive(bonusGO[itemPos], true);
                    bonusTireLabel[itemPos].text = string.Format("x {0}", packet.GetExchangeTireListExtraVal(i));
                    // A later entry for the same slot replaces the earlier one.
                    m_bonustireinfo[itemPos] = packet.GetExchangeTireListExtraVal(i);
                }
            }
        }
        else if (!netResult.isSystemError) {
            OfflineManager.instance.DisConnectPop();
        }

        Loading.ReleaseObject();
    }

    /// <summary>
    /// Compares the code with each exchange number as a string. For example, "7" gives slot 4. An
    /// unmatched code gives 0, the first slot.
    /// </summary>
    int CheckItemPos(string exchangecode) {
        for (int i = 0; i < exchangeIndexList.Length; i++) {
            if (exchangeIndexList[i].ToString().Equals(exchangecode)) {
                return i;
            }
        }
        return 0;
    }

}
