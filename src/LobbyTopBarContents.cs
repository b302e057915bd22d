using UnityEngine;

/// <summary>
/// LobbyTopBarContents.cs
/// 로비 화면 최 상단 영역에 표시되는 모든 정보를 관리.
/// 타이어 수, 게임 화폐 정보표시, 현재 페이지에 대한 이름을 전달해주는 역할을 한다. 
/// </summary>
public class LobbyTopBarContents : MonoBehaviour
{
	protected static LobbyTopBarContents ms_Instance;
	public static LobbyTopBarContents instance { get { return ms_Instance; } }

	public TireBoard m_TireBoard;
	public MoneyInfo m_MoneyInfo;
	public UILabel m_PageLabel;

	public GameObject m_MailNewMark;

	public TireBoard tireBoard { get { return m_TireBoard; } }
	public MoneyInfo moneyInfo { get { return m_MoneyInfo; } }

	public string pageName
	{
		get { return m_PageLabel.text; }
		set { m_PageLabel.text = value; }
	}

	private void Awake ()
	{ 
		ms_Instance = this;

		// Sets the mail mark from current state right away; the event only arrives after Start
		// subscribes.
		OnEventMailBoxNewItem(true);
	}

	private void Start ()
	{ 
		GameEventSystem.instance.EventHandle_MailBoxNewItem += OnEventMailBoxNewItem;
	}
	
	private void OnDestroy ()
	{
		GameEventSystem.instance.EventHandle_MailBoxNewItem -= OnEventMailBoxNewItem;
	}

	private void OnEventMailBoxNewItem(bool isNewItem)
	{
		bool isNew = GameEventSystem.instance.isMailBoxNewItem;
		NGUITools.SetActive(m_MailNewMark, isNew);
	}

	public void SetGoToRankBtn() {
	}
}
