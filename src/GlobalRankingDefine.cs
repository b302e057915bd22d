/*
 * Lists the ranking classes from Legend_S (0) down to Iron (19), with Unknown at -1 for server
 * class number 0. Also defines the class-move outcomes and the kinds of prize gacha. The aliases
 * at the end reuse existing values; for example, Bronze equals Bronze_A.
 */
using UnityEngine;

public class GlobalRankingDefine 
{

	// クラスのNo

	public enum eClassType
	{
		Unknown = -1, 

		Legend_S = 0,
		Legend_A,
		Legend_B,
		Legend_C,

		Diamond_A,
		Diamond_B,
		Diamond_C,

		Platinum_A,
		Platinum_B,
		Platinum_C,

		Gold_A,
		Gold_B,
		Gold_C,

		Silver_A,
		Silver_B,
		Silver_C,

		Bronze_A,
		Bronze_B,
		Bronze_C,

		Iron, 

		//最大
		MaxCount,

		GLOBAL_RANK_CLASS_TYPE_LEGEND = Legend_S,
		GLOBAL_RANK_CLASS_TYPE_IRON = Iron,
		Bronze = Bronze_A,

	};
	
	// クラスの移動
	public enum eMoveClassType
	{
		UpgadeUser = 0,
		DegradeUser,
		NormalUser,
	
		MaxCount,
	};


	// ガチャの種別
	public enum eRouletteType
	{
		SpecialGotya = 0,
		NormalGotya,
		Trade,

		MaxCount,
	};

};
