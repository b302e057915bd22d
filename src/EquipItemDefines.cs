/*
 * Holds the enums that describe equipment items: grade, main and sub option kinds, option count,
 * value unit, skill type and gacha type. It also has helpers that convert between those enums and
 * strings. The nested StrToEnum parsers compare each member's ToString() to the input string,
 * exactly and case-sensitively, and return the enum's count member when nothing matches. The
 * Get...Code methods go the other way and build a key by putting a fixed prefix before the member
 * name. Renaming any member therefore changes both what parses and which key is produced.
 */
using UnityEngine;

public class EquipItemDefines 
{

	/// <summary>
	/// GetItemGrade loops over S, A, B and C as values 0 to 3. MAX_COUNT_GRADE is both the loop
	/// bound and the result when nothing matches.
	/// </summary>
	public enum eItemGrade
	{
		S = 0,
		A,
		B,
		C,
		MAX_COUNT_GRADE,
	}

	// メインオプション種別
	public enum eMainOptionType
	{
		// バトルスキルレベル1（エリートスキルレベル1）
		BladeWheel = 0,						// BW：ブレードホイールレベル1
		BladeWheel_Duration,				// BWD：ブレードホイール効果時間（秒）

		BullHornBumper,						// BB：ブルホーンバンパーレベル1
		BullHornBumper_Duration,			// BBD：ブルホーンバンパー効果時間（秒）

		ChaChaCombo,						// CC：チャチャコンボレベル1
		ChaChaCombo_Duration,				// CCD：チャチャコンボ効果時間

		HyperBooster,						// HB：ハイパーブースターレベル1
		HyperBooster_Speedval,				// HBS：ハイパーブースター時の速度（ｍ／秒）

		MoneyScore,							// MS：ゴールド効果UPレベル1
		MoneyScore_Duration,				// MSD：ゴールド効果UP効果時間（秒）

		AddWeight,							// AW：アブフィギュアレベル1
		AddWeight_Duration,					// AWD：アブフィギュア効果時間（秒）

		// ガチャ専用効果
		MachineGun,							// MG：マシンガンレベル（X）
		RocketDamage,						// RD：ロケットレベル（X）

		/// <summary>
		/// MAX_COUNT is 14. It is both the loop bound and the no-match result in GetMainOptionType,
		/// and Max is an alias with the same value.
		/// </summary>
		MAX_COUNT,
		Max = MAX_COUNT,
	}

	// オプションの数
	public enum eOptionCount
	{
		Option_1 = 0,		// 1つオプション

		Option_2,			// 2つオプション

		MAX_COUNT
	}

	// サブオプションの種別
	public enum eSubOptionType
	{
		// パフォーマンスアップ（ステータスアップ）★10種
		RivalScore = 0,		//	RV：レースボーナスUP　RVソケットレベル1
		DriveScore,			//	DV：ドリフトボーナスUP　DVソケットレベル1
		ChaChaScore,		//	CV：チャチャボーナスUP　CVソケットレベル1
		GoldScore,			//	GV：ゴールドボーナスUP　GVソケットレベル1
		CrashReduce,		//	CR：クラッシュダメージ防止（威力減少）　CRソケットレベル1
		LastCha,			//	LC：ラストチャレンジィ発動時の性能向上　LCソケットレベル1
		ItemAddTime,		//	IA：エリートスキル効果時間延長（50～100％） IAソケットレベル1
		AddLimitSpeed,		//	AL：セーフティーゾーン時の限界速度アップ ALソケットレベル1
		FrontSensor,		//	FD：衝突予測程度      FDソケットレベル1
		AccelerateTime,		//	AT：ストレートアクセル時間延長（加速時間延長） ATソケットレベル1

		// バトルスキルLV2 ★（エリートスキルレベル2）6種
		AddBumper,			//	AB：アウトレンジャーレベル
		BumperRateUp,		//	BBR：ブルホーンバンパー効果時間延長（50～100％延長）　BBRソケットレベル1
		ShadowRateUp,		//	ASR：アダムシャドウ効果時間延長　ASRソケットレベル1
		MagnetRateUp,		//	AMR：アースマーシュ効果時間延長　AMRソケットレベル1
		BoosterRateUp,		//	HBR：ハイパーブースター効果時間延長（50～100％延長）　HBRソケットレベル1
		CollScale,			//	CS:車体サイズ

		/// <summary>
		/// MAX_COUNT is 16, after the ten performance options and the six skill options.
		/// GetSubOptionType uses it as its loop bound and as its no-match result.
		/// </summary>
		MAX_COUNT,
		Max = MAX_COUNT,
	}

	public enum eUnitType
	{
		None = 0,
		Rate,		// 増加率
		Second,		// 秒数
		Count,		// 回数
		MaxCount,
	}
	


	////////////////////////////////////////////////////////////////////////////
	public enum eSkillType
	{
		Passive = 0,
		Active,
		MaxCount,
		/// <summary>
		/// ACTIVE_EVENT comes after MaxCount and has the value 3. GetSkillType's loop stops before
		/// it, so the string "ACTIVE_EVENT" parses to MaxCount.
		/// </summary>
		ACTIVE_EVENT,
	}

	public enum eGotchaType
	{ 
		GoldGotcha = 0,
		PremiumGotcha,

		MAX_COUNT,
		
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////////////////////////////
	public class StrToEnum
	{
		/// <summary>
		/// Tries the grades in value order and returns the first whose name equals str, so "A"
		/// gives eItemGrade.A. There is no null guard, but null or empty input matches nothing and
		/// returns MAX_COUNT_GRADE.
		/// </summary>
		public static eItemGrade GetItemGrade( string str )
		{
			// Grade Name はscvなので文字列の一致で確認する。

			// S,A,B,C の順だと仮定しているので注意！
			for( int i = 0; i < (int)eItemGrade.MAX_COUNT_GRADE; i++ )
			{
				eItemGrade eGrade = (eItemGrade)i;

				if( eGrade.ToString() == str )
					return eGrade;
			}


			return eItemGrade.MAX_COUNT_GRADE;
		}
		public static eMainOptionType GetMainOptionType( string str )
		{
			// Null or empty input returns the same MAX_COUNT value as a name that does not match.
			if( null == str  || string.Empty == str  )
				return eMainOptionType.MAX_COUNT;

			for( int i = 0; i < (int)eMainOptionType.MAX_COUNT; i++ )
			{
				eMainOptionType eIndex = (eMainOptionType)i;

				if( eIndex.ToString() == str )
					return eIndex;
			}

			return eMainOptionType.MAX_COUNT;
		}
		public static eSkillType GetSkillType( string str )
		{
			if( null == str  || string.Empty == str  )
				return eSkillType.MaxCount;

			for( int i = 0; i < (int)eSkillType.MaxCount; i++ )
			{
				eSkillType eIndex = (eSkillType)i;

				if( eIndex.ToString() == str )
					return eIndex;
			}

			return eSkillType.MaxCount;
		}
		public static eSubOptionType GetSubOptionType( string str )
		{
			if( null == str  || string.Empty == str  )
				return eSubOptionType.MAX_COUNT;

			for( int i = 0; i < (int)eSubOptionType.MAX_COUNT; i++ )
			{
				eSubOptionType eIndex = (eSubOptionType)i;

				if( eIndex.ToString() == str )
					return eIndex;
			}

			return eSubOptionType.MAX_COUNT;
		}
		/// <summary>
		/// Blank input returns None, while an unknown name returns MaxCount, so the two cases can
		/// be told apart. The string "None" also parses to None.
		/// </summary>
		public static eUnitType GetUnitType( string str )
		{
			if( null == str  || string.Empty == str  )
				return eUnitType.None;

			for( int i = 0; i < (int)eUnitType.MaxCount; i++ )
			{
				eUnitType eIndex = (eUnitType)i;

				if( eIndex.ToString() == str )
					return eIndex;
			}

			return eUnitType.MaxCount;
		}
	}

	/// <summary>
	/// Adds the member name after "ItemUnitType_", so eUnitType.Second becomes
	/// "ItemUnitType_Second".
	/// </summary>
	public static string GetUnitCode( eUnitType eType )
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		sb.Append("ItemUnitType_");
		sb.Append( eType.ToString() );

		return sb.ToString();
	}
	/// <summary>
	/// Same pattern with the prefix "MainOptionName_", so HyperBooster_Speedval gives
	/// "MainOptionName_HyperBooster_Speedval".
	/// </summary>
	public static string GetMainOptionNameCode(eMainOptionType eType )
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		sb.Append("MainOptionName_");
		sb.Append( eType.ToString() );

		return sb.ToString();
	}

	/// <summary>
	/// Description version of GetMainOptionNameCode, built with the prefix "MainOptionDesc_".
	/// </summary>
	public static string GetMainOptionDescriptionCode( eMainOptionType eType )
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		sb.Append("MainOptionDesc_");
		sb.Append( eType.ToString() );

		return sb.ToString();
	}
};
