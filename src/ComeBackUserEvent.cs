/*
 * Gift picker for returning users: the player chooses one of three cars or gold, the choice is
 * highlighted through focusArray, and OK sends a dormancy-reward request to the server. Start
 * fixes the three car indices and icons and finds the lobby car room. That room is told to refresh
 * when the server returns car data. OnOK maps the selection in giftState to a reward type and car
 * index, which the coroutine then sends. Whatever the server answers, the popup reports Done and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ComeBackUserEvent : PopupBase
{
	public LobbyMyCarHouseMainPage m_MyCarRoom;
	public UISprite[]	focusArray;
	public UISprite[]	spriteImg;
	public UICheckbox[] giftButton;
	public UIButton		okButton;
	public enum eGift
	{
		GTR = 0,
		hummer = 1,
		choper = 2,
		gold = 3,
		
		MaxCount,
	}
	/// <summary>
	/// Starts at GTR, the enum default, which matches the highlight Start turns on for index 0.
	/// </summary>
	private eGift giftState;

	private int m_CarIndex;

	/// <summary>
	/// Car indices offered for the three car gifts, in eGift order; filled in Start.
	/// </summary>
	protected int[] m_CarIndexArray = new int[3];


	/// <summary>
	/// Stays MaxCount until OK sets it to Car or Gold.
	/// </summary>
	private CRSystem.eDormancyRewardType	m_eRewardType = CRSystem.eDormancyRewardType.MaxCount;

	
	#region PopupStd
	static private ComeBackUserEvent ms_Instance = null;
	static public ComeBackUserEvent Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		GameObject popupObject = Instantiate(Resources.Load("UI/Prefabs/ComeBackUserEventPop")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		
		if ( popupRoot != null )
		{
			popupObject.transform.parent = popupRoot.transform;
			popupObject.transform.localPosition = new Vector3( 0, 0, -5.0f );
			popupObject.transform.localRotation = Quaternion.identity;
			popupObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		
		ms_Instance = popupObject.GetComponent<ComeBackUserEvent>() as ComeBackUserEvent;
		ms_Instance.m_ResultHandle	= resultHandle;
		
		return ms_Instance;
	}
	static public void ReleaseObject()
	{
		if ( ms_Instance == null )
			return;
		
		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	#endregion
	
	void Start()
	{
		// The lobby car page must already be in the scene under this exact name. Its car room is
		// needed after a successful reward.
		GameObject lobbyPage = GameObject.Find ("LobbyMyCarHousePage(Clone)");
		
		m_MyCarRoom = lobbyPage.GetComponentInChildren<LobbyMyCarHouseMainPage>();

		m_CarIndexArray[0] = 6;
		m_CarIndexArray[1] = 12;
		m_CarIndexArray[2] = 15;
		
		focusArray[0].alpha = 1.0f;
		
		UIAtlas atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_CarIcon", "Atlas_CarIcon");


		for(int i=0; i<3; i++)
		{
			spriteImg[i].atlas = atlas;			
			// Sprite names come from the enum names, so index 1 gives "hummer_A". Gold gets no
			// icon here.
			spriteImg[i].spriteName = string.Format("{0}_A", (eGift)i);
		}

		bool	containtNeedCar = true;
		
		for(int i=0; i < m_CarIndexArray.Length;i++)
		{
			int carIndex = m_CarIndexArray[i];
			
			CarDynamicData data = CarInfoManager.instance.GetCarDataByIndex(carIndex);
			if(data.isHaveCar == false){

				if( containtNeedCar == true ){					
					containtNeedCar = false;					
				}
			}
		}
	}
	
	
	private void OnGTR()
	{
		_UIUpdate();
		focusArray[0].alpha = 1.0f;
		giftState = eGift.GTR;
	}
	private void OnHummer()
	{
		_UIUpdate();
		focusArray[1].alpha = 1.0f;
		giftState = eGift.hummer;
	}
	private void OnChoper()
	{
		_UIUpdate();
		focusArray[2].alpha = 1.0f;
		giftState = eGift.choper;
	}
	
	private void OnGold()
	{
		_UIUpdate();
		focusArray[3].alpha = 1.0f;
		giftState = eGift.gold;
	}
	
	
	/// <summary>
	/// Clears all four highlights, so focusArray needs at least eGift.MaxCount (4) entries.
	/// </summary>
	private void _UIUpdate()
	{
		for(int i = 0; i<(int)eGift.MaxCount; i++)
		{
			focusArray[i].alpha = 0.0f;
		}
	}
	
	private void OnOK()
	{
		switch(giftState)
		{
			case eGift.GTR :
			case eGift.hummer :
			case eGift.choper :
				m_eRewardType = CRSystem.eDormancyRewardType.Car;
				// The gift's enum value indexes the car table; for example, choper (2) selects car
				// index 15.
				m_CarIndex = m_CarIndexArray[(int)giftState];
				

				break;
			case eGift.gold:
				// Gold shows the prize popup right away, before the request is sent. m_CarIndex
				// keeps whatever value it already had.
				m_eRewardType = CRSystem.eDormancyRewardType.Gold;
				PopUp.Create(PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, "GetEventPrize");
				break;
			default:
				break;
		}

		StartCoroutine(WaitForDormancyReward());
	}

    IEnumerator WaitForDormancyReward()
    {
        Loading.Create("WaitForDormancyReward");

        NetQuery.DormancyReward query = new NetQuery.DormancyReward();

        query.SetDormancyReward(m_eRewardType, m_CarIndex);

        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

        if (netResult.isSuccess)
        {
            NetRecive.DormancyReward packet = netResult.GetReciveData<NetRecive.DormancyReward>();

            // Car data is written back only when the response reports gold above zero. In that
            // case the car at m_CarIndex is updated and the car room list is refreshed with it.
            if (packet.res_gold > 0)
            {
                CarDynamicData carInfoData = CarInfoManager.instance.GetCarDataByIndex(m_CarIndex);

                CarInfoManager.UpdateServerData(packet, carInfoData);
                m_MyCarRoom.OnUpdateCarDataList(carInfoData);
            }
        }

        // Reached whether or not the request succeeded.
        Loading.ReleaseObject();

        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
}
