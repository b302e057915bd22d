/*
 * Fills the global ranking class table. For each class type from LEGEND to IRON, SetClassData
 * reads that class's data from GlobalRankingDataBase.instance and writes a localized rate range
 * and weekly reward into the labels at that enum's index. SetStaticObjectData then sets twenty
 * grade names and mark sprites from fixed keys, with the same key serving as both localization key
 * and sprite name. The label arrays in the prefab must be ordered by enum value.
 */
using UnityEngine;

public class UIGlobalRankingInfoMain : MonoBehaviour
{
	public UILabel[] classLabel;
	public UISprite[] markSprite;
	public UILabel[] totalScoreLabel;
	public UILabel[] weeklyRewardLabel;
	
	public void Init(GlobalRankingDataBase globalRankingDB)
	{
		SetInfoLabel();
		SetStaticObjectData();
	}
	
	private void SetInfoLabel()
	{
		// The loop steps through integer values, so it covers every enum member whose value lies
		// between LEGEND and IRON inclusive; if LEGEND's value were larger than IRON's, it would
		// run zero times.
		for (int i = (int)GlobalRankingDefine.eClassType.GLOBAL_RANK_CLASS_TYPE_LEGEND; i <= (int)GlobalRankingDefine.eClassType.GLOBAL_RANK_CLASS_TYPE_IRON; i++)
		{
			SetClassData( (GlobalRankingDefine.eClassType)i );
		}
	}
	
	
	private void SetClassData(GlobalRankingDefine.eClassType eClassType)
	{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("SetGlassData in");
		
		// A class whose value is past the end of either array is skipped without an error; for
		// example, with 10 labels, a class valued 12 is left unset.
		if(totalScoreLabel.Length <= (int)eClassType)
			return;
		
		if(weeklyRewardLabel.Length <= (int)eClassType)
			return;
			
		
		string strValue = string.Empty;
		GlobalRankingClassData classData = GlobalRankingDataBase.instance.GetClassData(eClassType);
		
		// The legend tier formats only m_EndRate, while every other tier passes m_StartRate and
		// m_EndRate as the first and second arguments of GlobalRanking_Reward.
		if (eClassType == GlobalRankingDefine.eClassType.GLOBAL_RANK_CLASS_TYPE_LEGEND)
		{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log( "*************************************************************** // classData.m_EndRate : " + classData.m_EndRate);
			strValue = string.Format(Localization.instance.Get("GlobalRanking_Reward_Legend"), classData.m_EndRate);
		}
		else
		{
			strValue = string.Format(Localization.instance.Get("GlobalRanking_Reward"), classData.m_StartRate, classData.m_EndRate);
		}
		
		
		// The rate type name is appended after the formatted text rather than passed into the
		// format.
		totalScoreLabel[(int)eClassType].text = strValue + classData.m_RateTypeName;
		
		// The reward text is the localized m_RewardQuantity followed by m_RewardTypeName.
		strValue = string.Format(Localization.instance.Get("GlobalRanking_PointValue"), classData.m_RewardQuantity);
		weeklyRewardLabel[(int)eClassType].text = strValue + classData.m_RewardTypeName;
	}
	
	private void SetStaticObjectData()
	{
		if(Glocalization.instance.spec.isDebugLog != false)
			Debug.Log("SetStaticObjectData in");
				
		// Each key below is used twice: it is looked up through Localization for the grade name,
		// and it is set directly as the sprite name, so the sprites must carry exactly these
		// names.
		string strValue_0 = "GlobalRanking_Grade_Legend_S";
		string strValue_1 = "GlobalRanking_Grade_Legend_A";
		string strValue_2 = "GlobalRanking_Grade_Legend_B";
		string strValue_3 = "GlobalRanking_Grade_Legend_C";
		
		string strValue_4 = "GlobalRanking_Grade_Diamond_A";
		string strValue_5 = "GlobalRanking_Grade_Diamond_B";
		string strValue_6 = "GlobalRanking_Grade_Diamond_C";
		
		string strValue_7 = "GlobalRanking_Grade_Platinum_A";
		string strValue_8 = "GlobalRanking_Grade_Platinum_B";
		string strValue_9 = "GlobalRanking_Grade_Platinum_C";
		
		string strValue_10 = "GlobalRanking_Grade_Gold_A";
		string strValue_11 = "GlobalRanking_Grade_Gold_B";
		string strValue_12 = "GlobalRanking_Grade_Gold_C";
		
		string strValue_13 = "GlobalRanking_Grade_Silver_A";
		string strValue_14 = "GlobalRanking_Grade_Silver_B";
		string strValue_15 = "GlobalRanking_Grade_Silver_C";
		
		string strValue_16 = "GlobalRanking_Grade_Bronze_A";
		string strValue_17 = "GlobalRanking_Grade_Bronze_B";
		string strValue_18 = "GlobalRanking_Grade_Bronze_C";
		
		string strValue_19 = "GlobalRanking_Grade_Iron";
		
		// classLabel and markSprite must each hold at least twenty entries, because indexes 0 to
		// 19 are written without the length check that SetClassData makes.
		classLabel[0].text = Localization.instance.Get(strValue_0);
		classLabel[1].text = Localization.instance.Get(strValue_1);
		classLabel[2].text = Localization.instance.Get(strValue_2);
		classLabel[3].text = Localization.instance.Get(strValue_3);
		
		classLabel[4].text = Localization.instance.Get(strValue_4);
		classLabel[5].text = Localization.instance.Get(strValue_5);
		classLabel[6].text = Localization.instance.Get(strValue_6);
		
		classLabel[7].text = Localization.instance.Get(strValue_7);
		classLabel[8].text = Localization.instance.Get(strValue_8);
		classLabel[9].text = Localization.instance.Get(strValue_9);
		
		classLabel[10].text = Localization.instance.Get(strValue_10);
		classLabel[11].text = Localization.instance.Get(strValue_11);
		classLabel[12].text = Localization.instance.Get(strValue_12);
		
		classLabel[13].text = Localization.instance.Get(strValue_13);
		classLabel[14].text = Localization.instance.Get(strValue_14);
		classLabel[15].text = Localization.instance.Get(strValue_15);
		
		classLabel[16].text = Localization.instance.Get(strValue_16);
		classLabel[17].text = Localization.instance.Get(strValue_17);
		classLabel[18].text = Localization.instance.Get(strValue_18);
		
		classLabel[19].text = Localization.instance.Get(strValue_19);
		
		markSprite[0].spriteName = strValue_0;
		markSprite[1].spriteName = strValue_1;
		markSprite[2].spriteName = strValue_2;
		markSprite[3].spriteName = strValue_3;
		              
						markSprite[4].spriteName = strValue_4;    
						markSprite[5].spriteName = strValue_5;    
						markSprite[6].spriteName = strValue_6;    
						                                          
						markSprite[7].spriteName = strValue_7;    
						markSprite[8].spriteName = strValue_8;    
						markSprite[9].spriteName = strValue_9;    
						                                          
						markSprite[10].spriteName = strValue_10;  
						markSprite[11].spriteName = strValue_11;  
						markSprite[12].spriteName = strValue_12;  
						                                          
						markSprite[13].spriteName = strValue_13;  
						markSprite[14].spriteName = strValue_14;  
						markSprite[15].spriteName = strValue_15; 
						                                          
						markSprite[16].spriteName = strValue_16;  
						markSprite[17].spriteName = strValue_17;  
						markSprite[18].spriteName = strValue_18; 
						                                          
						markSprite[19].spriteName = strValue_19;

		// The loop runs over markSprite.Length, so any sprites past index 19 are resized too, even
		// though they keep their prefab names.
		for(int i = 0; i < markSprite.Length; i++)
			markSprite[i].MakePixelPerfect();
	}
}
