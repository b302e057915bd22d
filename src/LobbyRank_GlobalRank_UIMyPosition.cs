/*
 * Lays out a horizontal rank bar. The upgrade marker, the degrade marker, the player's
 * current-position marker and their labels are each moved to an x offset proportional to a
 * percentage along a base bar. SetPositionValue is the public entry: it first reactivates every
 * sprite and label and restores their alpha, then places the sprites, then the labels. The label
 * step's class-specific branch may hide the upgrade or degrade labels again. The arrays are
 * indexed by eObjs and eGrade values, so their inspector order must match those enums.
 */
using UnityEngine;

public class LobbyRank_GlobalRank_UIMyPosition : MonoBehaviour
{

    public UISprite[] spriteArray;
	public UILabel[] labelArray;
	public UILabel[] gradeLabel;
	public UILabel myCurPosLabel;

	public enum eObjs
	{
		UpgradeBar = 0,
		DegradeBar,
		MyCurPos,
		Base_Bar,
		MyCurPosLabel,
		MAXCOUNT
	}
	public enum eGrade
	{
		Upgrade = 0,
		Degrade,
		NotMoveGrade,
		MAXCOUNT
	}

	/// <summary>
	/// OnAllUI must run first because it sets alpha back to 1, which undoes the labels a previous
	/// Bronze or Iron call hid.
	/// </summary>
	public void SetPositionValue(int upgradeVal, int degradeVal, int curVal, GlobalRankingDefine.eClassType classType )
	{
		OnAllUI ();
		SetPosition ((int)eObjs.UpgradeBar, upgradeVal);
		SetPosition ((int)eObjs.DegradeBar, degradeVal );
		SetPosition ((int)eObjs.MyCurPos, curVal);
		SetLabel ((int)eObjs.UpgradeBar, upgradeVal, classType);
		SetLabel ((int)eObjs.DegradeBar, degradeVal, classType);
		SetLabel (myCurPosLabel.gameObject, curVal);
	}
	void OnAllUI()
	{
		for (int i = 0; i < spriteArray.Length; i++) {
 			NGUITools.SetActive (spriteArray [i].gameObject, true);
		}

		for (int i = 0; i < labelArray.Length; i++) {
			NGUITools.SetActive (labelArray [i].gameObject, true);
			labelArray [i].alpha = 1f;
		}

		for (int i = 0; i < gradeLabel.Length; i++) {
			NGUITools.SetActive (gradeLabel [i].gameObject, true);
			gradeLabel [i].alpha = 1f;
		}
	}
	void SetPosition(int spriteState, int pos )
	{
		Vector3 vLocadX = new Vector3 (0, 0, 0);

		// The base bar's local Y scale is read as the bar's full length, so pos works as a
		// percentage. With a scale of 600 and pos 25, x becomes 600 / 100 * 25 = 150. Only x
		// changes, and y and z keep the sprite's current values.
		float baseScale = spriteArray[(int)eObjs.Base_Bar].transform.localScale.y;
		if ( Glocalization.instance.spec.isDebugLog )
		Debug.Log("--------------------------------------------------------// baseScale : " + baseScale );
		
		float vPosX = ((baseScale/100) * pos );
		if ( Glocalization.instance.spec.isDebugLog )
		Debug.Log("--------------------------------------------------------// vPosX : " + vPosX );
		
		vLocadX = spriteArray[spriteState].transform.localPosition;
		spriteArray[spriteState].transform.localPosition = new Vector3(vPosX, vLocadX.y, vLocadX.z);
	}

	void SetLabel(int spriteState, int pos, GlobalRankingDefine.eClassType classType)
	{
		Vector3 vLocadX = new Vector3 (0, 0, 0);
		
		float baseScale = spriteArray[(int)eObjs.Base_Bar].transform.localScale.y;
		float vPosX = ((baseScale / 100) * pos );
		
		vLocadX = spriteArray[spriteState].transform.localPosition;
		// The text formats the localized "Common_Grade" string with pos. The label's x is computed
		// the same way as its bar's x, so the label lines up with it.
		labelArray [spriteState].text = string.Format (Localization.instance.Get ("Common_Grade"), pos);
		labelArray [spriteState].transform.localPosition = new Vector3 (vPosX, labelArray [spriteState].transform.localPosition.y, vLocadX.z);

		// This switch runs on every SetLabel call, so it runs twice per SetPositionValue with the
		// same classType.
		switch ( classType )
		{
		// For Bronze the upgrade-side labels are hidden, and the NotMoveGrade label is moved to
		// the upgrade grade label's place.
		case GlobalRankingDefine.eClassType.Bronze :
			gradeLabel[ (int)eObjs.UpgradeBar ].alpha = 0;
			
			gradeLabel[ (int)eGrade.NotMoveGrade ].transform.localPosition = gradeLabel[ (int)eObjs.UpgradeBar ].transform.localPosition;
			
			labelArray[ (int)eObjs.UpgradeBar ].alpha = 0;
			break;
			
		// For Iron the degrade-side labels are hidden, and the NotMoveGrade label is moved to the
		// degrade grade label's place.
		case GlobalRankingDefine.eClassType.Iron :
			gradeLabel[ (int)eObjs.DegradeBar ].alpha = 0;
			labelArray[ (int)eObjs.DegradeBar ].alpha = 0;
			gradeLabel[ (int)eGrade.NotMoveGrade ].transform.localPosition = gradeLabel[ (int)eObjs.DegradeBar ].transform.localPosition;
			break;
			
		default :
			// Other classes centre the NotMoveGrade label's parent at half the base length, for
			// example 300 for a scale of 600.
			Transform NodeTr = gradeLabel[ (int)eGrade.NotMoveGrade ].transform.parent;
			NodeTr.transform.localPosition = new Vector3( baseScale / 2 , 
                                                         NodeTr.transform.localPosition.y, 
		                                                 NodeTr.transform.localPosition.z);
			break;
		}
	}
	/// <summary>
	/// Places the current-position label at the same x as the MyCurPos sprite for the same value,
	/// without changing its text.
	/// </summary>
	void SetLabel(GameObject obj, int pos)
	{
		Vector3 vLocadX = new Vector3 (0, 0, 0);
		float baseScale = spriteArray[(int)eObjs.Base_Bar].transform.localScale.y;
		float vPosX = ((baseScale/100) * (pos) );
		
		vLocadX = obj.transform.localPosition;
		obj.transform.localPosition = new Vector3 (vPosX, obj.transform.localPosition.y, vLocadX.z);
 	}

}
