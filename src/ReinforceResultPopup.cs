/*
 * Shows the result of reinforcing one equipment item with another. Create loads the popup prefab,
 * and Init stores both item IDs, hides the exit button, creates four hidden effects and starts
 * _SendReinfoece. That coroutine sends the request, plays the working effect, waits three seconds,
 * then updates zenny, redraws the item and shows the exit button, or closes the popup if the
 * request fails. OnExit returns a Done result and destroys the popup through the static
 * ms_Instance.
 */
using UnityEngine;

public class ReinforceResultPopup : PopupBase
{
    public GameObject failgroupObj;
    public GameObject itemgroupObj;
    public UILabel[] itemlabes;
    public UISprite[] itemsprites;

    private EquipItemDynamicData m_item = new EquipItemDynamicData();

    public UIButton exitbtn;

    private GameObject greatSuccessEffect;
    private GameObject SuccessEffect;
    private GameObject FailEffect;
    private GameObject reinforceEffect;

    public AudioSource resultFailSnd;
    public AudioSource resultSuccessSnd;
    public AudioSource resultGreatSnd;
    public AudioSource reinforceworkingSnd;

    /// <summary>
    /// Indices into itemlabes.
    /// </summary>
    enum eItemlabel
    {
        eItemName = 0,
        eItemMainOptionDesc = 1,
        eItemSubOptionDesc1 = 2,
        eItemSubOptionDesc2 = 3,

        MaxCount = 4,
    };

    /// <summary>
    /// Indices into itemsprites.
    /// </summary>
    enum eItemsprite
    {
        eItemIcon = 0,
        eItemGrade = 1,
        eItemGradeBG = 2,

        MaxCount = 3,
    }


    private string _BaseSid;

    public string BaseSid
    {
        get
        {
            return _BaseSid;
        }
        set
        {
            _BaseSid = value;
        }
    }

    private string _MaterialSid;

    public string MaterialSid
    {
        get
        {
            return _MaterialSid;
        }
        set
        {
            _MaterialSid = value;
        }
    }

    /// <summary>
    /// The one open popup; ReleaseObject destroys it and sets this back to null.
    /// </summary>
    public static ReinforceResultPopup ms_Instance = null;

    public static ReinforceResultPopup Create(
        string basesid,
        string materialsid,
        PopupStd.ResultHandle resultHandle )
    {
        // A temporary instance used only to call SetPopup; it is replaced next by the component on
        // the object SetPopup returns.
        ms_Instance = new ReinforceResultPopup();

        GameObject obj = ms_Instance.SetPopup( "UI/Prefabs/ReinforceResultPopup" );

        ms_Instance = obj.GetComponent<ReinforceResultPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
        // The result handle is set before Init, as Init starts the request that can end in OnExit
        // and SendResult.
        ms_Instance.Init( basesid, materialsid );

        return ms_Instance;
    }

    void Init( string sid , string materialsid)
    {
        BaseSid = sid;

        MaterialSid = materialsid;

        // The exit button stays hidden until a successful result is shown.
        NNUtil.SetActive( exitbtn.gameObject, false );

        CreateEffect();

        OnActive();
    }

    void OnActive()
    {
        // Started by name, so it can be stopped with StopCoroutine using the same string.
        StartCoroutine( "_SendReinfoece" );
    }

    System.Collections.IEnumerator _SendReinfoece()
    {
        NetQuery.EquipReinforce query = new NetQuery.EquipReinforce();
        // Sends the base item, the material item and 1.
        query.Build( BaseSid, MaterialSid, 1);

        Loading.Create( "_SendReinfoece" );
        NetDispatcherResult dispatcherResult = new NetDispatcherResult();

        yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult, true ) );
        // The loading indicator is released before checking the result, so it closes on both
        // paths.
        Loading.ReleaseObject();


        if ( dispatcherResult.isSuccess == true )
        {
            PlayReinforceEffect();

            // The working effect plays for three seconds before the result is shown.
            yield return new WaitForSeconds(3f);

            NetRecive.EquipReinforce recivePacket = dispatcherResult.GetReciveData<NetRecive.EquipReinforce>();
            // Gold used is the old balance minus the new one, e.g. 10000 - 8500 = 1500; it must be
            // taken before zenny is overwritten.
            long useGold = PlayerDataBase.zenny - recivePacket.zen;
            PlayerDataBase.zenny = recivePacket.zen;

            _UpdateReinforceItem(recivePacket);

            NNUtil.SetActive(exitbtn.gameObject, true);
            // Both items are looked up again for the log after the item update.
            EquipItemDynamicData mainEquip = CRSystem.wpmng.GetItembyIdx(BaseSid);
            EquipItemDynamicData subEquip = CRSystem.wpmng.GetItembyIdx(MaterialSid);
            Generic_HTTP_Log.EquipReinForce(mainEquip.staticData.index, subEquip.staticData.index, recivePacket.result, useGold, recivePacket.zen);
        }
        else
        {
            // On failure the popup closes at once with a Done result.
            OnExit();
        }
    }

    private void _UpdateReinforceItem(NetRecive.EquipReinforce reciveData)
    {
        m_item = CRSystem.wpmng.GetItembyIdx(BaseSid);
        // A failed reinforce shows only the fail group and effect; the item view is not updated.
        if (reciveData.result == false)
        {
            NNUtil.SetActive(failgroupObj, true);
            PlayFailEffect();
        }
        else
        {
            NNUtil.SetActive(failgroupObj, false);
            // A subOptionIndex of 0 is a plain success; any other value adds that sub option to
            // the item and plays the great success effect.
            if (reciveData.subOptionIndex == 0)
            {
                PlaySuccessEffect();
            }
            else
            {
                m_item.subOptionData.AddSubOption(reciveData.subOptionIndex);
                PlaygreatSuccessEffect();
            }

            m_item.reinforceLV = reciveData.reinLv;

            // Writes the new level and sub options back to the item manager.
            CRSystem.wpmng.UpdataItem(m_item);

            itemsprites[(int)eItemsprite.eItemIcon].spriteName = m_item.staticData.iconFileName;
            // Sprite names are built from the grade, e.g. grade 3 gives img_grade_3 and
            // img_grade_3_bg.
            itemsprites[(int)eItemsprite.eItemGrade].spriteName = string.Format("img_grade_{0}", m_item.itemGrade.ToString());
            itemsprites[(int)eItemsprite.eItemGradeBG].spriteName = string.Format("img_grade_{0}_bg", m_item.itemGrade.ToString());

            System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
            tempStr.Append(Localization.instance.Get(m_item.staticData.itemName));
            // The +{0} placeholder is added only for a level above 0, so level 3 shows as name +3
            // and level 0 as the bare name.
            if (m_item.reinforceLV > 0)
            {
                tempStr.Append(" +{0}");                
            }
            itemlabes[(int)eItemlabel.eItemName].text = string.Format(tempStr.ToString(), m_item.reinforceLV);

            string temptext = string.Format(Localization.instance.Get(m_item.staticData.mainOption.Description), m_item.GetMainOptionValueDesc());
            itemlabes[(int)eItemlabel.eItemMainOptionDesc].text = temptext;

            temptext = string.Format(Localization.instance.Get(m_item.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_1)), m_item.GetOptionVal_Desc_1());
            // A sub option whose formatted text equals SubOptionDesc_0 is shown as empty.
            itemlabes[(int)eItemlabel.eItemSubOptionDesc1].text = (temptext == "SubOptionDesc_0" ? string.Empty : temptext);

            temptext = string.Format(Localization.instance.Get(m_item.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_2)), m_item.GetOptionVal_Desc_2());
            itemlabes[(int)eItemlabel.eItemSubOptionDesc2].text = (temptext == "SubOptionDesc_0" ? string.Empty : temptext);


            NNUtil.SetActive(itemgroupObj, true);
        }
    }



    /// <summary>
    /// Each effect is loaded from Resources, placed at z -5 in front of the popup, parented to it
    /// and hidden until its Play method runs.
    /// </summary>
    void CreateEffect()
    {

        greatSuccessEffect = Instantiate(Resources.Load("_Arts/effect_FX/UI_GearUpgradeGreatSuccess")) as GameObject;
        greatSuccessEffect.transform.localPosition = new Vector3(0f, 0f, -5f);
        GOStatic.SetParent(greatSuccessEffect, gameObject); //팝업사이즈에 따른 뎁스 결정을 위해(팝업은 타임라인매니저의 레이어를 따라감)
        NGUITools.SetActive(greatSuccessEffect, false);

        SuccessEffect = Instantiate(Resources.Load("_Arts/effect_FX/UI_GearUpgradeSuccess")) as GameObject;
        SuccessEffect.transform.localPosition = new Vector3(0f, 0f, -5f); ;
        GOStatic.SetParent(SuccessEffect, gameObject);
        NGUITools.SetActive(SuccessEffect, false);

        FailEffect = Instantiate(Resources.Load("_Arts/effect_FX/UI_GearUpgradeFail")) as GameObject;
        FailEffect.transform.localPosition = new Vector3(0f,0f,-5f); ;
        GOStatic.SetParent(FailEffect, gameObject);
        NGUITools.SetActive(FailEffect, false);

        reinforceEffect = Instantiate(Resources.Load("_Arts/effect_FX/UI_GearUpgrade")) as GameObject;
        reinforceEffect.transform.localPosition = new Vector3(0f, 0f, -5f);
        GOStatic.SetParent(reinforceEffect, gameObject);
        NGUITools.SetActive(reinforceEffect, false);

    }

    /// <summary>
    /// Each Play method returns if its effect was not created; otherwise it shows the effect, plays
    /// the first ParticleSystem found in it and plays the matching sound.
    /// </summary>
    private void PlaygreatSuccessEffect()
    {
        if(greatSuccessEffect == null )
        {
            return;
        }

        NGUITools.SetActive(greatSuccessEffect, true);
        greatSuccessEffect.GetComponentInChildren<ParticleSystem>().Play();

        resultGreatSnd.Play();
    }

    private void PlaySuccessEffect()
    {
        if (SuccessEffect == null)
        {
            return;
        }

        NGUITools.SetActive(SuccessEffect, true);
        SuccessEffect.GetComponentInChildren<ParticleSystem>().Play();

        resultSuccessSnd.Play();
    }

    private void PlayFailEffect()
    {
        if (FailEffect == null)
        {
            return;
        }

        NGUITools.SetActive(FailEffect, true);
        FailEffect.GetComponentInChildren<ParticleSystem>().Play();

        resultFailSnd.Play();
    }

    private void PlayReinforceEffect()
    {
        if (reinforceEffect == null)
        {
            return;
        }

        NGUITools.SetActive(reinforceEffect, true);
        reinforceEffect.GetComponentInChildren<ParticleSystem>().Play();

        reinforceworkingSnd.Play();
    }

    /// <summary>
    /// Does nothing when no popup is open.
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

    public void OnExit()
    {
        // The result is sent before the object is destroyed.
        SendResult(PopupResult.eResultType.Done, null);

        ReleaseObject();
    }

}
