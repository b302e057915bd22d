/*
 * Shows the player's gold and trophy totals with their shop buttons and event-bonus markers, and
 * refreshes the labels whenever PlayerDataBase raises a gold or trophy change. Awake subscribes
 * and draws once, and OnDestroy unsubscribes. Init or VisibleMoney and VisibleTrophy fade each
 * half in or out. The gold and trophy buttons open their shops unless offline mode is on.
 */
using UnityEngine;

/// <summary>
/// MoneyInfo.cs
/// 타이어, 트로피, 골드등의 화폐덩어리 정보를 보여주는 스크립트. 
/// 정보변경시 , 필요한 처리를 담당.
/// </summary>
public class MoneyInfo : MonoBehaviour
{
	/// <summary>
	/// Indexes both label and sprite, so those arrays must share this order.
	/// </summary>
	public enum eLabel
	{
		MyMoney = 0, MyTrophy = 1
	}

	public UILabel[] label;
	public UISprite[] sprite;
	public UIButton btnTrophy;
	public UIButton btnGold;
	public GameObject[] eventGO;

	private PopupStd.ResultHandle m_GoldPopResultHandle;

	public long myMoney	{
		get { return PlayerDataBase.edj.ࡩ;	}
		set {						}
	}

	public long myTrophy {
		get { return PlayerDataBase.edj.edm; }
		set {	}
	}

	/// <summary>
	/// The changed value is ignored; _UpdateUI rereads both totals from PlayerDataBase.
	/// </summary>
	protected void OnChagedMoney(long value){ _UpdateUI(); }
	protected void OnChagedTrophy(long value){ _UpdateUI(); }

	private void Awake()
	{
		PlayerDataBase.edj.Event_ChangedGold += OnChagedMoney;
		PlayerDataBase.edj.Event_ChangedTrophy += OnChagedTrophy;

		m_GoldPopResultHandle = GoldPopResult;

		_UpdateUI();
	}

	private void OnDestroy()
	{
		PlayerDataBase.edj.Event_ChangedGold -= OnChagedMoney;
		PlayerDataBase.edj.Event_ChangedTrophy -= OnChagedTrophy;
	}

	public void GoldPopResult(PopupResult Result)
	{
	}

	public void VisibleTrophy (float alpha) {
		label[(int)eLabel.MyTrophy].alpha = alpha;
		sprite[(int)eLabel.MyTrophy].alpha = alpha;

		// The button is active only at full opacity; any partial alpha, such as 0.5, hides it.
		bool bEnableComponent = (alpha == 1.0f) && true;
		NGUITools.SetActive(btnTrophy.gameObject, bEnableComponent);
	}

	public void VisibleMoney (float alpha) {
		label[(int)eLabel.MyMoney].alpha = alpha;
		sprite[(int)eLabel.MyMoney].alpha = alpha;

		bool bEnableComponent = (alpha == 1.0f) && true;
		NGUITools.SetActive(btnGold.gameObject, bEnableComponent);
	}

	/// <summary>
	/// Goldshop 이벤트.
	/// </summary>
	private void OnBuyGold()
	{
		if (OfflineManager.instance.isOfflineMode)
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}
		
		GoldMain.Create(m_GoldPopResultHandle);
	}
	
	/// <summary>
	/// TrophyShop 이벤트.
	/// </summary>
	private void OnBuyTrophy()
	{
		if (OfflineManager.instance.isOfflineMode)
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}
		
		// The trophy shop opens only when CRSystem.eej.ࢭ is set; otherwise a billing error popup
		// is shown.
		if(CRSystem.eej.ࢭ)
			ShopTrophy.Create(HTTP.instance.accountSeq);
		else
			PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "BilingPlatform_ER_1001");
	}

	public void Init( bool flag) {
		if(flag) {
			VisibleMoney(1.0f);
			VisibleTrophy(1.0f);

			// Labels are refreshed only when showing; hiding leaves the old text in place.
			_UpdateUI();
		} else {
			VisibleMoney(0.0f);
			VisibleTrophy(0.0f);
		}
	}
	public void _UpdateUI()
	{
		label[(int)MoneyInfo.eLabel.MyMoney].text = PlayerDataBase.edj.ࡩ.ToString();
		label[(int)eLabel.MyTrophy].text = PlayerDataBase.edj.edm.ToString();
		// eventGO[1] follows the trophy bonus event and eventGO[0] the gold bonus event.
		NGUITools.SetActive(eventGO[1], EventDataBase.instance.eventTrophyBonusDataBase.isEventActive);
		NGUITools.SetActive(eventGO[0], EventDataBase.instance.eventGoldBonusDataBase.isEventActive);
	}
}
