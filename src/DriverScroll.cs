/*
 * Builds and updates one row of a character selection list. Init runs as a coroutine: it names the
 * row's button, sends its button messages to the given parent, fills the picture and localized
 * texts, waits for the character's asset bundle, then takes two voice clips from it. It then sets
 * the cost, check and equip visuals from the driver's owned and selected flags. The cost and the
 * label position stored there are what ChangeHaveState later restores. ChangeSelectState and
 * ChangeHaveState change the same three widgets after purchase or equip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DriverScroll : MonoBehaviour
{
	public UIButton			choiceDriver;
	public UISprite			driverImage;
	public UISprite			costImage;
	public UISprite			checkImage;
	
	public UILabel			driverName;
	public UILabel			driverInfo;
	public UILabel			driverCost;

	public AudioClip		equipSound;

	public GameObject		m_SynergyObj;
	public UILabel			m_SynergyName;

	private Vector3			originPos = Vector3.zero;
	/// <summary>
	/// Copy of data.cost kept so ChangeHaveState can write the price again without the DriverData.
	/// </summary>
	private long			costValue = 0;

	public IEnumerator Init (DriverData data, CRSystem.Driver driver, GameObject parent)
	{
		// Localization keys are one-based while the sprite name uses clientIndex directly:
		// clientIndex 0 gives "Char1" and "Char1Exp" but sprite "PTDriverPc0".
		long setIndex = data.clientIndex + 1;
		choiceDriver.name = "ChoiceDriver_" + data.serverIndex;
		choiceDriver.GetComponentInChildren<UIButtonMessage>().target = parent;

		driverImage.atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic", "Atlas_DriverPic");
		driverImage.spriteName = "PTDriverPc" + data.clientIndex;

		driverName.text = Localization.instance.Get("Char" + setIndex);
		driverInfo.text = Localization.instance.Get("Char" + setIndex + "Exp");
		
		string resourceName_CHOICE	= data.driverName + "_VOX_CHOICE";
		string resourceName_EQUIP	= data.driverName + "_VOX_EQUIP";

		// The bundle named after the driver must finish loading before either voice clip can be
		// taken from it.
		yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(data.driverName));

		gameObject.GetComponentInChildren<UIButtonSound>().audioClip = AssetBundleManager.instance.GetResourceAudioClip(data.driverName, resourceName_CHOICE);
		equipSound = AssetBundleManager.instance.GetResourceAudioClip(data.driverName, resourceName_EQUIP);

		costValue = data.cost;
		// Recorded before any state change so an unowned row can move the label back to where it
		// started.
		originPos = driverCost.transform.localPosition;

		// Selected implies owned, so it is tested first; only the unowned branch shows the numeric
		// price. The check sprite keeps its editor alpha when selected, and the cost sprite keeps
		// it when unowned.
		if(driver.isSelect == true)
		{
			driverCost.text = Localization.instance.Get("EuipIng");
			costImage.alpha = 0.0f;
		}
		else if(driver.haveDriver == true)
		{
			driverCost.text = Localization.instance.Get("CharEuip");
			costImage.alpha = 0.0f;
			
			checkImage.alpha = 0.0f;
		}
		else
		{
			driverCost.text = data.cost.ToString();
			
			checkImage.alpha = 0.0f;
		}
		#region SYNERGY VIEW
		// Only these two names get the synergy badge; every other driver has it switched off, so a
		// reused row never keeps a stale badge.
		if(data.driverName == "HANDOL" || data.driverName == "REICA" )
		{
			NGUITools.SetActive( m_SynergyObj,  true);
			
			switch(data.driverName)
			{
			case "HANDOL":
				m_SynergyName.text = Localization.instance.Get("Bonus_602");				
				break;
			case "REICA":
				m_SynergyName.text = Localization.instance.Get("Bonus_Napoli");				
				break;
			}
		}
		else
			NGUITools.SetActive( m_SynergyObj,  false);

		#endregion	
	}

	public void ChangeSelectState(bool isSel)
	{
		if(isSel == true)
		{
			driverCost.text = Localization.instance.Get("EuipIng");
			costImage.alpha = 0.0f;
			checkImage.alpha = 1.0f;
		}
		else
		{
			driverCost.text = Localization.instance.Get("CharEuip");
			costImage.alpha = 0.0f;
			checkImage.alpha = 0.0f;
		}
	}

	/// <summary>
	/// Both true branches leave the row in the equipped look; the false branch alone brings back
	/// the price, the cost sprite and the saved label position.
	/// </summary>
	public void ChangeHaveState(bool isHave)
	{
		if(isHave == true)
		{
			driverCost.text = Localization.instance.Get("EuipIng");
			costImage.alpha = 0.0f;
			checkImage.alpha = 1.0f;
		}
		else
		{
			driverCost.text = costValue.ToString();
			costImage.alpha = 1.0f;
			checkImage.alpha = 0.0f;
			driverCost.transform.localPosition = originPos;
		}
	}
}
