/*
 * Shows the outcome of a random driver purchase. Init turns the server reply into the drawn
 * driver's portrait, name and description, the price of another draw, and a success banner. The
 * player can keep the driver, which sets the player's driver type and closes the popup, or draw
 * again. If they cannot afford the redraw, they get a gold-shortage prompt that names OnBuyGold,
 * which opens the gold shop.
 */
using UnityEngine;

public class UIRandomDriver : MonoBehaviour
{
    public enum eLabel : int
    {
        price = 0,

        driverDesc,

        popupDesc,

        MaxCount,
    }

    public enum eSprite : int
    {
        driver = 0,

        MaxCount,
    }

    public UILabel[] m_label;      //여기 들어가는 변수 파일은 열거형으로 넣어주세요.

    public UISprite[] m_sprite;   //여기 들어가는 변수 파일은 열거형으로 넣어주세요.

    public RandomDriverPopup m_driverPop;

    /// <summary>
    /// Static, so the last drawn driver is shared by all instances; it holds the client index, not
    /// the server index.
    /// </summary>
    public static int m_selectDriver;   //운전수

    protected long m_RebuyGold;     //다시 뽑기  

    protected long m_RemainGold; //보유골드

    public DriverUnit m_driverUnit; // 운전수의 유닛

    protected PopupStd.ResultHandle m_PoupResult;

    /// <summary>
    /// 초기화 
    /// </summary>
    /// <param name="packet"></param>
    public void Init( DriverUnit driverUnit,NetRecive.BuyRandomDriver packet )
    {

        m_PoupResult = OnPopupResult;

        // Maps the server index to the client index, which every localization key and sprite name
        // below is built from.
        DriverData driverTable = DriverDataBase.inst.GetDriverDataFromServerIndex(packet.driverServerIndex);
        m_selectDriver = (int)driverTable.clientIndex;
        m_RebuyGold    = (long)packet.nextBuyGold; //다음 운전수뽑기 가격
        m_RemainGold   = packet.remainGold; //구매 후 보유골드

        m_label[(int)eLabel.price].text = m_RebuyGold.ToString();
        SetDriverUI(m_selectDriver);
        SetShowSuccessMent(m_selectDriver);
        m_driverUnit = driverUnit;
    }

    void OnPopupResult( PopupResult Result )
    {
    }

    void OnDecisionCharacter()
    {
        Player.instance.driverType = m_selectDriver;
        m_driverPop.OnExit();

    }

    /// <summary>
    /// 다시 뽑기
    /// </summary>
    void OnRebuyCharacter()
    {
        // Gold is compared against the price of the next draw, not the one just paid.
        if(PlayerDataBase.inst.gold < m_RebuyGold)
        {
            PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyGold", string.Empty, "GoldEmpty");
        }
        else
        {
            // The redraw runs as a coroutine on this component but goes through the popup's static
            // instance.
            StartCoroutine( RandomDriverPopup.ms_Instance.InitCoroutine(true) );
        }
    }

    /// <summary>
    /// 골드 구매
    /// </summary>
    void OnBuyGold()
    {  
        if ( OfflineManager.instance.isOfflineMode )
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }

        Vector3 poppos = new Vector3(0f, 0f, -400f);
        GoldMain.Create(m_PoupResult, poppos);

        // Records the gold total at the moment the shop is opened.
        m_RemainGold = PlayerDataBase.inst.gold;
    }


    /// <summary>
    /// 운전수 UI설정
    /// </summary>
    /// <param name="driverType"></param>
    void SetDriverUI( int driverType )
    {
        // Localization keys are one-based while the client index is zero-based: driver 0 uses
        // Char1 and Char1Exp but sprite PTDriverPc0.
        string driverName = Localization.instance.Get("Char" + (driverType+1));

        m_sprite[(int)eSprite.driver].atlas      = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic", "Atlas_DriverPic");
        m_sprite[(int)eSprite.driver].spriteName = "PTDriverPc" + driverType.ToString();

        m_label[(int)eLabel.driverDesc].text = Localization.instance.Get("Char" + (driverType+1) + "Exp");
        m_label[(int)eLabel.popupDesc].text = string.Format(Localization.instance.Get("RandomCharacterPick"), driverName );
    }

    void SetShowSuccessMent(int driverType)
    {
        CompleteBuyMent.Create(new Vector3(0, 50, -450), new Color(0f, 0f, 0f, 0.5f), "RandomCharacterPickComplete");
        m_selectDriver = driverType;
    }
}
