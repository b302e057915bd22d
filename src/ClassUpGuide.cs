/*
 * Shows a class-up hint for one car. The guide object and mission label are toggled together, the
 * car and class icons are set from the car's name, class and atlas, and the label shows either a
 * completion message or the class-up mission text.
 */
using UnityEngine;
using System.Text;

public class ClassUpGuide : MonoBehaviour {

	public enum eSprite { CarIcon, ClassIcon }

	public UISprite[] m_Sprites;
	public GameObject m_ClassUpGuideObj;
	public UILabel m_MissionLabel;

	public void Visible(bool flag)
	{
		NGUITools.SetActive(m_ClassUpGuideObj, flag);
		NGUITools.SetActive(m_MissionLabel.gameObject, flag);
	}


	public void Visible( bool flag, CarDynamicData carInfo ){
		Visible( flag );

		if( flag ){
			// The stored class type is one higher than the enum value, so it is decremented before
			// the cast; for example, userCarClassType 2 becomes enum value 1.
			SetCarIcon( carInfo.carName, (CRSystem.eCarClassType)( carInfo.userCarClassType -1 ), carInfo.carIconAtlasName );
		}

		//미션텍스트 보여줌.
		SetMissionVisible( carInfo );
	}

	/// <summary>
	/// Completed missions show the localized completion string with the car's localized name.
	/// Otherwise the text comes from the key "mission" plus the mission number, formatted with the
	/// player total that matches the mission type, or left unformatted when the type has no total
	/// or no mission data is found.
	/// </summary>
	private void SetMissionVisible (CarDynamicData carInfo) {
		//차 클래스 별 미션완료시 "클래스업 조건 완료 : [차량명] " 표시
		if( carInfo.currentClassData.isCompletedUnlockMission ) 
		{
			m_MissionLabel.text = string.Format( Localization.instance.Get("CarShopMissionComplete"),  Localization.instance.Get(carInfo.carName));
		}
		else
		{
			int ment_num = carInfo.currentClassData.carClassUpMission;
			MissionData missionData = MissionDataBase.instance.GetMissionInfo(ment_num);
			if (missionData != null) {
				switch (missionData.carMissionType) {
				case MissionData.eCarMissionType.totalDistance:
					m_MissionLabel.text = string.Format(Localization.instance.Get("mission"+ment_num), PlayerDataBase.instance.playerTotalDistance);
					break;
				case MissionData.eCarMissionType.totalCombo:
					m_MissionLabel.text = string.Format(Localization.instance.Get("mission"+ment_num), PlayerDataBase.instance.playerTotalCombo);
					break;
				case MissionData.eCarMissionType.goldAmt:
					m_MissionLabel.text = string.Format(Localization.instance.Get("mission"+ment_num), PlayerDataBase.instance.playerTotalGold);
					break;
				case MissionData.eCarMissionType.clashRecord:
					m_MissionLabel.text = string.Format(Localization.instance.Get("mission"+ment_num), PlayerDataBase.instance.playerTotalClushCount);
					break;
				default:
					m_MissionLabel.text = Localization.instance.Get("mission"+ment_num);
					break;
				}
			}
			else{
				m_MissionLabel.text = Localization.instance.Get("mission"+ment_num);
			}
		}
	}

	//차아이콘 이미지로 변경.
	public void SetCarIcon(string carName, 
		CRSystem.eCarClassType classType, 
		string atlasName
	){
		//차 에틀라스...
		var strBuilder = new StringBuilder();
		strBuilder.Append(carName);
		strBuilder.Append("_");
		// The car sprite name is the car name, an underscore and the enum member name of the class
		// type; the class icon uses the same member name after a fixed prefix.
		strBuilder.Append(classType.ToString());
		
		m_Sprites[(int)eSprite.CarIcon].atlas = 
		AssetBundleManager.instance.GetResourceUIAtlas(atlasName, atlasName);
		m_Sprites[(int)eSprite.CarIcon].spriteName = strBuilder.ToString();
		
		//클래스 아이콘 이미지 세팅...
		m_Sprites[(int)eSprite.ClassIcon].spriteName = 
		"img_garage_classup_g_"+classType.ToString();
	}


}
