/*
 * Shows an achievement-complete notice for one or several finished missions and removes it when
 * its animation ends. Create releases any earlier popup, instantiates the prefab under the
 * Popup-tagged root, stores its component in ms_Instance and calls Init, which fills the labels
 * and plays the animation. CurMissionState goes through ms_Instance, so Init works only after that
 * field holds the new component. EndPopup, reached from the animation end event, releases the
 * object with destruction deferred to the end of the frame.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class AchievementAlarmPopup : MonoBehaviour {

	public UISprite missionTypeIcon;
	public UILabel missionTitleLabel;
	public UILabel missionCountLabel;
	public GameObject multimissionGO;

	public Animation popupanimation;

	private eMissionType _missioncompleteState;

	public enum eMissionType
	{
		eOneMisstion,
		eMultiMission,
		eMax,
	}


	//--------------------------------------------------------------
	#region Create & release

	protected static AchievementAlarmPopup ms_Instance = null;
	/// <summary>
	/// Only one alarm popup exists at a time. Without a Popup-tagged root, the prefab keeps its
	/// default placement.
	/// </summary>
	public static AchievementAlarmPopup Create(AchievementData[] datalist)
	{
		ReleaseObject();
		
		ms_Instance = new AchievementAlarmPopup();
		
		GameObject obj_NewPopup = GameObject.Instantiate(Resources.Load("UI/Prefabs/AchievementAlarmPopup")) as GameObject;
		
		GameObject root = GameObject.FindGameObjectWithTag("Popup");
		
		if(null != root)
		{
			obj_NewPopup.transform.parent = root.transform;
			obj_NewPopup.transform.localPosition = new Vector3(835f,295,-40f);
			obj_NewPopup.transform.localRotation = Quaternion.identity;
			obj_NewPopup.transform.localScale = Vector3.one;
		}
		
		ms_Instance = obj_NewPopup.GetComponent<AchievementAlarmPopup>();

		ms_Instance.Init(datalist);
		
		return ms_Instance;
	}


	private void Init(AchievementData[] datalist)
	{
		// One entry selects the single-mission layout; any other length, zero included, gets the
		// multi-mission layout, which shows only the count.
		if (datalist.Length == 1)
		{
			CurMissionState = eMissionType.eOneMisstion;
		}
		else
		{
			CurMissionState = eMissionType.eMultiMission;
		}



		switch(CurMissionState)
		{
		case eMissionType.eOneMisstion:
			
			NGUITools.SetActive(multimissionGO, false);
			
			// missionIcon
			StringBuilder icon = new StringBuilder();
			icon.Append("mission_icon_");
			icon.Append(datalist[0].missionType);
			missionTypeIcon.spriteName = icon.ToString();
			icon.Length = 0;

			// missionTitle
			StringBuilder name = new StringBuilder();
			name.Append("Name_");
			name.Append(datalist[0].cdnNo.ToString());

			// A non-zero level appends " ({0})" to the localized name, and the composed text is
			// looked up again before missionLV fills the placeholder, so level 3 ends in " (3)".
			if (datalist[0].missionLV != 0)
			{
				string text = string.Format(Localization.instance.Get(name.ToString()));
				name.Length = 0;
				name.Append(text);
				name.Append(" ({0})");

				missionTitleLabel.text = string.Format ( Localization.instance.Get (name.ToString ()), datalist [0].missionLV);
			}
			else
			{
				missionTitleLabel.text = string.Format ( Localization.instance.Get (name.ToString ()));
			}

			//missionCount
			missionCountLabel.text = string.Format ( Localization.instance.Get ("mission_result"), datalist[0].cur_val, datalist[0].target_val );

			break;
		case eMissionType.eMultiMission:

			NGUITools.SetActive(multimissionGO, true);
			missionTitleLabel.text = string.Format ( Localization.instance.Get ("multimission_complete"));

			missionCountLabel.text = string.Format ( Localization.instance.Get ("multimission_count"), datalist.Length);
			
			break;
		}

		popupanimation.Play();

		CRSystem.instance.m_AwardJustRightNow = true;  //get 버튼을 위해 
		GameEventSystem.instance.OnAwardNewItem(CRSystem.instance.m_AwardJustRightNow);
	}



	//--------------------------------------------------------------
	public static void ReleaseObject()
	{
		if( ms_Instance == null )
			return;
		
		// ms_Instance is cleared at once so a following Create starts clean, while the object
		// itself is destroyed by a coroutine at the end of the frame.
		ms_Instance.DestroyCallCoroutine(ms_Instance.gameObject);
		ms_Instance = null;
	}


	void DestroyCallCoroutine(GameObject go)
	{
		StartCoroutine(DestroyAfterFrame(go));
	}


	public IEnumerator DestroyAfterFrame(GameObject go)
	{  
		yield return new WaitForEndOfFrame(); //프레임 스킵처리
		Destroy(go);
	}

	
	#endregion

	public static eMissionType CurMissionState
	{
		set
		{
			ms_Instance._missioncompleteState = value;
		}

		get
		{
			return ms_Instance._missioncompleteState;
		}
	}


	public void EndPopup()
	{
		popupanimation.Stop();
		popupanimation.Rewind();
		ReleaseObject();
	}

}
