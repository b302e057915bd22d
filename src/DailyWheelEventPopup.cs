/*
 * Runs a daily prize wheel popup. Create loads the prefab and asks the server for the wheel
 * contents, SetWheelItems fills the eight slots and calls Init, and Update then turns the wheel
 * one 45° slot at a time. The Stop button sends a select request, and SetSelectWheel adds just
 * enough extra slot steps that the wheel comes to rest at a position computed from the reply.
 * Update is driven by m_TargetRotateAmount, m_TargetRotateDuraton and m_IsStop; when the steps run
 * out after a stop, CheckEndKeyFrame shows the prize and re-enables the buttons. The shared flag
 * CRSystem.eej.dni is set while a select request is pending and is cleared on failure or when the
 * spin ends.
 */
using UnityEngine;
using System.Collections;

public class DailyWheelEventPopup : PopupBase
{
	/// <summary>
	/// Eight wheel slots; MAXCOUNT (8) is both the wrap point in MoveNextUnit and the entry count
	/// the info reply must match.
	/// </summary>
	private enum eUnit
	{
		Unit_1 = 0, 
		Unit_2 = 1, 
		Unit_3 = 2, 
		Unit_4 = 3, 
		Unit_5 = 4, 
		Unit_6 = 5, 
		Unit_7 = 6, 
		Unit_8 = 7, 
		MAXCOUNT
	}

	/// <summary>
	/// Indexes into m_WheelSound, so the AudioSource array must be ordered the same way.
	/// </summary>
	private enum eSound
	{
		ItemGet = 0, 
		ItemSelect = 1, 
		Stop = 2, 
		MAXCOUNT
	}

	/// <summary>
	/// Indexes into m_Buttons; SetButtonActive takes its arguments in Stop, Stop, Exit, Ok order,
	/// not in this index order.
	/// </summary>
	private enum eButtons
	{
		Stop_Active = 0, 
		Stop_Deactive = 1, 
		Ok = 2, 
		Exit = 3, 
		MAXCOUNT
	}

	private enum eWheelResultNotice
	{
		GiftNotice = 0, 
		EventEndNotice = 1, 
		MAXCOUNT
	}

	/// <summary>
	/// The four objects revealed one per call by ResultObjectAni; reaching MAXCOUNT plays the
	/// result particle instead.
	/// </summary>
	private enum eResultObjs
	{
		BackSprite = 0, 
		GiftSprite = 1, 
		Labels_1 = 2, 
		Labels_2 = 3, 
		MAXCOUNT
	}

	private enum eGiftType
	{
		Tire = 1, 
		Trophy = 2, 
		Gold = 3, 
		Item = 4
	}

	/// <summary>
	/// Five end-of-spin curves; InitWheel picks one at random for the final slot step.
	/// </summary>
	private enum eLastAni
	{
		Ani_1 = 0, 
		Ani_2 = 1, 
		Ani_3 = 2, 
		Ani_4 = 3, 
		Ani_5 = 4, 
		MAXCOUNT
	}

	public AnimationCurve		m_Ani;									//	Animation Curve
	public AnimationCurve		m_LastAni_1;								//	Last Ani 1
	public AnimationCurve		m_LastAni_2;								//	Last Ani 2
	public AnimationCurve		m_LastAni_3;								//	Last Ani 3
	public AnimationCurve		m_LastAni_4;								//	Last Ani 4
	public AnimationCurve		m_LastAni_5;								//	Last Ani 5
	/// <summary>
	/// Rebuilt from the five fields above by SetLastAniArray, so any value assigned in the
	/// inspector is replaced.
	/// </summary>
	public AnimationCurve[]		m_LastAni;								//	Last Ani Array

	public GameObject			m_WheelPanel;							//	Rotate Behavior

	private Quaternion			m_PrevRotateValue;						//	Prev Angle
	private eUnit				m_CurUnit;								//	Unit Idnex

	private int					m_UnitCount;							//	Unit Count
	/// <summary>
	/// Progress of the current slot step, counting down from 1 to 0; at 0 Update moves on to the
	/// next slot.
	/// </summary>
	private float				m_TargetRotateDuraton;					//	Target Rotate Duration
	/// <summary>
	/// Slot steps left to turn. It stays at 8 while spinning freely, since it only decreases after
	/// Stop, and any value above zero keeps Update turning the wheel.
	/// </summary>
	private float				m_TargetRotateAmount;					//	Target Rotate Amount
	private float				m_TargetRotateCount;					//	Target Rotate Count
	private float				m_TargetRotateDuration_max;				//	Target Rotate Duration Max
	private float				m_RotateSnap;							//	Roate Snap
	private bool				m_isRotateEnd;
	private bool				m_IsStop;								//	Stop

	//	Last Ani Random Value
	private int					m_RandIndex;							//	Randdom Index

	//	Sounds
	public AudioSource[]			m_WheelSound;							//	Wheel Sound index

	//	Wheel Item Sprites
	public UISprite[]				m_WheelGiftSprite;						//	Wheel Gift UISprite
	public UILabel[]				m_WheelGiftLabel;						//	Wheel Gift Value UILabel
	public UISprite					m_ResultGiftSprite;						//	Result Item Sprite
	public UISprite[]				m_MoneyGiftSprite;						//	Gift Sprite from money
	public UISprite[]				m_ShopItemGiftSprite;					//	Gift Sprite from shop item

	public UISprite					m_SelectGiftSprite;						//	Select Gift Sprite
	public UILabel					m_SelectGiftCountLabel;					//	Select Gift Count Label Value

	public GameObject[]				m_GiftResultObject;						//	Gift Result Objects
	/// <summary>
	/// Next m_GiftResultObject index to reveal; InitGiftResultObject hides the objects but does not
	/// reset this index.
	/// </summary>
	private int						m_ResultAniIndex;						//	Result Animation Index

	public ParticleSystem			m_StopWheelRotateAni;					//	Stop Wheel Rotate Ani
	public ParticleSystem			m_WheelGiftResultAni;					//	wheel gift result ani
	public Animation				m_PointBarAni;							//	point bar ani
	public GameObject[] 			m_WheelResultNoticeObjs;				//	Wheel Gift result Objects Array
	public GameObject[]				m_Buttons;								//	buttons
	/// <summary>
	/// Scales how fast m_TargetRotateDuraton counts down each second.
	/// </summary>
	private readonly float			m_BaseVelocity = 10;					//	Base Velocity
	public bool						m_IsFreeWheel = false;					//	Is free wheel

	//	Dictionary
	private static System.Collections.Generic.Dictionary<string, int> 								m_GiftItemDictionary;					//	Gift Item Dictionary

	/*****************************************************
	 * Popup Init
	 * 
	 * @param Result Handle
	 * @since 2014-06-02
	 *****************************************************/
	public static DailyWheelEventPopup	ms_Instance	= null;
	//	Create Object
	public static DailyWheelEventPopup Create( PopupStd.ResultHandle resultHandle )
	{
		// Any popup already open is destroyed first, so ms_Instance tracks only the newest one.
		ReleaseObject();
		
		ms_Instance = new DailyWheelEventPopup();
		GameObject go = ms_Instance.SetPopupWithPosition("UI/Prefabs/DailyWheelEventPopup", new Vector3(0.0f, 0.0f, -50.0f));
		
		// The object built with new only serves to call SetPopupWithPosition; the component on the
		// loaded prefab replaces it as the tracked instance.
		ms_Instance	= go.GetComponent<DailyWheelEventPopup>();

		ms_Instance.m_ResultHandle = resultHandle;

		// Until the info reply arrives, m_TargetRotateAmount is 0 and m_IsStop is false, so Update
		// does nothing.
		ms_Instance.InitPacket();

		return ms_Instance;
	}

	private void InitPacket ()
	{
		StartCoroutine(RouletteInfoPacket());
	}

	/// <summary>
	/// Init 초기화 함수
	/// </summary>
	private void Init ()
	{
		// Runs only after SetWheelItems has filled the slots and set m_IsFreeWheel, which decides
		// the buttons and notices shown.
		InitWheel();
		InitWheelResultUI();
		InitButtons();

	}

	private void InitWheelResultUI() {
		for(int i=0 ; i<m_WheelResultNoticeObjs.Length ; i++) {
			NGUITools.SetActive(m_WheelResultNoticeObjs[i], false);
		}
		// A wheel that is not free shows the event-end notice; a free wheel keeps both notices
		// hidden.
		if(!m_IsFreeWheel) {
			SetResultNoticeVisible(false);
		}

	}

	private void InitButtons ()
	{
		AllButtonsActivefalse();

		// A free wheel gets the active Stop button; otherwise only the inactive Stop button and
		// Exit are shown.
		if(m_IsFreeWheel) {
			SetButtonActive(true, false, true, false);
		} else {
			SetButtonActive(false, true, true, false);
		}
	}

	private void SetButtonActive (bool _StopActive, bool _StopDeactive, bool _Exit, bool _Ok)
	{
		// Indices follow eButtons: 0 and 1 are the two Stop states, 3 is Exit and 2 is Ok.
		NGUITools.SetActive(m_Buttons[0], _StopActive);
		NGUITools.SetActive(m_Buttons[1], _StopDeactive);
		NGUITools.SetActive(m_Buttons[3], _Exit);
		NGUITools.SetActive(m_Buttons[2], _Ok);
	}

	private void AllButtonsActivefalse ()
	{
		for(int i = 0; i <m_Buttons.Length; i++)
		{
			NGUITools.SetActive(m_Buttons[i], false);
		}
	}

	private void InitWheel(){

		// One turn per cycle: 8 slots × 1 gives 8 steps in m_TargetRotateAmount.
		m_TargetRotateCount = 1;		//	currently random off
		m_TargetRotateDuration_max = 1;

		m_UnitCount = 8;
		m_TargetRotateAmount = m_UnitCount * m_TargetRotateCount;
		// Both operands are integers; 360 / 8 divides evenly to 45 degrees.
		m_RotateSnap = 360 / m_UnitCount;

		m_TargetRotateDuraton = 1;
		// Each slot step rotates relative to this captured pose; MoveNextUnit refreshes it after
		// every step.
		m_PrevRotateValue = m_WheelPanel.transform.localRotation;
		m_RandIndex = CustomRandom.Range(0, 5);			//	Last Ani Random

		// Back to free spinning: without m_IsStop, MoveNextUnit never lowers the step count.
		m_IsStop = false;
		InitGiftResultObject();
		SetLastAniArray();
	}

	private void InitGiftResultObject () {
		for(int i=0 ; i<4 ; i++) {
			NGUITools.SetActive(m_GiftResultObject[i], false);
		}
	}

	/// <summary>
	/// Handles a successful select reply: shows the chosen gift, then lengthens the spin so it
	/// stops on a computed slot.
	/// </summary>
	private void SetSelectWheel (NetRecive.RoulletteSelect _Packet)
	{
		m_WheelSound[(int)eSound.Stop].Play();
			
		UISprite tempSprite = GetItemSprite(_Packet.dxz, _Packet.ࢽ);		//	Get Select Item Sprite

		Vector3 originalScale = tempSprite.transform.localScale;

		m_SelectGiftSprite.spriteName = tempSprite.spriteName;				//	Spot Sprite	
		// The spot sprite is drawn at 1.5 times the scale of the template sprite it copies.
		m_SelectGiftSprite.transform.localScale = new Vector3(originalScale.x * 1.5f, originalScale.y * 1.5f, originalScale.z * 1.5f);

		m_SelectGiftCountLabel.text = _Packet.ࢂ.ToString();				//	Spot Label

		// From here MoveNextUnit lowers m_TargetRotateAmount on each step, so the wheel will come
		// to rest.
		m_IsStop = true;
		m_StopWheelRotateAni.Play(true);

		// Starting from the 8 that InitWheel set, this adds the steps that finish the current turn
		// plus ࡔ - 1, so the final m_CurUnit is (ࡔ - 1) mod 8. Example: m_CurUnit 3 and ࡔ 5 give 8
		// + 5 + 4 = 17 steps, and 3 + 17 = 20 wraps to 4 (Unit_5).
		m_TargetRotateAmount = m_TargetRotateAmount + ((int)m_UnitCount - (int)m_CurUnit) + (_Packet.ࡔ - 1);

		// While the wheel slows down, only the inactive Stop button is visible; Exit is hidden.
		SetButtonActive(false, true, false, false);

		// http log for daily wheel event
		Generic_HTTP_Log.DailyWheel(_Packet.dxy, _Packet.dxz, _Packet.ࢂ, _Packet.ࢽ);
	}

	/// <summary>
	/// Must run before the final step, since GetLastAniRotation reads m_LastAni.
	/// </summary>
	private void SetLastAniArray () {
		m_LastAni = new AnimationCurve[(int)eLastAni.MAXCOUNT];
		m_LastAni[0] = m_LastAni_1;
		m_LastAni[1] = m_LastAni_2;
		m_LastAni[2] = m_LastAni_3;
		m_LastAni[3] = m_LastAni_4;
		m_LastAni[4] = m_LastAni_5;
	}

	/// <summary>
	/// Restart button 
	/// </summary>
	private void OnRestartBtn ()
	{
		// Resets only the rotation state; m_CurUnit, m_isRotateEnd and the notices keep their
		// values.
		InitWheel();
	}

	/// <summary>
	/// Stop button functions
	/// </summary>
	private void OnStopBtn ()
	{
		// When offline, no request is sent and a caution popup is shown instead.
		if (OfflineManager.instance.isOfflineMode)
		{
			PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "OfflineCoutionPopup");

			return;
		}
		// The flag blocks a second request while one is pending; it is cleared when the request
		// fails or the spin ends.
		if (CRSystem.eej.dni) return;
		CRSystem.eej.dni = true;

		StartCoroutine(RouletteSelectPacket());
	}

	/// <summary>
	/// Each frame does one of three things: it advances the current slot step, starts the next step
	/// once the current one is done, or, after a stop has used up all steps, shows the result.
	/// </summary>
	private void Update () {

		if(m_TargetRotateAmount > 0) {
			if(m_TargetRotateDuraton > 0) {
				SetWheelRotate();
			} else {
				MoveNextUnit();
			}
		} else if(m_IsStop) {
			CheckEndKeyFrame();
		}
	}

	private void SetWheelRotate () {
		
		// The countdown speeds up with the steps left: with 8 left the factor is 0.8, so a step
		// lasts 1 / (10 × 0.8) = 0.125 s; with 1 left it clamps to 0.1 and the last step takes 1
		// s.
		m_TargetRotateDuraton -= Time.deltaTime * m_BaseVelocity * Mathf.Clamp(m_TargetRotateAmount * 0.1f, 0.1f, 1.0f);
		m_TargetRotateDuraton = Mathf.Clamp(m_TargetRotateDuraton, 0, m_TargetRotateDuration_max);

		float tempAngle = 0;

		// Only the final step uses the randomly chosen last curve.
		if(m_TargetRotateAmount == 1) {							//	Last One
			tempAngle = GetLastAniRotation();
		} else {
			// Progress runs from 0 to 1 as the duration falls from 1 to 0.
			tempAngle = m_Ani.Evaluate(Mathf.Clamp(1-m_TargetRotateDuraton / m_TargetRotateDuration_max, 0, 1));
		}

		// Curve output is measured in slots; a value of 1 turns exactly 45 degrees.
		tempAngle = m_RotateSnap * tempAngle;

		// The angle is applied to the pose captured at the step's start, not added per frame, so
		// each frame sets an absolute angle within the step.
		m_WheelPanel.transform.localRotation = m_PrevRotateValue * Quaternion.Euler(new Vector3(0, 0, -tempAngle));
	}

	private void CheckEndKeyFrame () {
		// The flag keeps this body from running again on later frames while Update keeps calling
		// it.
		if(!m_isRotateEnd) {
			m_isRotateEnd = true;
			m_WheelSound[(int)eSound.ItemGet].Play();
			SetResultNoticeVisible(true);
			InitGiftResultObject();
			ResultObjectAni();

			// Releases the flag OnStopBtn set, so a later select request is not blocked.
			CRSystem.eej.dni = false;
			SetButtonActive(false, false, true, true);
		}
	}

	/// <summary>
	/// Hides the gift notice, shows the event-end notice, and brings back the inactive Stop button
	/// with Exit.
	/// </summary>
	private void OnResultOkBtn () {
		m_WheelGiftResultAni.Stop(true);
		SetResultNoticeVisible(false);
		SetButtonActive(false, true, true, false);
	}

	private void ResultObjectAni () {
		// Each call reveals the next result object; once all four are shown, the next call plays
		// the gift particle instead.
		if(m_ResultAniIndex == (int)eResultObjs.MAXCOUNT) {
			m_WheelGiftResultAni.Play(true);
			return;
		}

		NGUITools.SetActive(m_GiftResultObject[m_ResultAniIndex], true);
		m_ResultAniIndex++;
	}

	/// <summary>
	/// true shows the gift notice and false the event-end notice; afterwards exactly one of the two
	/// is active.
	/// </summary>
	private void SetResultNoticeVisible(bool _isGift) {
		if(_isGift) {
			NGUITools.SetActive(m_WheelResultNoticeObjs[(int)eWheelResultNotice.GiftNotice], true);
			NGUITools.SetActive(m_WheelResultNoticeObjs[(int)eWheelResultNotice.EventEndNotice], false);

		} else {
			NGUITools.SetActive(m_WheelResultNoticeObjs[(int)eWheelResultNotice.GiftNotice], false);
			NGUITools.SetActive(m_WheelResultNoticeObjs[(int)eWheelResultNotice.EventEndNotice], true);
		}
	}

	private float GetLastAniRotation () {
		float tempAngle = 0;

		// Uses the same 0-to-1 progress as the regular curve, but on the curve picked by
		// m_RandIndex.
		tempAngle = m_LastAni[(int)m_RandIndex].Evaluate(Mathf.Clamp(1-m_TargetRotateDuraton / m_TargetRotateDuration_max, 0, 1));

		return tempAngle;
	}

	/// <summary>
	/// Ends one slot step: m_CurUnit wraps from Unit_8 back to Unit_1, the countdown resets to 1,
	/// and the current pose becomes the base for the next step.
	/// </summary>
	private void MoveNextUnit () {

		m_PointBarAni.Stop();
		m_WheelSound[(int)eSound.ItemSelect].Play();

		m_CurUnit = (eUnit)m_CurUnit+1;

		if(m_CurUnit == eUnit.MAXCOUNT)
		{
			m_CurUnit = eUnit.Unit_1;
		}

		m_TargetRotateDuraton = 1;
		m_TargetRotateDuration_max = 1;

		m_PrevRotateValue = m_WheelPanel.transform.localRotation;

		
		// The remaining step count falls only after Stop; before that the wheel keeps turning.
		if(m_IsStop) {
			m_TargetRotateAmount--;
		}

		m_PointBarAni.Play();
	}

	/// <summary>
	/// exit button function 
	/// </summary>
	private void OnExit ()
	{
		// Reports Done to the result handle before the popup is destroyed.
		SendResult(PopupResult.eResultType.Done, null);
		
		ReleaseObject();
	}

	/// <summary>
	/// 팝업창 닫기 함수
	/// </summary>
	public static void ReleaseObject()
	{
		// Does nothing when no popup is open.
		if (ms_Instance == null)
			return;

		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}

	private void SetWheelItems (NetRecive.RouletteInfo _Packet) {
		UISprite tempItemSprite = null;


		// A reply without exactly eight entries skips Init, so the wheel never starts turning.
		if(_Packet.dxx.Length != (int)eUnit.MAXCOUNT) {
			if(Glocalization.instance.spec.isDebugLog) {
				Debug.LogWarning("------------- // Unit Count Not Matched Packet Count !!");
			}
			return;
		}

		for(int i=0 ; i<(int)eUnit.MAXCOUNT ; i++) {
			m_WheelGiftLabel[i].text = _Packet.bdq(i).ToString();							//	Count Label

			tempItemSprite = GetItemSprite(_Packet.ࢣ(i), _Packet.ࡇ(i));		//	Get Sprite By PresentType && Item No

			m_WheelGiftSprite[i].spriteName = tempItemSprite.spriteName;					//	Sprite Setup
			// Scale is copied along with the sprite name so each slot matches its template.
			m_WheelGiftSprite[i].transform.localScale = tempItemSprite.transform.localScale;
		}

		// free wheel event
		if(_Packet.dxv == 0) {
			// dxv equal to 0 sets free-wheel mode, which starts with the active Stop button.
			m_IsFreeWheel = true;
		}else {
			m_IsFreeWheel = false;
		}

		Init();
	}

	private UISprite GetItemSprite (string presentType, int itemNo)
	{
		UISprite tempSprite = null;

		// The code "004" picks a shop item sprite by itemNo. Any other code is parsed as a number
		// and picks a money sprite, so "001" uses m_MoneyGiftSprite[0]; a non-numeric code makes
		// Convert.ToInt64 throw.
		switch (presentType)
		{
		case "004":
			tempSprite = GetItemSprite(itemNo);
			break;
		default:
			//	Equal To Another [ Money ]
			tempSprite = m_MoneyGiftSprite[System.Convert.ToInt64(presentType)-1];
			break;
		}
		return tempSprite;
	}

	private UISprite GetItemSprite (int itemNo)
	{
		// itemNo is 1-based: item 1 maps to index 0.
		return m_ShopItemGiftSprite[itemNo-1];
	}

	private IEnumerator RouletteInfoPacket () {

		Loading.Create("RouletteInfoPacket");

		NetQuery.RouletteInfo query		= new NetQuery.RouletteInfo();
		query.ࢱ();
		
		NetDispatcherResult netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSyncIgnore(query, netResult));
	
		// The loading indicator is released as soon as the reply arrives, before either branch
		// runs.
		Loading.ReleaseObject();
		
		if (netResult.isSuccess)
		{	
			NetRecive.RouletteInfo recive	= netResult.GetReciveData<NetRecive.RouletteInfo>();
			SetWheelItems (recive);
		}
		else
		{
			// On failure the popup closes itself after showing a caution message.
			PopUp.Create(PopUp.eStyle.Done, null,  string.Empty
			             , string.Empty, "OfflineCoutionPopup");
			
			ReleaseObject();
			
			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("RouletteeInfo failed : " + netResult.errorCode);
		}
	}

	private IEnumerator RouletteSelectPacket () {

		Loading.Create("RouletteInfoPacket");
		
		NetQuery.RoulletteSelect query		= new NetQuery.RoulletteSelect();
		query.ࢿ();
		
		NetDispatcherResult netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

		if (netResult.isSuccess)
		{	
			NetRecive.RoulletteSelect recive	= netResult.GetReciveData<NetRecive.RoulletteSelect>();
			SetSelectWheel (recive);
		}
		else
		{	
			// Only Ok stays visible, and the flag is cleared so a later request is not blocked.
			SetButtonActive(false, false, false, true);
			PopUp.Create(PopUp.eStyle.Done, null,  string.Empty,
			             string.Empty, "disconnectNetwork");
			CRSystem.eej.dni=false;
			
			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("RouletteeSelect failed");
		}

		// Unlike the info request, the loading indicator stays up until the reply has been
		// handled.
		Loading.ReleaseObject();
	}

	private void RebootApp () {
		OSPlatform.instance.RebootApplication();
	}
}
