/*
 * Popup offering two equipment gacha draws, one paid in gold and one in trophies, with costs read
 * from EquipItemDataBase. Create loads the prefab and keeps its component in ms_Instance. If the
 * player can afford a draw, it opens EquipItemGotchaSuccessPopup with the same result handle and
 * closes itself; if not, it offers the gold or trophy shop.
 */
using UnityEngine;

public class EquipItemGotchaPopup : PopupBase
{
    public static EquipItemGotchaPopup ms_Instance = null;

    /// <summary>
    /// Bound to the empty OnPopupResult and handed to GoldMain.Create as its result handler.
    /// </summary>
    protected PopupStd.ResultHandle m_PoupResult;

    public UILabel GoldCost;
    public UILabel TrophyCost;

    public static EquipItemGotchaPopup Create(PopupStd.ResultHandle resultHandle)
    {
        // The object built here is only used to call SetPopup; ms_Instance is then replaced by the
        // component on the loaded prefab.
        ms_Instance = new EquipItemGotchaPopup();

        GameObject go = ms_Instance.SetPopup("UI/Prefabs/EquipItemGotchaPopup");
        ms_Instance = go.GetComponent<EquipItemGotchaPopup>();

        ms_Instance.m_PoupResult = ms_Instance.OnPopupResult;
        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.Init();

        return ms_Instance;
    }

    void OnPopupResult(PopupResult Result)
    {
    }

    void Init()
    {
        GoldCost.text = EquipItem.EquipItemDataBase.instance.m_EquipItemCost.GotchaGold.ToString();
        TrophyCost.text = EquipItem.EquipItemDataBase.instance.m_EquipItemCost.GotchaTrophy.ToString();
    }

    /// <summary>
    /// Does nothing when no popup is open; otherwise destroys its GameObject and clears ms_Instance
    /// so the next Create starts fresh.
    /// </summary>
    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }


    /// <summary>
    /// Reports Done to the caller's handler before destroying the popup.
    /// </summary>
    public void OnExit()
    {
        SendResult(PopupResult.eResultType.Done, null);
        ReleaseObject();
    }

    void OnGoldGotcha()
    {
        // The cost must be strictly below the balance: with a cost of 100, a balance of exactly
        // 100 goes to the shortfall prompt.
        if (EquipItem.EquipItemDataBase.instance.m_EquipItemCost.GotchaGold < PlayerDataBase.instance.myCredit)
        {
            // A full inventory shows a notice and closes the popup without drawing.
            if(CRSystem.instance.equipItemContainer.GetEquipItemCount() >= CRSystem.instance.equipItemContainer.inventorycount)
            {
                PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemInvenFull", new object[] { });
                OnExit();
                return;
            }
            else
            {
                EquipItemGotchaSuccessPopup.Create(EquipItemDefines.eGotchaType.GoldGotcha, ms_Instance.m_ResultHandle);
                OnExit();
            }
        }
        else
        {
            // The prompt receives this object and the name OnBuyGold.
            PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyGold", string.Empty, "GoldEmpty", new object[] { });
        }
    }
    void OnPremiumGotcha()
    {
        if (EquipItem.EquipItemDataBase.instance.m_EquipItemCost.GotchaTrophy < PlayerDataBase.instance.myTrophy)
        {
            if (CRSystem.instance.equipItemContainer.GetEquipItemCount() >= CRSystem.instance.equipItemContainer.inventorycount)
            {
                PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemInvenFull", new object[] { });
                OnExit();
                return;
            }
            else
            {
                EquipItemGotchaSuccessPopup.Create(EquipItemDefines.eGotchaType.PremiumGotcha, ms_Instance.m_ResultHandle);
                OnExit();
            }
        }
        else
        {
            PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy", new object[] { });
        }
    }

    void OnBuyGold()
    {
        // In offline mode the failure popup is shown and this popup stays open.
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        Vector3 v = new Vector3(0.0f, 0.0f, -400.0f);

        GoldMain.Create(m_PoupResult, v);

        OnExit();
    }

    void OnBuyTrophy()
    {
        if (OfflineManager.instance.isOfflineMode)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        Vector3 v = new Vector3(0.0f, 0.0f, -150.0f);

        ShopTrophy.Create(v, HTTP.instance.accountSeq);

        OnExit();
    }
}
