/*
 * Popup that performs one equipment gacha draw and shows its result. Create loads the prefab and
 * calls Init, which blanks the item display, hides the OK button and effects, and starts the
 * _SendEquipItemGotcha coroutine. The coroutine sends the draw request, plays the working effect
 * and sound, then waits 1.8 seconds. On success it builds the item, adds it to CRSystem's
 * equipment container, fills the display, updates the gold and trophy balances and shows the OK
 * button. OnOK reports Done and destroys the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Text;


public class EquipItemGotchaSuccessPopup : PopupBase
{
    public AudioSource gotchaResultSnd;
    public AudioSource gotchaworkingSnd;

    public GameObject gotchaEffect;
    public GameObject glassEffect;
    public GameObject OkBtnObj;

    public UILabel equipItemName;
    public UILabel mainOptionDesc;
    public UILabel subOptionDesc_1;
    public UILabel subOptionDesc_2;

    public UISprite itemIconsprite;
    public UISprite itemGrade;
    public UISprite itemGradeBG;

    public GameObject eauipitemObj;

    /// <summary>
    /// The gacha type sent to the server as a short; Init sets it and OnOK resets it to MAX_COUNT.
    /// </summary>
    private EquipItemDefines.eGotchaType m_gotchatype;

    public static EquipItemGotchaSuccessPopup ms_Instance = null;

    public static EquipItemGotchaSuccessPopup Create(EquipItemDefines.eGotchaType gotcha, PopupStd.ResultHandle resultHandle)
    {
        ms_Instance = new EquipItemGotchaSuccessPopup();

        GameObject go = ms_Instance.SetPopup("UI/Prefabs/EquipItemGotchaSuccessPopup");
        // The object built above is only used to call SetPopup; the component on the loaded prefab
        // replaces it.
        ms_Instance = go.GetComponent<EquipItemGotchaSuccessPopup>();

        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.Init(gotcha);

        return ms_Instance;
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    public void OnOK()
    {
        m_gotchatype = EquipItemDefines.eGotchaType.MAX_COUNT;

        SendResult(PopupResult.eResultType.Done, null);
        ReleaseObject();
    }

    private void Init(EquipItemDefines.eGotchaType gotcha)
    {
        equipItemName.text = string.Empty;
        mainOptionDesc.text = string.Empty;
        subOptionDesc_1.text = string.Empty;
        subOptionDesc_2.text = string.Empty;

        itemIconsprite.spriteName = string.Empty;
        itemGrade.spriteName = string.Empty;
        itemGradeBG.spriteName = string.Empty;

        m_gotchatype = gotcha;

        NNUtil.SetActive(OkBtnObj, false);
        NNUtil.SetActive(eauipitemObj, false);

        NGUITools.SetActive(gotchaEffect, false);
        NGUITools.SetActive(glassEffect, false);

        OnActive();
    }


    private void OnActive()
    {
        StartCoroutine("_SendEquipItemGotcha");
    }

    IEnumerator _SendEquipItemGotcha()
    {
        NetQuery.EquipItemGotcha query = new NetQuery.EquipItemGotcha();
        query.SetGotchaType((short)m_gotchatype);

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        // Waits for the server reply; dispatcherResult is filled by the dispatcher and read only
        // after this returns.
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

        // The working effect and sound play whatever the outcome.
        NGUITools.SetActive(gotchaEffect, true);
        gotchaEffect.GetComponentInChildren<ParticleSystem>().Play();
        gotchaworkingSnd.Play();

        yield return new WaitForSeconds(1.8f);
        
        // On failure nothing more happens: the item stays hidden and the OK button stays inactive.
        if (dispatcherResult.isSuccess)
        {
            NGUITools.SetActive(glassEffect, true);
            glassEffect.GetComponentInChildren<ParticleSystem>().Play();

            NetRecive.EquipItemGotcha recivePacket = dispatcherResult.GetReciveData<NetRecive.EquipItemGotcha>();

            EquipItem.EquipItemData itemdata = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(recivePacket.itemIndex);

            // The runtime item takes its static data from the database entry, then the server's
            // SID, grade and two sub options.
            EquipItemDynamicData NewData = new EquipItemDynamicData();
            NewData.Build(itemdata);//템 스테이틱 데이터 받고..
            NewData.SID = recivePacket.itemSID;

            NewData.itemGrade = EquipItemDefines.StrToEnum.GetItemGrade(recivePacket.itemGrade);
            NewData.subOptionData.AddSubOption(recivePacket.subOption1);
            NewData.subOptionData.AddSubOption(recivePacket.subOption2);


            CRSystem.instance.equipItemContainer.AddItem(NewData);
            SetGotchaItemUI(NewData);

            // The amount spent is the old balance minus the server's new balance, so it must be
            // taken before the balances are overwritten: a credit of 1000 before and 700 in the
            // reply gives useGold 300.
            long useGold = PlayerDataBase.instance.myCredit- recivePacket.credit;
            long useTrophy = PlayerDataBase.instance.myTrophy- recivePacket.trophy;

            PlayerDataBase.instance.myCredit = recivePacket.credit;
            PlayerDataBase.instance.myTrophy = recivePacket.trophy;

            NNUtil.SetActive(OkBtnObj, true);

            Generic_HTTP_Log.EquipItemGotcha(recivePacket.itemIndex, recivePacket.subOption1, recivePacket.subOption2, useGold, useTrophy);
        }
    }

    void SetGotchaItemUI(EquipItemDynamicData itemdata)
    {
        NNUtil.SetActive(eauipitemObj, true);

        StringBuilder equipNameStr = new StringBuilder();
        equipNameStr.Append(Localization.instance.Get(itemdata.staticData.itemName));

        // The suffix is added as a format placeholder only when reinforceLV is above 0: level 3
        // turns a localized name into "Name +3", while level 0 leaves the name unchanged.
        if (itemdata.reinforceLV > 0)
        {
            equipNameStr.Append(" +{0}");
        }

        equipItemName.text = string.Format(equipNameStr.ToString(),itemdata.reinforceLV);

        string mainoptionDescString = string.Format(Localization.instance.Get(itemdata.staticData.mainOption.Description),itemdata.GetMainOptionValueDesc());
        mainOptionDesc.text = mainoptionDescString;
        
        string suboptionDescString = string.Format(Localization.instance.Get(itemdata.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_1)), itemdata.GetOptionVal_Desc_1());
        // A formatted sub option text equal to the key SubOptionDesc_0 is shown as empty instead.
        subOptionDesc_1.text = suboptionDescString == "SubOptionDesc_0" ? string.Empty : suboptionDescString;

        suboptionDescString = string.Format(Localization.instance.Get(itemdata.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_2)), itemdata.GetOptionVal_Desc_2());
        subOptionDesc_2.text = suboptionDescString == "SubOptionDesc_0" ? string.Empty : suboptionDescString;

        itemIconsprite.spriteName = itemdata.staticData.iconFileName;
        // Sprite names are built from the grade enum's name, with _bg added for the background
        // sprite.
        itemGrade.spriteName = string.Format("img_grade_{0}", itemdata.itemGrade.ToString());
        itemGradeBG.spriteName = string.Format("img_grade_{0}_bg", itemdata.itemGrade.ToString());

        gotchaResultSnd.Play();
}
}
