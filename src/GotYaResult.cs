/*
 * Shows the car won from a GotYa draw and forwards close, retry and server-complete events to the
 * car house page set through myCarHouseMain. Awake registers the object as the static instance,
 * and Release clears it after destroying the object. UpdateCarInfoUI fills the labels and car
 * sprite and may open an extra popup for bonus rewards.
 */
using UnityEngine;
using System.Text;

public class GotYaResult : MonoBehaviour 
{
    private LobbyMyCarHouseMainPage m_MyCarHouseMain = null;
    private static GotYaResult ms_Instance = null;

    public UILabel m_lbCarName      ;
    public UILabel m_lbCarClass     ;
    public UISprite m_CarImage       ;
    public UILabel m_lbRetryButtonCost;

	public static GotYaResult instance { get { return ms_Instance; } }

    /// <summary>
    /// Must be set before OnClose, OnRetry or GotYa_EventCarCompleteServer, since all of them call
    /// into it.
    /// </summary>
    public LobbyMyCarHouseMainPage myCarHouseMain
    {
        set{m_MyCarHouseMain = value;}
    }

    void Awake()
    {
        ms_Instance = this;
    }
    void OnClose()
    {
		// Asks for confirmation first, passing this object and the method name Release to the
		// popup.
		PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "Release", string.Empty, "GotYaClose");
    }
    void Release()
    {
        // Notifies the page, destroys the object immediately, then clears the static instance.
        m_MyCarHouseMain.OnCloseGotYaResult();
        GameObject.DestroyImmediate(this.gameObject);
        ms_Instance = null;
    }

    void OnRetry()
    {
        m_MyCarHouseMain.OnRetryGotYaResult();
    }

	void GotYa_EventCarCompleteServer(NetRecive.BuyCarGotya packet)
	{
		m_MyCarHouseMain.GotYa_EventCarCompleteServer(packet);
	}

    public void UpdateCarInfoUI(NetRecive.BuyCarGotya serverData ,CarDynamicData carData )
    {
        StringBuilder tempsb = new StringBuilder();
        string temp;

//레이블
//CarName class
        temp = string.Format("{0} class" , carData.userCarClassType.ToString() );
        m_lbCarClass.text = temp;

//CarImage
//carname_class
        tempsb.Append( carData.carName.ToString() );
        tempsb.Append( "_" );
        tempsb.Append( carData.userCarClassType.ToString() );
        m_CarImage.atlas = AssetBundleManager.instance.GetResourceUIAtlas(carData.carIconAtlasName, carData.carIconAtlasName);
        // The sprite name joins the car name and class with an underscore, so "A" and "S" give
        // "A_S". It is looked up in the atlas named by carIconAtlasName.
        m_CarImage.spriteName = tempsb.ToString();
        
//축하합니다. {0}class {1}을(를) 획득하였습니다.
        temp = Localization.instance.Get("GotYaGetCarMessage");

        string carName = "CarName_" + carData.carName.ToString();
        carName = Localization.instance.Get(carName);

        // The format gets the class first and the localized car name second.
        temp = string.Format(temp, carData.userCarClassType.ToString() , carName );
        m_lbCarName.text = temp;

        //재도전 코스트
        int retryCost = carData.gotyaRetryCost;
        m_lbRetryButtonCost.text = retryCost.ToString();

        // nextPresent is cast to an item code, and its enum name is the localization key for the
        // item name.
        CRSystem.eItemCode ItemCode = (CRSystem.eItemCode)serverData.nextPresent ;

        string str = string.Empty ;
        string nameitem = Localization.instance.Get(ItemCode.ToString());

        // 차량이 당첨 차량외에 아이템과 골드를 가지고 있다면
        if (serverData.nextPresentGold != 0)
        {
			// A gold bonus takes priority: its popup names both the item and the gold amount. The
			// item-only popup appears only when there is no gold.
			string goldValue = serverData.nextPresentGold.ToString();
			str = string.Format( Localization.instance.Get("GotYaGetItemAndGold") , carData.userCarClassType.ToString(), nameitem, goldValue );
			
			PopUp.Create(PopUp.eStyle.Ok, this.gameObject, string.Empty, string.Empty, str.ToString());
        }
        else if(serverData.nextPresent != 0) // 차량외에 부품만 연결되 있다면
        {
            str = string.Format( Localization.instance.Get("GotYaGetItem") , carData.userCarClassType.ToString(), nameitem );

			PopUp.Create(PopUp.eStyle.Ok, this.gameObject, string.Empty, string.Empty, str.ToString());
        }
    }

	
}
