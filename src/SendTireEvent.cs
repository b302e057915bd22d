/*
 * Popup showing how many days the player has sent tires, ticking one checkbox per gift tier
 * reached and showing the event car icon taken from localized names.
 */
using UnityEngine;


public class SendTireEvent : Generic_SendTireEvent 
{
	public enum eGiftLevel
	{
		giftLv_One,
        giftLv_Two,
        giftLv_Three,
        giftLv_Four,
        giftLv_Five,
    }

	public UICheckbox[] sendTireCheckBox;
	public UILabel scoreLabel;
	public UISprite carIcon;

	private static  SendTireEvent ms_Instance = null;

	/// <summary>
	/// Any open instance is destroyed first, so only one popup exists; the temporary object is used
	/// only to load the prefab and is then replaced by the component on that prefab.
	/// </summary>
	public static SendTireEvent Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		ms_Instance = new SendTireEvent();
		GameObject BaseObj = ms_Instance.SetPopup("UI/Prefabs/SendTireEventPop");
		ms_Instance = BaseObj.GetComponent<SendTireEvent>();
		ms_Instance.m_ResultHandle = resultHandle;
		return ms_Instance;
	}

    void Awake()
    {
        BuildData();
    }

	/// <summary>
	/// Tiers use strict thresholds: for example 45 days is over 40 but not over 60, so iGift is 3
	/// and checkboxes 0 to 2 are ticked. Ten days or fewer ticks none, and over 100 days needs five
	/// checkboxes.
	/// </summary>
	public void BuildData()
	{
        int iDays = PlayerDataBase.instance.sendTireDay;

        scoreLabel.text = iDays.ToString();	
        int iGift = 0;

        if(iDays > 100)
        {
            iGift = 5;
        }
        else if(iDays > 60)
        {
            iGift = 4;
        }
        else if(iDays > 40)
        {
            iGift = 3;
        }
        else if(iDays > 30)
        {
            iGift = 2;
        }
        else if(iDays > 10)
        {
            iGift = 1;
        }

        for(int i = 0; i < iGift; i++)
        {
            sendTireCheckBox[i].isChecked = true;
        }

        string carname = Localization.instance.Get("SendTireEvent_CarName");

        CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(carname);
        
        carIcon.atlas = AssetBundleManager.instance.GetResourceUIAtlas(carData.carIconAtlasName, carData.carIconAtlasName);
        carIcon.spriteName = Localization.instance.Get("SendTireEvent_SpriteName");
	}

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
			return;
        
        ms_Instance.DestroyObj(ms_Instance.gameObject);

		ms_Instance = null;
	}

	void OnExit()
	{
		SendResult(PopupResult.eResultType.Done, null);
		ReleaseObject();
	}

}
