/*
 * Runs the boss countdown and HP bar. OnStart, called when a boss is made, resets the tint, fills
 * the timer from Max_SecTime and plays the entry animation. Update counts down, draws the time as
 * two second digits and two hundredth digits, starts a red blink once it reaches 10 seconds, and
 * shakes the panel briefly after each SetHPBar. OnResult shows the result cutin and, on a success
 * for a boss that opens a car, adds unlock points; OnRelease then stops the timer and slides the
 * panel away.
 */
using UnityEngine;
using System.Collections;

public class BossTimer : MonoBehaviour 
{
	// [ 시간 UI 관련 ]
	#region _ Inspector _
	public SortNumericSprite sec1_Numeric = null;
	public SortNumericSprite sec2_Numeric = null;
	
	public SortNumericSprite pointNum1_Numeric = null;
	public SortNumericSprite pointNum2_Numeric = null;
	
	public GameObject[] Time_Tex;
	public GameObject Time_Obj;
	
	// MaxTime
	public float Max_SecTime;
		
	// 보스 HP바.
	public UISlider HPBar;		
	

	public BossResultCutin resultCutin;

    public UnlockMaxNoticePop noticePop;
	#endregion

	/// <summary>
	/// isStart gates Update, and isComeFail makes the red blink start only once per run.
	/// </summary>
	private bool isStart = false;
	private bool isComeFail = false;
	private float timer = 0f;

	//  타이머 캐싱버퍼 (타이머 이동된 최상위 오브젝트에서 캐싱)
	private Transform myTrans;

	//================[ 보스디버프 전용 ]============

	private Vector3 orginPos = Vector3.zero;
	/// <summary>
	/// Base position for the shake, captured on the first SetHPBar of a run and cleared in
	/// OnRelease.
	/// </summary>
	private bool isSetOrginPos = false;

	private bool isShakeEnable = false;
	private float elapsedTime = 0;	
	//=============================================

	public enum eTypeRivalState{
		Success,
		Fail,
		
		MAX_COUNT,
	}


	void Awake()
	{
		myTrans = this.gameObject.transform;
		
		// 시작하자마자..
		Time_Tex[1].GetComponent<UISprite>().color = Color.yellow;
	}	
	

	void Update()
	{
		if (!isStart) return;
		CheckTimer();
		UpdateTimeUI(Mathf.Max(timer, 0f));

		CheckShake();
	}

	private void UpdateTimeUI(float _time)
	{
		// 초 체크
		sec1_Numeric.SetNumericSprite((int) _time / 10);
		// For example, 23.47 gives the digits 2 and 3; the remaining fraction .47 then gives 4 and
		// 7.
		sec2_Numeric.SetNumericSprite((int) _time % 10);

		_time -= (int) _time;

		//점이하 체크
		int pointNum = (int)(_time * 100);
		pointNum1_Numeric.SetNumericSprite(pointNum/10);
		pointNum2_Numeric.SetNumericSprite(pointNum%10);
	}

	private void CheckTimer()
	{
		// Counts down into negatives; below zero the digits stick at 00.00, and Update
		// redraws from a value clamped at zero.
		if( timer >= 0)
		{
			timer -= Time.deltaTime;
		}
		
		// 타이머 완료.
		else if (timer < 0)
		{
			sec1_Numeric.SetNumericSprite (0);
			sec2_Numeric.SetNumericSprite (0);
			pointNum1_Numeric.SetNumericSprite (0);
			pointNum2_Numeric.SetNumericSprite (0);
		}

		// 붉게 (10초)
		if ((timer <= 10) && (!isComeFail))
		{
			UITimeBlinkColor();
			// The blink is set up once, on the first frame the timer is at or below 10.
			isComeFail = true;
		}
	}
	
	
	// 등장 연출...
	IEnumerator UIMoveAni()
	{		
		// 정해진 범위까지 이동
		float aniTime = 0.3f;

		// 이동 시작 ( 부드럽게 ) 
		TweenPosition.Begin(this.gameObject , aniTime , new Vector3( -620, -339, 0) );
		// Moves, grows to 1.7, shrinks to 1.1, and after only 0.05 s more moves into place and
		// settles at scale 1, overlapping the last two tweens.
		yield return new WaitForSeconds(aniTime);
	
		// 중앙에서 확대
		TweenScale.Begin( gameObject , aniTime , new Vector3( 1.7f , 1.7f ,1 ) );
		yield return new WaitForSeconds(aniTime);
		
		// 확대상태에서 이동 복귀하기 
		TweenScale.Begin( gameObject , aniTime , new Vector3( 1.1f , 1.1f ,1 ) );
		yield return new WaitForSeconds(aniTime - 0.25f);
		
		/***************************************
		 *              위치잡기               *
		 **************************************/
		TweenPosition.Begin( gameObject , aniTime , new Vector3( -386 , -73 , 0 ) );
		TweenScale.Begin( gameObject , aniTime , new Vector3( 1f , 1f ,1 ) );
	}

	// 붉게 깜빡임
	private void UITimeBlinkColor()
	{
		for (int i = 0; i < Time_Tex.Length; i++)
		{
			if (Time_Tex[i].GetComponent<TweenColor>() == null)
			{
				Time_Tex[i].AddComponent<TweenColor>();
			}

			// Each time text gets a looping yellow-to-red tween with a 0.5 s duration, shaped by a
			// curve that rises from 0 to 1 and back.
			Time_Tex[i].GetComponent<TweenColor>().style = UITweener.Style.Loop;
			Time_Tex[i].GetComponent<TweenColor>().animationCurve = 
				new AnimationCurve(new Keyframe(0.0f, 0), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
			
			Time_Tex[i].GetComponent<TweenColor>().from = Color.yellow;
			Time_Tex[i].GetComponent<TweenColor>().to = Color.red;
			Time_Tex[i].GetComponent<TweenColor>().duration = 0.5f;

			Time_Tex[i].GetComponent<TweenColor>().Play(true);
		}
	}
	
	private void OnRelease()
	{
		isStart = false;		
		isComeFail	= false;
		
		isSetOrginPos = false;

		// Slides off to x 500; OnStart snaps it back before the next run.
		TweenPosition.Begin(this.gameObject, 0.5f, new Vector3(500, 0, 0));
	}

	public void OnStart(float bossHP)
	{
		this.transform.localPosition = new Vector3(0,0,0);
		
		NGUITools.SetActive(this.gameObject, true);

		// Setting both from and to yellow leaves any blink from an earlier run showing plain
		// yellow.
		for (int i = 0; i < Time_Tex.Length; i++)
		{		
			if (Time_Tex[i].GetComponent<TweenColor>() != null)
			{
				Time_Tex[i].GetComponent<TweenColor>().from = Color.yellow;
				Time_Tex[i].GetComponent<TweenColor>().to = Color.yellow;
			}
			else if (Time_Tex[i].GetComponent<TweenColor>() == null)
			{
				Time_Tex[i].AddComponent<TweenColor>();
				Time_Tex[i].GetComponent<TweenColor>().from = Color.yellow;
				Time_Tex[i].GetComponent<TweenColor>().to = Color.yellow;
			}
		}	
	
		// 타이머 시작
		isStart	= true;
		isComeFail	= false;

		timer = Max_SecTime;
		
		sec1_Numeric.SetNumericSprite(0);
		sec2_Numeric.SetNumericSprite(0);
		pointNum1_Numeric.SetNumericSprite(0);
		pointNum2_Numeric.SetNumericSprite(0);

		HPBar.sliderValue = bossHP;

		// Starting pose for UIMoveAni.
		myTrans.localPosition = new Vector3(156 , -339 , 0 );
		myTrans.localScale = new Vector3( 1.1f , 1.1f , 1 );
		
		StartCoroutine(UIMoveAni());
	}

	
	public void OnResult(bool isSuccess, int bossIdx)
	{
		resultCutin.StartCutin(isSuccess, bossIdx);

		// 보스 클리어에 따른 차량 Open 처리
		if (isSuccess && BossDataBase.instance.GetBossData( bossIdx ).isInitOpenBossCar)
		{
			// The unlock bonus is drawn between the database minimum and maximum, added to the
			// player's points and shown in the notice.
			int max_point = CustomRandom.Range(BossDataBase.instance.unlockBonusMin, BossDataBase.instance.unlockBonusMax);
			Player.instance.bossUnlockPoint += max_point;
            noticePop.UnlockNotice(max_point);
        }

        // 보스연출이 끝나면 타이머 종료.
        OnRelease();
	}

	public void SetHPBar(float hp)
	{
		if (!isSetOrginPos)
		{
			// Saves the base position before the first shake, so the jitter never compounds.
			orginPos = myTrans.localPosition;
			isSetOrginPos = true;
		}
		HPBar.sliderValue = hp;

		isShakeEnable = true;
	}

	private void CheckShake()
	{
		if (!isShakeEnable)
			return;

		// Jitters up to 1 unit on each axis every frame for 0.2 s, then snaps back to the saved
		// position.
		myTrans.localPosition = 
			orginPos + new Vector3(CustomRandom.Range(-1.0f, 1.0f), CustomRandom.Range(-1.0f, 1.0f), 0.0f);
		
		elapsedTime += Time.deltaTime;
		
		if(elapsedTime >= 0.2f)
		{
			isShakeEnable = false;
			elapsedTime = 0;
			myTrans.localPosition = orginPos;
		}
	}	
}
