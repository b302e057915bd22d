/*
 * A popup shop that trades trophies for gold in six fixed slots. The three parallel arrays are all
 * indexed by slot 0 to 5. Create replaces any open instance, blocks town touch input until
 * release, and calls Init. Init hides the bonus badges and asks the server which slots carry a
 * bonus amount. Each slot button sets selectIdx and opens either a trophy-shortage prompt, which
 * leads to the trophy shop, or a purchase confirmation. Confirming runs RequestExchangeGold, which
 * applies the server's balances, adds the gold locally and closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoldMain : PopupBase {
    // Instance	================================================================
    static GoldMain currentGoldShop = null;    //재화구입 인스턴스
    /// <summary>
    /// Returns the popup that is open, or null after ReleaseObject.
    /// </summary>
    public static GoldMain getThis {
        get { return currentGoldShop; }
    }
    
    // 변수 Setting

    int selectIdx=0;

    // 리스트 순서는 텍스쳐 이름 기준
    int[] exchangeIndexList = new int[] { 3, 4, 9, 10, 11, 12 };
    /// <summary>
    /// Base gold for each slot. For example, slot 2 costs 20 trophies and gives 14000 gold unless
    /// the server sent a bonus for that slot.
    /// </summary>
    int[] goldAmountList = new int[] { 2500, 6000, 14000, 24000, 45000, 100000 };
    int[] payTrophyList = new int[] { 5, 10, 20, 30, 50, 100 };

    /// <summary>
    /// Per-slot bonus badges and their labels, indexed like the slot arrays. Init hides the first
    /// six badges.
    /// </summary>
    public GameObject[] bonusGO;
    public UILabel[] bonusGoldLabel;
    /// <summary>
    /// Maps a slot index to the gold amount that replaces goldAmountList for that slot. It is
    /// filled by SendGoldBonusInfo.
    /// </summary>
    Dictionary<int, int> m_bonusgoldinfo;

    // LifeCircle	================================================================
    // Method		----------------------------------------------------------------
    public static GoldMain Create(PopupStd.ResultHandle resultHandle) { 

        // Releasing clears the touch block, and the block is set again below for the new popup.
        ReleaseObject();

        GoldMain goldShop = new GoldMain();
        GameObject go = goldShop.SetPopup("UI/Prefabs/ShopGoldMain");
        goldShop = go.GetComponent<GoldMain>();

        goldShop.m_ResultHandle = resultHandle;

        // 이 팝업이 켜져 있을 때는 TownManager의 Update를 정지 시킨다.
        CRSystem.instance.isTouchBlock = true;

        // ReleaseObject only acts once this static is set, which is how the touch block gets
        // lifted on close.
        currentGoldShop = goldShop;
        goldShop.Init();

        return goldShop;
    }

    /// <summary>
    /// Init has already set the position to (0, 0, -100) inside Create, so the position given here
    /// overrides it.
    /// </summary>
    public static GoldMain Create(PopupStd.ResultHandle resultHandle, Vector3 vPosition) { 

        GoldMain goldShop = Create(resultHandle);
        goldShop.transform.localPosition = vPosition;

        return goldShop;
    }

    /// <summary>
    /// Lifts the town touch block before destroying the popup.
    /// </summary>
    public static void ReleaseObject() {

        if (currentGoldShop == null) {
            return;
        }

        // 팝업 Release 시 TouchBlock을 푼다.
        CRSystem.instance.isTouchBlock = false;

        currentGoldShop.DestroyObj(currentGoldShop.gameObject);
        currentGoldShop = null;
    }

    void OnExitButton() {
        ReleaseObject();
    }

    /// <summary>
    /// A balance equal to the cost counts as enough. For example, 10 trophies can buy slot 1.
    /// </summary>
    bool CheckTrophy(long cost) {
        if (PlayerDataBase.instance.trophySelectCar >= cost)
            return true;

        return false;
    }
    /// <summary>
    /// If trophies are short, a Yes/No prompt calls OnBuyTrophy on this object when answered yes.
    /// Otherwise the purchase confirmation opens.
    /// </summary>
    void OnBuyGold_1() {

        selectIdx = 0;
        Vector3 vPosition = new Vector3(0f, 0f, -250f);
        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(vPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        } else {

            OpenBuyAlertGoldPopup(selectIdx);
        }
    }
    void OnBuyGold_2() {

        selectIdx = 1;

        Vector3 vPosition = new Vector3(0f, 0f, -250f);
        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(vPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        } else {

            OpenBuyAlertGoldPopup(selectIdx);
        }
    }
    void OnBuyGold_3() {
        selectIdx = 2;

        Vector3 vPosition = new Vector3(0f, 0f, -250f);
        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(vPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        } else {

            OpenBuyAlertGoldPopup(selectIdx);
        }
    }
    void OnBuyGold_4() {
        selectIdx = 3;

        Vector3 vPosition = new Vector3(0f, 0f, -250f);
        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(vPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        } else {

            OpenBuyAlertGoldPopup(selectIdx);
        }
    }
    void OnBuyGold_5() {
        selectIdx = 4;

        Vector3 vPosition = new Vector3(0f, 0f, -250f);
        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(vPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        } else {

            OpenBuyAlertGoldPopup(selectIdx);
        }
    }
    void OnBuyGold_6() {
        selectIdx = 5;

        Vector3 vPosition = new Vector3(0f, 0f, -250f);
        if (CheckTrophy(payTrophyList[selectIdx]) == false) {
            PopUp.Create(vPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
        } else {

            OpenBuyAlertGoldPopup(selectIdx);
        }
    }

    /// <summary>
    /// Reads selectIdx, which every caller passes as index. The confirmation shows the bonus amount
    /// when one exists, otherwise the base gold, along with the trophy cost. Answering yes calls
    /// OnBuyOk.
    /// </summary>
    void OpenBuyAlertGoldPopup(int index) {

        Vector3 vPosition = new Vector3(0f, 0f, -250f);

        if (m_bonusgoldinfo.ContainsKey(selectIdx)) {
            PopUp.Create(vPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyOk", string.Empty, "BuyGoldExp", m_bonusgoldinfo[selectIdx], payTrophyList[selectIdx]);
        }
        else {
            PopUp.Create(vPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyOk", string.Empty, "BuyGoldExp", goldAmountList[selectIdx], payTrophyList[selectIdx]);
        }
    }

    /// <summary>
    /// In offline mode no request is sent; a failure popup is shown and the shop closes.
    /// </summary>
    void OnBuyOk() {

        if (OfflineManager.instance.isOfflineMode) {
            OfflineManager.instance.OfflineFailedPop();
            ReleaseObject();
            return;
        }

        StartCoroutine( RequestExchangeGold());
    }

    /// <summary>
    /// Shows a loading overlay, sends the exchange and waits for the dispatch coroutine to finish
    /// before reading netResult.
    /// </summary>
    IEnumerator RequestExchangeGold() {
        
        Loading.Create("ReciveLastWeekReward");

        // The server receives the item number, not the slot index. For example, slot 2 sends 9.
        int itemNo = exchangeIndexList[selectIdx];

        NetQuery.ChangeGold query = new NetQuery.ChangeGold();
        query.SetPacket(itemNo);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine( NetDispatcher.instance.DispatchSync(query, netResult));
        if (netResult.isSuccess) {
            NetRecive.ChangeGold recv = netResult.GetReciveData<NetRecive.ChangeGold>();

            // The car gauge and trophy balance are replaced with the server's values rather than
            // adjusted locally.
            PlayerDataBase.instance.logicalCarGauge = recv.logicalCarGauge;

            PlayerDataBase.instance.trophySelectCar = recv.trophySelectCar;

            //Set EventGoods  
            if (recv.eventGoodsCount > 0) {
                CRSystem.instance.SetEventGoodsObject(recv.eventGoodsCode, false, true);
            }

            //★★ Achievement 추가 ★★ 
            if (recv.achievementLength != 0)
            {
                // Each reported achievement's current value is passed to AchievementManager, and
                // the collected list is shown in one alarm popup.
                AchievementData achievementdata = new AchievementData();
                List<AchievementData> achievedatalist = new List<AchievementData>();
                for (int i = 0; i < recv.achievementLength; i++)
                {
                    AchievementManager.UpdateAchievementData(recv.GetAchievementID(i), recv.GetAchievementCurVal(i));
                    achievementdata.id = recv.GetAchievementID(i);
                    achievementdata.missionType = recv.GetAchievementMissionType(i);
                    achievementdata.cdnNo = recv.GetAchievementCdnNo(i);
                    achievementdata.target_val = recv.GetAchievementCurVal(i);
                    achievementdata.cur_val = recv.GetAchievementCurVal(i);
                    achievedatalist.Add(achievementdata);
                }
                AchievementAlarmPopup.Create(achievedatalist.ToArray());
            }


            // The gold to add is computed on the client: the bonus amount if the slot has one,
            // else the base amount. It is then added to goldAmt.
            long getGold = 0;
            if (m_bonusgoldinfo.ContainsKey(selectIdx)) {
                getGold = m_bonusgoldinfo[selectIdx];
            }
            else {
                getGold = goldAmountList[selectIdx];
            }

            // 골드 추가
            PlayerDataBase.instance.goldAmt += getGold;

            // 완료 팝업
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, 
                "BuyCompleteGold"
                , getGold);

            //add growmobile log
            Generic_HTTP_Log.CashExchange( 
                selectIdx + 7, 
                payTrophyList[selectIdx], 
                getGold,
                0 );

            // This event reports the slot's base gold amount even when a bonus amount was granted.
            ThirdParytSDKManager.instance.GrowMobileAction(ThirdParytSDKManager.GrowMobileEvent.gold.ToString(), goldAmountList[selectIdx].ToString());
            
        } else {

            // Only non-system failures show the disconnect popup here.
            if ( !netResult.isSystemError) {
                OfflineManager.instance.DisConnectPop();
            }
        }

        // On success and on failure alike, the loading overlay is removed and the shop closes.
        Loading.ReleaseObject();

        ReleaseObject();
    }

    /// <summary>
    /// Opens the trophy shop and closes this one. In offline mode it shows a failure popup and
    /// leaves this shop open.
    /// </summary>
    void OnBuyTrophy() {

        if (OfflineManager.instance.isOfflineMode) {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        ShopTrophy.Create(HTTP.instance.accountSeq);
        
        ReleaseObject();
    }

    /// <summary>
    /// Creates an empty bonus map so purchases fall back to base amounts until the server replies.
    /// The coroutine is started by its name.
    /// </summary>
    void Init() {
        m_bonusgoldinfo = new Dictionary<int, int>();

        for (int i = 0; i < exchangeIndexList.Length; i++) {
            NGUITools.SetActive(bonusGO[i], false);
        }

        StartCoroutine("SendGoldBonusInfo");   
        gameObject.transform.localPosition = new Vector3(0, 0, -100f);
    }

    /// <summary>
    /// For each server entry flagged true, it maps the item number to a slot, shows that slot's
    /// badge with the extra value, and records the value. Non-system failures show the disconnect
    /// popup.
    /// </summary>
    IEnumerator SendGoldBonusInfo() {

        Loading.Create("SendGoldBonusInfo");

        NetQuery.GoldBonusInfo query = new NetQuery.GoldBonusInfo();

        query.SetPacket();

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
        if (netResult.isSuccess) {
            NetRecive.GoldBonusInfo packet = netResult.GetReciveData<NetRecive.GoldBonusInfo>();

            for (int i = 0; i < packet.exchangeGoldListLength; i++) {

                int itemPos = 6;
                // Entries flagged false are skipped and leave the slot at its base amount.
                if (packet.GetExchangeGoldListBool(i)) {
                    itemPos = CheckItemPos(packet.GetExchangeGoldListItemNo(i));
                    NGUITools.SetActive(bonusGO[itemPos], true);
                    bonusGoldLabel[itemPos].text = string.Format("{0}", packet.GetExchangeGoldListExtraVal(i));
                    // A later entry for the same slot replaces the earlier one.
                    m_bonusgoldinfo[itemPos] = packet.GetExchangeGoldListExtraVal(i);
                }
            }
        }
        else if (!netResult.isSystemError) {
            OfflineManager.instance.DisConnectPop();
        }

        Loading.ReleaseObject();
    }

    /// <summary>
    /// Matches a server item code against the string form of each exchange number. For example,
    /// "12" gives slot 5. A code with no match gives 0, the first slot.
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
