/*
 * Runs a countdown for a rival challenge and draws it with four digit sprites: two for whole
 * seconds and two for hundredths. OnStart resets state, loads Max_SecTime and animates title and
 * clock into place. Update then decrements the timer and starts a yellow-to-red blink once ten
 * seconds or less remain. OnResult passes the outcome to the cut-in and hides the clock; one
 * second later CheckTimer calls OnRelease, which stops counting and slides the panel away. Keys Q,
 * W and E trigger start, success and fail directly.
 */
using UnityEngine;
using System.Collections;

public class RivalTimer : MonoBehaviour
{
    public enum eTypeRivalState
    {
        Success,
        Fail,

        MAX_COUNT
    }

	public SortNumericSprite	sec1_Numeric;
	public SortNumericSprite	sec2_Numeric;
	public SortNumericSprite	pointNum1_Numeric;
	public SortNumericSprite	pointNum2_Numeric;
    public GameObject[] Time_Tex;
    public GameObject Title;
    public GameObject Time_Obj;
    public float Max_SecTime;

    public RivalResultCutin rivalResultCutin;


	//==============================================
	// private
	private bool  isStart	= false;
	private bool  isResult	= false;
    /// <summary>
    /// Set once the low-time blink has started, so UITimeBlinkColor runs only once per start.
    /// </summary>
    private bool isComeFail = false;
    private float timer;

    private float resultTimer = 0.0f;



	void Awake()
	{
        // Requires at least two Time_Tex entries; only the second is tinted here, and OnStart sets
        // every entry's colour tween to yellow.
        Time_Tex[1].GetComponent<UISprite>().color = Color.yellow;
	}

    void Update()
    {
        //Input
        _TestInput();

        //After Input End
        if (this.isStart == false)
            return;

        CheckTimer();
        UpdateTimeUI(Mathf.Max(this.timer, 0f));

    }
    #region Update_BackInfo

    /// <summary>
    /// Splits the time into tens, ones, tenths and hundredths. For example, 7.5 gives 0 and 7, then
    /// 0.5 × 100 = 50 gives 5 and 0. A value of 100 or more passes two digits to the first sprite,
    /// so 123 gives 12.
    /// </summary>
    void UpdateTimeUI(float _time)
    {
        sec1_Numeric.SetNumericSprite((int)(_time) / 10);
        sec2_Numeric.SetNumericSprite((int)(_time) % 10);
        _time -= (int)_time;
        int numData =(int) (_time * 100);
        pointNum1_Numeric.SetNumericSprite(numData/10);
        pointNum2_Numeric.SetNumericSprite(numData%10);
    }

	#endregion



    void _TestInput()
    { //test
        if( Input.GetKeyDown(KeyCode.Q) )
        {
            OnStart();
        }
        if( Input.GetKeyDown(KeyCode.W) )
        {
            OnResult(eTypeRivalState.Success);
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            OnResult(eTypeRivalState.Fail);
        }
    }
	/// <summary>
	/// Initial Asynchronous Function
	/// </summary>
	public void OnStart()
	{
        transform.localPosition = new Vector3(0, 0, 0);
        NGUITools.SetActive( this.Time_Obj,true);
        NGUITools.SetActive( this.Title, true);


        // A yellow-to-yellow tween cancels a red blink left from the previous run. Adding the
        // component where missing means UITimeBlinkColor always finds one.
        for (int i = 0; i < this.Time_Tex.Length; ++i)
        {
            if (Time_Tex[i].GetComponent<TweenColor>() != null )
            {
                Time_Tex[i].GetComponent<TweenColor>().from = Color.yellow;
                Time_Tex[i].GetComponent<TweenColor>().to = Color.yellow;

            }
            else if (Time_Tex[i].GetComponent<TweenColor>() == null )
            {
                Time_Tex[i].AddComponent<TweenColor>();
                Time_Tex[i].GetComponent<TweenColor>().from = Color.yellow;
                Time_Tex[i].GetComponent<TweenColor>().to = Color.yellow;
            }
        }

        isStart =true;
        isResult = false;
        isComeFail = false;
        timer = Max_SecTime;
        resultTimer = 0.0f;

        sec1_Numeric.SetNumericSprite(0);
        sec2_Numeric.SetNumericSprite(0);
        pointNum1_Numeric.SetNumericSprite(0);
        pointNum2_Numeric.SetNumericSprite(0);
        
        
        // The title starts far to the left and enlarged, and the clock starts to the right;
        // UIMoveAni brings both into place.
        this.Title.transform.localPosition = new Vector3(-1455, -281, 0);
        this.Title.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        this.Time_Obj.transform.localPosition = new Vector3(156, -339, 0);
        this.Time_Obj.transform.localScale = new Vector3(1.1f, 1.1f, 1);

        StartCoroutine( UIMoveAni() );
	}


    /// <summary>
    /// Result Asynchronous Function
    /// </summary>
    public void OnResult( eTypeRivalState _state)
	{
        // The one-second release delay only advances while isStart is true, since CheckTimer is
        // reached only from a started Update.
        this.rivalResultCutin.StartCutin(_state);

        NGUITools.SetActive(this.Time_Obj, false);
		isResult =true;
	}

    /// <summary>
    /// Release Asynchornous Function
    /// </summary>
    public void OnRelease()
    {
        this.isStart =false;
        this.isResult =false;
        isComeFail = false;
        TweenPosition.Begin(gameObject, 0.5f, new Vector3(500, 0, 0));

    }


    /// <summary>
    /// Timeline: from 0 to 0.3 s both slide in, and from 0.3 to 0.6 s the clock grows to 1.7. At
    /// 0.6 s it starts shrinking toward 1.1, but after only 0.05 s it is retargeted to scale 1
    /// while clock and title move to their resting positions.
    /// </summary>
    IEnumerator UIMoveAni()
    {
        float aniTime = 0.3f;
        TweenPosition.Begin(Time_Obj, aniTime , new Vector3(-620, -339, 0));
        TweenPosition.Begin(Title, aniTime, new Vector3(-626, -281, 0));

        yield return new WaitForSeconds(aniTime);
        TweenScale.Begin(Time_Obj, aniTime, new Vector3(1.7f, 1.7f, 1.0f));
        yield return new WaitForSeconds(aniTime);

        TweenScale.Begin(Time_Obj, aniTime, new Vector3(1.1f, 1.1f, 1.0f));
        yield return new WaitForSeconds(aniTime - 0.25f);

        TweenPosition.Begin(Time_Obj, aniTime,new Vector3(-386, -73, 0));
        TweenScale.Begin(Time_Obj, aniTime, new Vector3(1.0f, 1.0f, 1.0f));

        TweenPosition.Begin(Title, aniTime, new Vector3(-392, -36, 0));
        TweenScale.Begin(Title, aniTime, new Vector3(1.0f, 1.0f, 1.0f));
    }


	#region Check&Printf
	void CheckTimer()
	{
		if( this.timer >= 0.0f)
		{
			// Once the timer goes below 0 it stops decreasing. The digits are zeroed here, and
			// UpdateTimeUI redraws them from a value clamped at zero.
			this.timer -= Time.deltaTime;
		}
		else if( this.timer < 0.0f) 
		{
			sec1_Numeric.SetNumericSprite(0);
			sec2_Numeric.SetNumericSprite(0);
			pointNum1_Numeric.SetNumericSprite(0);
			pointNum2_Numeric.SetNumericSprite(0);
		}

        // This is also true on the first frame when Max_SecTime is 10 or less, so the blink then
        // starts at once.
        if (timer <= 10 && isComeFail == false)
        {
            UITimeBlinkColor();
            isComeFail = true;
        }


        if (isResult == false)
            return;
        else
        {
            // Counted with the frame delta, so the release comes on the first frame at or past one
            // second.
            resultTimer += Time.deltaTime;
            if (resultTimer >= 1.0f)
            {
                isResult = false;
                OnRelease();
            }
        }
	}


    void UITimeBlinkColor()
    {
        for (int i = 0; i < this.Time_Tex.Length; ++i)
        {
            if (Time_Tex[i].GetComponent<TweenColor>() == null)
            {
                Time_Tex[i].AddComponent<TweenColor>();
            }
            Time_Tex[i].GetComponent<TweenColor>().style = UITweener.Style.Loop;

            // The curve rises from 0 to 1 and back within each cycle, so every 0.5 s loop runs
            // yellow, red, yellow.
            Time_Tex[i].GetComponent<TweenColor>().animationCurve = new AnimationCurve(new Keyframe(0.0F, 0.0F), new Keyframe(0.5F, 1.0F), new Keyframe(1.0F, 0.0F));

            Time_Tex[i].GetComponent<TweenColor>().from = Color.yellow;
            Time_Tex[i].GetComponent<TweenColor>().to = Color.red;
            Time_Tex[i].GetComponent<TweenColor>().duration = 0.5f;
            Time_Tex[i].GetComponent<TweenColor>().Play(true);
        }
    }
	#endregion
	
}
