/*
 * Drives the point roulette screen: Awake fills the info label, InitResource looks up the normal
 * roulette product group and passes it to the wheel, and InitResult hands the server's result
 * packet to the wheel and shows the new point total. InitResource must run before InitResult,
 * because the wheel resolves the result product from the group it was given.
 */
using UnityEngine;
using System.Text;
using PopupParam;

public class GlobalRankingGotyaMain : MonoBehaviour
{
    /// <summary>
    /// Indices into labelObj; MaxCount is the number of labels expected.
    /// </summary>
    public enum eLabel
    {
        currentPoint = 0,
        wastePoint = 1,
        gotyaInfo = 2,

        MaxCount = 3,
    };

    public GlobalRankingGotyaRullet m_GotyaRullet;

    //UI
    public UILabel[] labelObj;

    protected PopupStd.ResultHandle m_GetProductHandle;


    void Awake()
    {
        m_GetProductHandle = new PopupStd.ResultHandle(_OnGetProductResult);

        StringBuilder tempStr = new StringBuilder();
        tempStr.Append(Localization.instance.Get("GlobalRankGotyaInfo"));
        // On iOS the slot machine warning is added on a new line below the info text.
        if (OSPlatform.instance is OSPlatform_IOS)
        {
            tempStr.Append("\n");
            tempStr.Append(Localization.instance.Get("SlotMachineWarning"));
        }

        labelObj[(int)eLabel.gotyaInfo].text = tempStr.ToString();
    }

    void _OnGetProductResult(PopupResult Result)
    {

    }

    void SettingLabel(int wastePoint)
    {
        GlobalRankingDataBase Instance = GlobalRankingDataBase.instance;
        GlobalRankingCommonData commonData = Instance.GetCommonData();

        labelObj[(int)eLabel.currentPoint].text = commonData.m_MyCurrentPoint.ToString();
        labelObj[(int)eLabel.wastePoint].text = wastePoint.ToString();

    }

    public void InitResource()
    {
        GlobalRankingGotyaData.ProductGroup productGroupData = GlobalRankingDataBase.instance.GetGotyaData().GetGroupData(GlobalRankingDefine.eRouletteType.NormalGotya);		
		
        // Without a group the wheel stays uninitialised and the labels keep their previous text.
        if (productGroupData == null)
        {
            return;
        }

        m_GotyaRullet.Init(productGroupData);
        SettingLabel(productGroupData.m_deductPoint);
    }

    public void InitResult(NetRecive.GlobalRankingRouletteResult packet)
    {
        m_GotyaRullet.OnStartRullet(packet);
        labelObj[(int)eLabel.currentPoint].text = packet.point.ToString();
    }

    void _OnGetProductBtn()
    {
        UIGlobalRankingProDuctListPopup.Create(m_GetProductHandle);
    }

};
