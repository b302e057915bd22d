/*
 * Runtime debug panel for Time Attack that lets the player's oil value and maximum speed be typed
 * in. Opening the popup pauses the game by setting Time.timeScale to 0, and closing it sets the
 * scale back to 1.
 */
using UnityEngine;

public class InGameEditor : MonoBehaviour {
	enum eInputs
	{
		oilMileageInput = 0,
		maxSpeedInput,
		
		MAXCOUNT
	}

	enum eLabels
	{
		resultLabel = 0,
		maxSpeedLabel,
		OilMileageLabel,
		MAXCOUNT
	}

	public UILabel[] labels;
	public UIInput[] Inputs;

	public GameObject inGameEditorObj;
	public GameObject editorPopupObj;

	private bool m_bEditorOpen = false;
	
	// Use this for initialization
	void Awake () {
		// Outside Time Attack, or when the localization system flag is off, both the editor object
		// and its popup are hidden.
		if(CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack || !Glocalization.instance.system.usingInGameCarEditorControl){
			
			NGUITools.SetActive(inGameEditorObj, false);
			VisibleEditorPopup(false);
			return;
		}
	}

	void Start()
	{
		labels[ (int)eLabels.maxSpeedLabel ].text = Player.instance.baseData.maxSpeed.ToString();
		labels[ (int)eLabels.OilMileageLabel ].text = Player.instance.oil.ToString();
		VisibleEditorPopup( false );
	}

	void OnEditorBtn()
	{
		int speed = 1;
		// The state is read before it is toggled: a closed editor sets timeScale to 0 and opens
		// the popup, and an open editor sets it to 1 and closes the popup.
		if( m_bEditorOpen ) speed = 1;
		else speed = 0;

		Time.timeScale = speed;
		m_bEditorOpen = m_bEditorOpen == true ? false : true;
		VisibleEditorPopup( m_bEditorOpen );
	}

	// 에디터 팝업 키기 or 끄기
	void VisibleEditorPopup( bool bVisible )
	{
		if( bVisible ){
			NGUITools.SetActive(editorPopupObj, true);
		}
		else {
			NGUITools.SetActive(editorPopupObj, false);
		}
	}

	//연비 선택
	void OnOilSelectedNum()
	{
		// Convert.ToInt32 throws FormatException on empty or non-numeric text, so
		// Player.instance.oil stays unchanged.
		int currentNum = System.Convert.ToInt32( Inputs[ (int)eInputs.oilMileageInput ].text );
		Player.instance.oil = currentNum;

		//옵션 적용
		labels[ (int)eLabels.resultLabel ].text = "현재 연비 : " + Player.instance.oil.ToString();
		labels[ (int)eLabels.OilMileageLabel ].text = Player.instance.oil.ToString();
	}

	//최대속도 선택
	void OnSpeedSelectedNum()
	{
		// As with oil, text that cannot be parsed throws before maxSpeed is changed.
		int currentNum = System.Convert.ToInt32( Inputs[ (int)eInputs.maxSpeedInput ].text );
		Player.instance.baseData.maxSpeed = currentNum;
		
		//옵션 적용
		labels[ (int)eLabels.resultLabel ].text = "현재 최고속도 : " + Player.instance.baseData.maxSpeed.ToString();
		labels[ (int)eLabels.maxSpeedLabel ].text = Player.instance.baseData.maxSpeed.ToString();
	}
}
