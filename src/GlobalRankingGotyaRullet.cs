/*
 * Runs a 12-slot prize roulette wheel driven by a lever. Init fills the slot units from a product
 * group, and every frame Update polls the lever in _PushLever; once the lever reaches the bottom
 * and the player has enough points, it starts the result coroutine on the gotya popup.
 * OnStartRullet takes the server result and queues a count of one-slot steps, which Update
 * animates one at a time, wrapping cur_RulletIndex over 12 slots and refilling an unseen slot
 * through PushData. When the count reaches zero, _OnFinish shows the prize mini popup and unlocks
 * the buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GlobalRankingGotyaRullet : MonoBehaviour
{
	/// <summary>
	/// Spin direction; Down advances the slot index by one per step, Up goes back, and MaxCount
	/// means no spin.
	/// </summary>
	public enum eMoveDir
	{
		Up = 0,
		Down,
        MaxCount,
	};
	
	public enum eRulletObjs
	{
		leverHead = 0,
		exitBtn,
		myPrizeWebviewBtn,
		realProductWebviewBtn,
		prizeResultPopup,
		
		MaxCount,
	};
	
	/// <summary>
	/// Indices into the audioSource clip array.
	/// </summary>
	public enum eAudioSource
	{
		start = 0,
		unitCount,
		unitChoice,
		getItem,
		
		MaxCount,
	};
	
	//roulette value	
	public AudioClip[] audioSource;
	
	public GameObject[] rulletObjs;

    /// <summary>
    /// Slot unit objects around the wheel; index i matches the i-th entry of the label, sprite and
    /// texture arrays, and only the units near the current slot are kept active.
    /// </summary>
    public GameObject[] rulletUnit;
	public GameObject leverHead;

	public GameObject LightObj;
	public GameObject exitBtn;
    public GameObject myPrizeWebviewBtn;
	public GameObject realProductWebviewBtn;
	public GameObject getPrizeMiniPopup;
	public UISprite[] remainBGSprite;
	public GlobalRankingGotyaLightAnim gotyaLightAnim;

	
	public UILabel[] lastPrizeLabel;
	public UILabel[] prizeNameLabel;
	public UILabel minipopDescLabel;
	public UITexture[] prizeTexture;
	public UITexture popupProductTexture;
	
	/// <summary>
	/// Easing curves for one 30 degree step: animLast is used for the final step, anim for every
	/// step before it.
	/// </summary>
	public AnimationCurve anim;
	public AnimationCurve animLast;
	
	
	//톱니바퀴가 도는 방향 속도
	private eMoveDir m_Dir = eMoveDir.MaxCount;
	
	//레버 스프라이트
	public UISprite leverHeadSprite;
	public UISprite leverBodySprite;
	
	//현재 유닛 인덱스
	private int arrayIndex;
	/// <summary>
	/// Becomes true once the wheel first reaches slot 6 and then stays true, after which each step
	/// refills the slot opposite the current one.
	/// </summary>
	private bool isNewData;
	
	public UIDraggablePanel leverHead_dragPanel;
	
	//레버 조작 확인용 변수
	private bool isReleaseLever;

    
    //각 롤렉 인덱스
    private readonly int max_rulletIndex = 12;

    /// <summary>
    /// Wheel rotation at the end of the last finished step; each step rotates relative to it.
    /// </summary>
    private Quaternion prevRotateValue = new Quaternion();
    public float baseVelocity = 10.0f;
    /// <summary>
    /// Degrees the wheel turns for one slot step.
    /// </summary>
    private readonly float rotateSnap = 30.0f;

    /// <summary>
    /// Product index of the previous result, used to work out how far the next spin must go from
    /// the slot it stopped on.
    /// </summary>
    private int prev_prizeIndex;
    private int result_RulletIndex = 0;
    private int cur_RulletIndex = 0;

    //서버에서 가져온 유닛의 전체 갯수
    private int unitTotalNum;
    //각 롤렉 아틀라스 이미지 리스트
    private Dictionary<string, Texture> imageList = new Dictionary<string, Texture>();

    private int productType;
    /// <summary>
    /// Number of one-slot steps still to run; Update animates while it is above zero, and the lever
    /// can only start a new spin when it is zero.
    /// </summary>
    private int targetRotateAmount;
    private float targetRotateDuration_max;
    /// <summary>
    /// Time left in the current step, counted down from targetRotateDuration_max at a speed scaled
    /// by baseVelocity.
    /// </summary>
    private float targetRotateDuration;
    private float targetRotateValue;
    /// <summary>
    /// True from the moment a spin is triggered until _OnFinish or _DontHavePoint clears it; while
    /// true the buttons' colliders are off.
    /// </summary>
    private bool isLeverOn;
	
    public UILabel miniPop_Name;
    public UITexture miniPop_ProductTexture;
	
	//영수증 번호(실물 상품 웹뷰 띄울때 사용)
	private long m_rouletteResultSeq;
	
	//수령 상품 데이터
    private GlobalRankingGotyaData.Product m_CurrentProductData = null; 
    private NetRecive.GlobalRankingRouletteResult m_RouletteResultPacket;
	private GlobalRankingGotyaData.ProductGroup m_productGroupData;

	void Start ()
	{	

        // Caches the resting rotation before any step so that the first step turns relative to it.
        prevRotateValue = transform.localRotation;

        // With cur_RulletIndex at 0 and isNewData false, PushData fills nothing here; only the
        // units within two slots of slot 0 stay active.
        hiddenUnit();
	}
	
	public void Init(GlobalRankingGotyaData.ProductGroup productGroupData)
	{
        if (productGroupData == null)
        {
            return;
        }

		// Kept for PushData, the point check and OnStartRullet, which all read products from this
		// group.
		m_productGroupData = productGroupData;
		
        unitTotalNum = m_productGroupData.GetProductCount();

        InitRouletteUnit();
	}

	void _OnRealProductBtn()
	{
		CreateRealProductWebview(m_rouletteResultSeq);
		OnMiniPopupExit();
	}
	
	void _LoadProductImageList(GlobalRankingGotyaData.ProductGroup productGroupData)
	{
		imageList.Clear();
		for (int i = 0; i < productGroupData.GetProductCount(); ++i)
		{
			GlobalRankingGotyaData.Product product = productGroupData.GetProductByIndex(i);
			string productUrl = product.m_productImageUrl;
			
			if ( imageList.ContainsKey(productUrl) == true )
			{
				continue;
			}
			else
			{
				continue;
			}
		}
	}

    private void InitRouletteUnit()
    {
        for (int i = 0; i < rulletUnit.Length; ++i )
        {
			// arrayIndex ends equal to the number of units, so PushData continues with the product
			// after those already shown.
			arrayIndex++;
            // Each unit i shows product i of the group.
            GlobalRankingGotyaData.Product product = m_productGroupData.GetProductByIndex(i);
			_SetItems(i, product.m_productCount, product.m_productName, product.m_productImageUrl, product.m_productType);
        }
    }

	void _SetItems(int rulletIndex, int productCount, string productName, string productImageURL, int productType)
	{
		int lastProductCount = System.Convert.ToInt32(productCount.ToString ()); 
		// Groups thousands, so 12345 becomes "12,345"; with this custom format a count of 0
		// becomes an empty string.
		string lastPrizeC = string.Format("{0:##,##}", lastProductCount);
		
		lastPrizeLabel[rulletIndex].text = string.Format(Localization.instance.Get("GlobalRanking_Gotya_Prize_Stock"), lastPrizeC);
		
		//아이템 이름
		prizeNameLabel[rulletIndex].text = productName;
		
		// The image download runs as a coroutine; the texture appears whenever it finishes, after
		// the labels are already set.
		StartCoroutine(SetRouletteTexture(productImageURL, rulletIndex));
		
		//남은 아이템 표시 유무
		Vector3 factoryPos = prizeNameLabel[rulletIndex].transform.localPosition;
		// Type 1 shows the stock background and count and lifts the name to y 20; any other type
		// hides them and centres the name at y 0.
		if (productType == 1)
		{
			remainBGSprite[rulletIndex].alpha = 1.0f;
			lastPrizeLabel[rulletIndex].alpha = 1.0f;
			prizeNameLabel[rulletIndex].alpha = 1.0f;
			prizeNameLabel[rulletIndex].transform.localPosition = new Vector3(factoryPos.x, 20.0f, factoryPos.z);
		}
		else
		{
			remainBGSprite[rulletIndex].alpha = 0.0f;
			lastPrizeLabel[rulletIndex].alpha = 0.0f;
			prizeNameLabel[rulletIndex].alpha = 1.0f;
			prizeNameLabel[rulletIndex].transform.localPosition = new Vector3(factoryPos.x, 0.0f, factoryPos.z);
		}
	}
	
	System.Collections.IEnumerator SetRouletteTexture(string productImageURL, int rulletIndex)
	{	
		WWW www = new WWW(productImageURL);
		
		yield return www;
		
		// The material is cleared before the error check, so a failed download leaves the slot
		// with no image rather than the previous product's.
		prizeTexture[rulletIndex].material = null;
		if (www.error == null)
		{		
			Texture2D tempTexture = null;
			Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
			tempTexture = www.texture;
			mat.mainTexture = tempTexture;
			prizeTexture[rulletIndex].material = mat;
		}
	}

    System.Collections.IEnumerator SetResultProductTexture(string productImageURL)
    {
        WWW www = new WWW(productImageURL);

        yield return www;

        // On error the popup keeps whatever material it already had.
        if (www.error == null)
        {
            Texture2D tempTexture = null;
            Material mat = new Material(Shader.Find("Unlit/Texture"));
            tempTexture = www.texture;
            mat.mainTexture = tempTexture;
            popupProductTexture.material = mat;
        }
    }

	void _PushLever ()
	{
		//releaseLever 레버릴리즈 버튼을 눌렀을 때 true & leverHead.localPosition.y가 -135.0(최소값)보다 작을 때 레버 포지션을 0(맥스)으로 올린다.
		if(isReleaseLever == true)
		{
			// While released the lever rises 500 units per second; the clamps below stop it at 0.
			leverHead.transform.localPosition += new Vector3(0.0f,500.0f * Time.deltaTime,0.0f);
		}
		// The lever's travel is clamped to -135 (fully pulled) through 0 (rest); at the bottom
		// dragging is turned off so the lever can't be pulled further.
		if(leverHead.transform.localPosition.y < -135.0f)
		{
			leverHead_dragPanel.enabled = false;
			Vector3 factoryPos = leverHead.transform.localPosition;
			leverHead.transform.localPosition = new Vector3(factoryPos.x, -135.0f, factoryPos.z);
		}
		else if(leverHead.transform.localPosition.y > 0.0f)
		{
			Vector3 factoryPos = leverHead.transform.localPosition;
			leverHead.transform.localPosition = new Vector3(factoryPos.x,0.0f,factoryPos.z);
			
			//triggered 트리거 해제
			isReleaseLever = false;
			// The lever's own collider is turned on here, but _InspectionButtonState runs after
			// this in the same Update and sets it again from isLeverOn.
			leverHeadSprite.collider.enabled = true;
			
		}
		else if(leverHead.transform.localPosition.y == 0.0f)
		{
			leverHead_dragPanel.enabled = true;
		}
		
		// A spin can start only when none is in progress and no steps remain.
		if(isLeverOn == false && targetRotateAmount == 0)
		{
			if(leverHead.transform.localPosition.y <= -135.0f)
			{
				AudioSource.PlayClipAtPoint(audioSource[(int)eAudioSource.start], Vector3.zero);
				leverHeadSprite.collider.enabled = false;
				
				GlobalRankingDataBase Instance = GlobalRankingDataBase.instance;
				Vector3 leverPosMax = leverHead.transform.localPosition;
				GlobalRankingCommonData commonData = Instance.GetCommonData();
				
				// 케이지 소지 수 체크
				int checkPoint = commonData.m_MyCurrentPoint - m_productGroupData.m_deductPoint;
				
				// For example 50 points against a cost of 100 gives -50: the no-points popup
				// appears, its _DontHavePoint callback clears isLeverOn, and the lever snaps back
				// to rest.
				if ( checkPoint < 0 )
				{
					PopUp.Create(new Vector3(0.0f, 0.0f, -500.0f), PopUp.eStyle.Done, gameObject, "_DontHavePoint", string.Empty,
					             "GlobalRanking_Gotya_NoPoints");					

					// Set on this path too so the check does not repeat every frame while the
					// popup is open.
					isLeverOn = true;
					
					if(leverHead.transform.localPosition.y <= -135.0f)
					{
						leverPosMax = leverHead.transform.localPosition;
						leverHead.transform.localPosition = new Vector3(leverPosMax.x, 0.0f, leverPosMax.z);
					}
				}
				else
				{
					isLeverOn = true;
					// isLeverOn stays true until _OnFinish, which keeps the buttons locked for the
					// whole request and spin.
					StartCoroutine(UIGlobalRankingGotyaPopup.ms_Instance.InitGotyaResultCoroutine());
				}
				
			}
		}
		
		//leverHeadControl
		LeverHeadControl();
	}
	
	void _DontHavePoint()
	{
		isLeverOn = false; 	
	}
	
	void LeverHeadControl()
	{
		float lerpAngle = 0.0f;
		
		// Maps lever height to a tilt: y 0 gives 0 degrees, y -130 gives -120, and the -135 bottom
		// gives about -124.6.
		lerpAngle = Mathf.Abs( leverHead.transform.localPosition.y / -130.0f);
		
		//로컬로 회전 시키면 된다.
		leverBodySprite.transform.localRotation = Quaternion.Euler(lerpAngle * -120.0f, 0.0f , 0.0f);
	}
	//터치 드래그 Detect
	void _TouchDrag()
	{
        // With MaxCount as the direction, _SetRullet returns at once, so a drag never moves the
        // wheel.
        eMoveDir eDir = eMoveDir.MaxCount;
        _SetRullet(1, eDir);
	}
	
	void _SetRullet(int moveAmount, eMoveDir eDir)
	{
		// MaxCount means no direction, so nothing is queued.
		if (eDir == eMoveDir.MaxCount)
		{
			return;
		}
		
		
		m_Dir = eDir;

        // 결과값을 가지고 받아옴.
		
		result_RulletIndex += moveAmount * ((m_Dir == GlobalRankingGotyaRullet.eMoveDir.Down) ? 1 : -1);
        
        
		// Only queues the steps; Update does the turning on later frames.
		_StartRotateRollet(moveAmount, eDir);
	}
	
	void _StartRotateRollet(int amount, eMoveDir eDir)
    {
		m_Dir = eDir;

		// Each step is 30 degrees over a normalised duration of 1.
		targetRotateAmount = amount;
        targetRotateValue = rotateSnap;
		
		targetRotateDuration = 1.0f;       
        targetRotateDuration_max = 1.0f;	
    }
	/// <summary>
	/// Called when the lever is let go; _PushLever then raises it each frame.
	/// </summary>
	void OnReleaseLever()
	{
		//RifeseLever에 트리거
		isReleaseLever = true;
	}
	
	void Update ()
	{
		// Lever handling and collider state run every frame, even mid-spin.
		_PushLever();
		_InspectionButtonState();

		if (targetRotateAmount > 0)
		{
			if (targetRotateDuration > 0.0f)
			{
				// Speed scales with the steps left: with baseVelocity 10, a step with 28 left
				// (factor clamped to 1) takes 0.1 s, one with 3 left takes about 0.33 s, and the
				// last step (factor 0.1) takes 1 s, so the wheel slows as it nears the prize.
				targetRotateDuration -= Time.deltaTime * baseVelocity * Mathf.Clamp(targetRotateAmount*0.1f, 0.1f, 1.0f);
				targetRotateDuration = Mathf.Clamp(targetRotateDuration, 0.0f, targetRotateDuration_max);


				float wTransition;
				
				if (targetRotateAmount == 1)
				{
					// Progress runs from 0 to 1 as the time left falls; the final step uses
					// animLast so the landing can ease differently.
					wTransition = animLast.Evaluate(Mathf.Clamp(1.0f - targetRotateDuration / targetRotateDuration_max, 0.0f, 1.0f));		
				}
				else 
				{
					wTransition = anim.Evaluate(Mathf.Clamp(1.0f - targetRotateDuration / targetRotateDuration_max, 0.0f, 1.0f));
				}
				
				
				float wValue = wTransition;
				wValue = (targetRotateValue * wValue);
				
				// The curve value scales the 30 degree step and is applied on top of the last
				// resting rotation, so each step starts from where the previous one ended.
				transform.localRotation = prevRotateValue * Quaternion.Euler(new Vector3(-wValue, 0.0f, 0.0f));
			}
			else
			{
				// The step has no time left: play the tick, advance the slot index, and reset the
				// timer for the next step.
				_OnFinishUnitCount();


                cur_RulletIndex += ((m_Dir == GlobalRankingGotyaRullet.eMoveDir.Down) ? 1 : -1);

                // Wraps over 12 slots, e.g. 11 plus one step Down becomes 0, and 0 stepping Up
                // becomes 11.
                if (cur_RulletIndex >= max_rulletIndex)
                {
                    cur_RulletIndex -= max_rulletIndex;
                }
                else if (cur_RulletIndex < 0)
                {
                    cur_RulletIndex += max_rulletIndex;
                }

                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("현재인덱스 : " + cur_RulletIndex.ToString());
                }

                targetRotateValue = rotateSnap;
                targetRotateDuration = 1.0f;
                targetRotateDuration_max = 1.0f;

                // 이전에 값을 받아옴.
                prevRotateValue = transform.localRotation;
				// The new resting rotation is stored before the count drops, so the next step
				// turns from here.
				targetRotateAmount--;


                // 현재 루프 끝(이미지 교체)
                hiddenUnit();
			}
			// Checked on the same frame the last step ends, so the finish runs right away.
			if(targetRotateAmount == 0)
			{
				_EndedRotateRollet();
			}
        }
	}
	
	/// <summary>
	/// Locks the lever, exit and prize list buttons while a spin is in progress and unlocks them
	/// otherwise.
	/// </summary>
	void _InspectionButtonState()
	{
		//가챠 중일때 버튼 사용 터치 불가
		if ( isLeverOn == true )
		{
			_ChangeColliderState(false);
		}
		else if( isLeverOn == false )
		{
			_ChangeColliderState(true);
		}
	}
	
	void _ChangeColliderState(bool bFlag)
	{
		leverHeadSprite.collider.enabled = bFlag;
		exitBtn.collider.enabled = bFlag;
		myPrizeWebviewBtn.collider.enabled = bFlag;
	}
	
	/// <summary>
	/// Zeroing everything makes Update skip the spin block until OnStartRullet queues more steps.
	/// </summary>
	void _EndedRotateRollet()
	{
        m_Dir = eMoveDir.MaxCount;
		targetRotateAmount = 0;
		targetRotateValue = 0.0f;
		targetRotateDuration = 0.0f;
		targetRotateDuration_max = 0.0f;
        

        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("최종인덱스 : " + result_RulletIndex.ToString());
        }

        _OnFinish();
	}

    /// <summary>
    /// Refills the slot opposite the current one, then shows only the units within two slots of it
    /// on the 12-slot ring.
    /// </summary>
    void hiddenUnit()
    {
        PushData();

        for (int i = 0; i < rulletUnit.Length; ++i )
        {
            NGUITools.SetActive(rulletUnit[i], _IsInAreaIndex(i));
        }
    }

    /// <summary>
    /// Distance on a 12-slot ring: with current slot 0, slot 11 has a plain distance of 11, which
    /// wraps to 1 and is shown; slot 5 wraps to 7 and is hidden.
    /// </summary>
    bool _IsInAreaIndex(int checkIdx)
    {
        int a = cur_RulletIndex;
        int b = 2;

        int dist = Mathf.Abs(a - checkIdx);

        if( (dist) > b)
        {
            dist = dist - max_rulletIndex;
            dist = Mathf.Abs(dist);
        }

        return (dist <= b);
    }

    /// <summary>
    /// Uses the slot six steps away, which is out of view, to load the next product in sequence;
    /// e.g. current slot 8 refills slot 2, and current slot 3 refills slot 9.
    /// </summary>
    void PushData()
    {
		int adderIndex = 0;
		
		// Nothing is refilled until the wheel first reaches slot 6, so the first pass shows the
		// products set by InitRouletteUnit.
		if (cur_RulletIndex >= 6)
		{
			isNewData = true;
		}
		
		if (isNewData == true)
		{
			if (cur_RulletIndex >= 6)
			{
				adderIndex = cur_RulletIndex - 6;
			}
			else if (cur_RulletIndex < 6)
			{
				adderIndex = cur_RulletIndex + 6;
			}
	
				if (Glocalization.instance.spec.isDebugLog)
				{
					Debug.Log(arrayIndex);
				}
				
                // arrayIndex wraps to 0 past the last product, so products repeat in order around
                // the wheel.
                if(arrayIndex >= unitTotalNum)
                {
                    arrayIndex = 0;
                }
                GlobalRankingGotyaData.Product productData = m_productGroupData.GetProductByIndex(arrayIndex);
					
                _SetItems(adderIndex, productData.m_productCount, productData.m_productName, productData.m_productImageUrl, productData.m_productType);

				arrayIndex++;
				
				if(arrayIndex >= unitTotalNum)
				{
					arrayIndex = 0;
				}
			
		}
    }
	
	/// <summary>
	/// Runs once the final step ends: sound, mini popup animation from its start, message by result
	/// type, and currency values from the packet.
	/// </summary>
	void _OnFinish()
    {
		AudioSource.PlayClipAtPoint(audioSource[(int)eAudioSource.unitChoice], Vector3.zero);
		NGUITools.SetActive(getPrizeMiniPopup, true);
		
		getPrizeMiniPopup.GetComponent<TweenScale>().Reset();
		getPrizeMiniPopup.GetComponent<TweenScale>().Play(true);
		
		 // productType holds the packet's changeType; 1 uses the prize-won text.
		 if (productType == 1)
		{
			minipopDescLabel.text = Localization.instance.Get("GlobalRanking_Gotya_PrizeWon");
		}
		else
		{
			minipopDescLabel.text = Localization.instance.Get("GlobalRanking_Gotya_ItemWon_Notice");
		}
		
		// Type 2 sets the player's zenny and type 3 their starDia to the values in the packet.
		if (m_RouletteResultPacket.changeType == 2)
		{
			PlayerDataBase.zenny = m_RouletteResultPacket.zenny;
		}
		else if(m_RouletteResultPacket.changeType == 3)
		{
			PlayerDataBase.starDia = m_RouletteResultPacket.starDia;
		}
			
		// Clearing this unlocks the buttons and lets the lever start a new spin.
		isLeverOn = false;
		
		if(leverHead.transform.localPosition.y <= -135.0f)
		{
			Vector3 factoryPos = leverHead.transform.localPosition;
			leverHead.transform.localPosition = new Vector3(factoryPos.x, 0.0f, factoryPos.z);
		}
    }
	
	/// <summary>
	/// Asks a scene object named MainMenu, if one is found, to run GiftIconVisible.
	/// </summary>
	public void GiftListCompleteServer()
	{
		GameObject mainmenuobj = GameObject.Find("MainMenu");
		
		if (mainmenuobj)
		{
			mainmenuobj.SendMessage("GiftIconVisible");
		}
	}
	
    void _OnFinishUnitCount()
    {
		AudioSource.PlayClipAtPoint(audioSource[(int)eAudioSource.unitCount], Vector3.zero);
    }

    void OnMiniPopupExit()
    {
        NGUITools.SetActive(getPrizeMiniPopup, false);
    }

	public void CreateRealProductWebview(long rouletteResultSeq)
	{
	}
	
    /// <summary>
    /// Needs Init to have run, since it resolves the product from m_productGroupData; the result's
    /// product ID gives both its data and its index.
    /// </summary>
    public void OnStartRullet(NetRecive.GlobalRankingRouletteResult packet)
	{
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("GlobalRankingRouletteResult productNo : " + packet.productNo);
        }

        m_RouletteResultPacket = packet;

        m_CurrentProductData = m_productGroupData.GetProductByID(packet.productNo);

		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("GlobalRankingRouletteResult productName : " + m_CurrentProductData.m_productName);
		}
		
        int productIndex = m_productGroupData.GetProductIndexByID(packet.productNo);
		
        // Step count is two full laps plus the offset from the last prize: with 12 products,
        // previous index 3 and new index 7, the wheel moves 24 - 3 + 7 = 28 steps Down.
        _SetRullet(m_productGroupData.GetProductCount() * 2 - prev_prizeIndex + productIndex, eMoveDir.Down);
		
		NGUITools.SetActive(LightObj,true);
		gotyaLightAnim.AnimationStart();
        // Stored for the next spin's offset.
        prev_prizeIndex = productIndex;
		
        miniPop_Name.text = m_CurrentProductData.m_productName;

		productType = packet.changeType;

		StartCoroutine(SetResultProductTexture(m_CurrentProductData.m_productImageUrl));

		// Only type 1 shows the real product button, and only then is the result sequence kept for
		// the webview.
		if (packet.changeType == 1)
		{
			NGUITools.SetActive(realProductWebviewBtn, true);
			m_rouletteResultSeq = packet.rouletteResultSeq;
		}
		else
		{
			NGUITools.SetActive(realProductWebviewBtn, false);
		}
	}
};
