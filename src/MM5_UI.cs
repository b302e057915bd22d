/*
 * Small NGUI display components. SortNumericSprite draws a number or a time as a row of digit
 * sprites: SetNumericSprite or the time setters assign sprite names from the rightmost slot
 * leftward, hide unused slots and raise repositionNow. The next Update then lays out the visible
 * sprites with the left, centre or right routine chosen in Start. Speed shows the player's speed
 * as up to three digit sprites every frame, SynergyUIEffect slides a localized synergy label in
 * and back out, and TestGameObject logs active flags while toggling itself and its children.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class SortNumericSprite : MonoBehaviour
{
	public enum eSort
	{
		Left,
		Center,
		Right,
	}
	
	/// <summary>
	/// These are the child sprites other than fixedLastCh, in SpriteSorter order. The setters write
	/// the ones digit to the last index, and the left layout places index 0 first.
	/// </summary>
	UISprite[] spriteList;
	/// <summary>
	/// This optional sprite is kept out of spriteList. Each layout puts it at the origin and starts
	/// the digits divisionPadding further along.
	/// </summary>
	public UISprite fixedLastCh;
	private delegate void	SortProcess();
	private SortProcess	sp;
	public eSort sort;
	public float padding;
	public float divisionPadding;
	public float forceWidth;
	public float forceScale = 1.0f;
	public string spriteName;
	public Color fontColor = Color.white;
	public bool repositionNow = false;
	/// <summary>
	/// Starting at -1 means the first SetNumericSprite call with any non-negative value is never
	/// skipped by the equality check.
	/// </summary>
	private int prevNum = -1;

	void Awake() {
		UISprite[] list = GetComponentsInChildren<UISprite>();
		List<UISprite> newList = new List<UISprite>();
		foreach(UISprite sprite in list) {
			if (sprite == fixedLastCh) {
				continue;
			}
			
			newList.Add(sprite);
		}
		
		spriteList = newList.ToArray();
		
		// The order SpriteSorter produces decides which child becomes which digit slot.
		Array.Sort(spriteList, new SpriteSorter());
	}
	
	void Start () {
		// There is no default case, so for any other value sp stays null and Update skips the
		// layout.
		switch(sort) {
		case eSort.Left:
			sp	= new SortProcess(LeftSortProcess);
			break;

		case eSort.Center:
			sp	= new SortProcess(CenterSortProcess);
			break;

		case eSort.Right:
			sp	= new SortProcess(RightSortProcess);
			break;
		}

		// SetColor keeps each sprite's own alpha, so slots that are already hidden stay hidden.
		SetColor(fontColor);
	}
	
	void Update () {
		// Layout is deferred to Update, so several value changes within one frame lead to a single
		// layout pass.
		if (repositionNow) {
			if (sp != null) {
				sp();
			}
			repositionNow = false;
		}
	}

	void LeftSortProcess() {
		UISprite sprite;
		Vector3 pos = Vector3.zero;
		int 	first = 0;
		
		if (fixedLastCh != null) {
			pos.x += divisionPadding;
			fixedLastCh.cachedTransform.localPosition = Vector3.zero;
		}
		
		// Each visible sprite is placed one width plus padding right of the previous one, so the
		// first lands at that step, not at 0. Width 20 and padding 2 give x = 22, 44, 66.
		for(int i = first; i < spriteList.Length; ++i) {
			// Slots with alpha 0 are the hidden leading slots, and they take up no space.
			if (spriteList[i].alpha == 0) {
				continue;
			}
			
			sprite = spriteList[i];
			sprite.cachedTransform.localPosition = pos + new Vector3((forceWidth == 0.0f ? sprite.outerUV.width : forceWidth) + padding, 0, 0);
			pos = sprite.cachedTransform.localPosition;
		}
	}
	
	void CenterSortProcess() {
		UISprite sprite;
		Vector3 pos = Vector3.zero;
		int 	first = 0;
		float	totalWidth = 0;
		
		if (fixedLastCh != null) {
			pos.x += divisionPadding;
			fixedLastCh.cachedTransform.localPosition = Vector3.zero;
			totalWidth += divisionPadding;
		}
		
		for(int i = first; i < spriteList.Length; ++i) {
			if (spriteList[i].alpha == 0) {
				continue;
			}
			
			sprite = spriteList[i];
			// This uses the same stepping as the left layout, while totalWidth adds up every step.
			float w	= (forceWidth == 0.0f ? sprite.outerUV.width : forceWidth) + padding;
			sprite.cachedTransform.localPosition = pos + new Vector3(w, 0, 0);
			pos = sprite.cachedTransform.localPosition;
			
			totalWidth += w;
		}
		
		// Subtracting half the total makes the row straddle x 0. Three steps of 22 give an offset
		// of 33, which moves x 22, 44, 66 to -11, 11, 33.
		totalWidth *= 0.5f;
		if (fixedLastCh != null) {
			fixedLastCh.cachedTransform.localPosition -= new Vector3(totalWidth, 0, 0);
		}
		foreach(UISprite sprite1 in spriteList) {
			if (sprite1.alpha == 0) {
				continue;
			}
			
			sprite1.cachedTransform.localPosition  -= new Vector3(totalWidth, 0, 0);
		}
	}
	
	void RightSortProcess() {
		UISprite sprite;
		Vector3 pos = Vector3.zero;
		// The walk runs from the last slot backward, stepping left. The ones digit ends one step
		// left of the start, and higher digits extend further left.
		int 	first = spriteList.Length - 1;
		
		if (fixedLastCh != null) {
			pos.x += divisionPadding;
			fixedLastCh.cachedTransform.localPosition = Vector3.zero;
		}
		
		for(int i = first; i >= 0; --i) {
			if (spriteList[i].alpha == 0) {
				continue;
			}
			
			sprite = spriteList[i];
			sprite.cachedTransform.localPosition = pos - new Vector3((forceWidth == 0.0f ? sprite.outerUV.width : forceWidth) + padding, 0, 0);
			pos = sprite.cachedTransform.localPosition;
		}
	}
	
	public void SetNumericSprite(int num) {
		// A repeat of the previous value returns at once, and a negative value is ignored, leaving
		// the display unchanged.
		if (prevNum == num) {
			return;
		}
		
		if (num < 0)
			return ;

		// Digits are taken ones first: 407 puts 7 in the last slot, then 0 and 4 in the two slots
		// before it, and every earlier slot is hidden.
		int n = num % 10;
		int remain = num / 10;
		int first = spriteList.Length - 1;
		// The ones slot is always filled, so 0 shows as a single zero, and spriteList must hold at
		// least one slot.
		UISprite sprite = spriteList[first--];
		
		string prefix = string.IsNullOrEmpty(spriteName) ? "TxtFont" : spriteName;
		
		sprite.alpha = 1;
		sprite.spriteName = prefix + n;
		sprite.MakePixelPerfect();
		Vector3 scale = sprite.cachedTransform.localScale;
		scale.z = 0;
		// forceScale multiplies the size left by MakePixelPerfect, and the z scale is set to 0.
		scale *= forceScale;
		sprite.cachedTransform.localScale = scale;
		
		while(remain != 0 && first >= 0) {
			n = remain % 10;
			remain /= 10;
			
			sprite = spriteList[first--];
			sprite.enabled = true;
			sprite.alpha = 1;
			sprite.spriteName = prefix + n;
			sprite.MakePixelPerfect();
			scale = sprite.cachedTransform.localScale;
			scale.z = 0;
			scale *= forceScale;
			sprite.cachedTransform.localScale = scale;
		}
		
		// A number with more digits than slots loses its high digits; 12345 in four slots shows
		// 2345 and logs a warning.
		if (remain != 0) {
			Debug.LogWarning("it is have over for the numeric length.");
		}
		
		while(first >= 0) {
			sprite = spriteList[first--];
			// Alpha 0 is the mark the layout routines use to skip a slot.
			sprite.alpha = 0;
			sprite.enabled = false;
		}
		
		// prevNum is recorded only after the display has been updated.
		prevNum = num;
		repositionNow = true;
	}
	
	void SetColor(Color col) {
		foreach(UISprite sprite in spriteList) {
			col.a = sprite.color.a;
			sprite.color = col;
		}
	}
	
	public void SetDateTimeSprite(int time) {
		string prefix = string.IsNullOrEmpty(spriteName) ? "TxtFont" : spriteName;
		string	pColon = prefix + "Colon_InGame";
		
		int	first = spriteList.Length - 1;
		// The time is split as thousandths: 83456 gives 456 in the last three slots, then 23 and 1
		// (83 / 60). That shows as 01:23:456 over nine slots, so spriteList must hold at least
		// nine.
		int n = time % 1000;
		time /= 1000;
		int	one = n % 100 % 10;
		int ten = (n % 100) / 10;
		int	hun = n / 100;
		
		SetSprite(first--, prefix + one);
		SetSprite(first--, prefix + ten);
		SetSprite(first--, prefix + hun);
		SetSprite(first--, pColon);
		
		n = time % 60;
		one = n % 10;
		ten = n / 10;
		
		SetSprite(first--, prefix + one);
		SetSprite(first--, prefix + ten);
		SetSprite(first--, pColon);
		
		n = time / 60;
		one = n % 10;
		ten = n / 10;
		
		SetSprite(first--, prefix + one);
		SetSprite(first--, prefix + ten);
		
		// Slots to the left of the minutes are hidden. Unlike SetNumericSprite, this method does
		// not update prevNum.
		while(first >= 0) {
			spriteList[first].alpha = 0;
			spriteList[first--].enabled = false;
		}
		
		repositionNow = true;
	}

	void SetSprite(int idx, string name) {
		UISprite sprite = spriteList[idx];
		sprite.alpha = 1;
		sprite.spriteName = name;
		sprite.MakePixelPerfect();
		// The extra 1.2 colon scale applies only when the full name matches, which happens only
		// with the default TxtFont prefix.
		if (name == "TxtFontColon_InGame") {
			sprite.transform.localScale *= 1.2f;
		}
		Vector3 scale = sprite.cachedTransform.localScale;
		scale.z = 0;
		scale *= forceScale;
		sprite.cachedTransform.localScale = scale;
	}
	
	/// <summary>
	/// This performs the same split and the same nine writes as SetDateTimeSprite.
	/// </summary>
	public void SetDateTimeSpriteForInGame(int time) {
		string prefix = string.IsNullOrEmpty(spriteName) ? "TxtFont" : spriteName;
		string pColon = prefix + "Colon_InGame";
		
		int	first = spriteList.Length - 1;
		int n = time % 1000;
		time /= 1000;
		int	one = n % 100 % 10;
		int ten = (n % 100) / 10;
		int	hun = n / 100;
		
		SetSprite(first--, prefix + one);
		SetSprite(first--, prefix + ten);
		SetSprite(first--, prefix + hun);
		SetSprite(first--, pColon);
		
		n = time % 60;
		one = n % 10;
		ten = n / 10;
		
		SetSprite(first--, prefix + one);
		SetSprite(first--, prefix + ten);
		SetSprite(first--, pColon);
		
		n = time / 60;
		one = n % 10;
		ten = n / 10;
		
		SetSprite(first--, prefix + one);
		SetSprite(first--, prefix + ten);
		
		while(first >= 0) {
			spriteList[first].alpha = 0;
			spriteList[first--].enabled = false;
		}
		
		repositionNow = true;
	}
}

/// <summary>
/// Speedの数字スプライト表示処理
/// </summary>
public class Speed : MonoBehaviour
{
	public UISprite[] numberList;
	
	void Start ()
	{
		ProcessNumberSprite();
	}
	
	void Update ()
	{
		ProcessNumberSprite();
	}
	
	/// <summary>
	/// Slot 0 takes the ones, slot 1 the tens, and slot 2 whatever remains as one sprite name. 123
	/// gives km3, km2, km1; 1234 puts km12 in slot 2; 7 hides slots 1 and 2.
	/// </summary>
	void ProcessNumberSprite()
	{
		var player = Player.instance;
		// Nothing changes while no player instance exists.
		if(player == null)
			return;
		
		int num1 = 0;
		num1         = (int)player.speed % 10;
		int tempNum = (int)player.speed / 10;
		
		StringBuilder namebuilder = new StringBuilder();
		
		namebuilder.Append("km");
		namebuilder.Append(num1.ToString());
		numberList[0].spriteName = namebuilder.ToString();
		numberList[0].MakePixelPerfect();
		
		num1 = tempNum % 10;
		tempNum = tempNum / 10;
		
		// A zero tens digit is still shown when hundreds remain, so 105 displays km1, km0, km5.
		if(num1 > 0 || (num1 == 0 && tempNum > 0))
		{
			numberList[1].alpha = 1;
			namebuilder.Remove(0, namebuilder.Length);
			namebuilder.Append("km");
			namebuilder.Append(num1.ToString());
			numberList[1].spriteName = namebuilder.ToString();
			numberList[1].MakePixelPerfect();
		}
		else
		{
			numberList[1].alpha = 0;
			numberList[2].alpha = 0;
			return;
		}
		
		if(tempNum == 0) 
		{	
			numberList[2].alpha = 0;
			return;
		}
		else
		{
			numberList[2].alpha = 1;
			namebuilder.Remove(0, namebuilder.Length);
			namebuilder.Append("km");
			namebuilder.Append(tempNum.ToString());
			numberList[2].spriteName = namebuilder.ToString();
			numberList[2].MakePixelPerfect();		
		}
	}
}


/// <summary>
/// Synergy中に表示されるスプライトのエフェクト
/// ShowEffectでドライバーのインデックスを指定するとシナジーのエフェクトが表示される
/// </summary>
public class SynergyUIEffect : MonoBehaviour {
	public UILabel synergyEffectLabel;

	/// <summary>
	/// エフェクトの開始
	/// </summary>
	/// <param name="driveIdx">ドライバーインデックス</param>
	public void ShowEffect(int driveIdx) {
		var d = DriverDataBase.inst.GetDriverDataFromClientIndex(driveIdx);
		// The localized text for synergyType is formatted with the value plus a sign, so 15
		// becomes +15.
		var strVal = "+" + d.synergyValue;
		synergyEffectLabel.text = string.Format(Localization.instance.Get("synergy_" + d.synergyType), strVal);
		// Each call starts a new coroutine, and earlier ones are not stopped.
		StartCoroutine(StartEffect());
	}
	
	private System.Collections.IEnumerator StartEffect() {
		// The label slides to x 0 in half a second. The 1.5-second wait counts from the start of
		// that slide, and then the label slides out to x -1300.
		TweenPosition.Begin(gameObject, 0.5f, new Vector3(0, 253, 0));
		yield return new WaitForSeconds(1.5f);
		TweenPosition.Begin(gameObject, 0.5f, new Vector3(-1300, 253, 0));
	}
}

public class TestGameObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// While the parent is inactive, each child reports activeInHierarchy as false whatever its
		// own activeSelf is.
		gameObject.SetActive(false);
		Debug.Log(gameObject.activeSelf + " : " + gameObject.activeInHierarchy);
			for (int i=0; i<transform.childCount; i++) {
				Debug.Log(transform.GetChild(i).gameObject.activeSelf + " : " + transform.GetChild(i).gameObject.activeInHierarchy);
				transform.GetChild(i).gameObject.SetActive(false);
				Debug.Log(transform.GetChild(i).gameObject.activeSelf + " : " + transform.GetChild(i).gameObject.activeInHierarchy);
			}
		gameObject.SetActive(true);
		Debug.Log(gameObject.activeSelf + " : " + gameObject.activeInHierarchy);
			for (int i=0; i<transform.childCount; i++) {
				Debug.Log(transform.GetChild(i).gameObject.activeSelf + " : " + transform.GetChild(i).gameObject.activeInHierarchy);
				transform.GetChild(i).gameObject.SetActive(true);
				Debug.Log(transform.GetChild(i).gameObject.activeSelf + " : " + transform.GetChild(i).gameObject.activeInHierarchy);
			}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
