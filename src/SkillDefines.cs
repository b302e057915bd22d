/*
 * Defines the skill enums and converts their members to and from strings. The Get...Code methods
 * build lookup keys by joining a fixed prefix with the member name. StrToEnum maps a name back by
 * checking each value below MaxCount and comparing its ToString text. In each enum MaxCount ends
 * the list, and the parsers return it when nothing matches.
 */
using System;
using System.Text;

public class SkillDefines
{
	/// <summary>
	/// A static field, not a constant, so its value can be changed at run time.
	/// </summary>
	public static int ms_AddtionSkillMaxCount = 3;
	
    #region Type define

    public enum eSkillType
    {
        Passive = 0,
        Active,

        MaxCount
    }

    public enum eSlotType
    {
        Origin = 0,
        Addtion,
        Other,

        MaxCount,
        /// <summary>
        /// Shares value 0 with Origin. Two names on one value give a single ToString result, so
        /// GetSlotTypeCode returns the same key for both, and GetSlotType can match only one of
        /// "Origin" and "Engine".
        /// </summary>
        Engine = Origin
    }

	public enum eUnitType
	{
		None = 0,
		Rate,
		Second,					// 초
		Count,
		
		MaxCount
	}

    public enum eAbilityType
    {
        SubOilCount = 0,
		OilConsumeFactor,
		AccelAddFactor,
		SlashKeepFactor,
		CrashPenaltyFactor,
		FrontSensorFactor,
		BumperCount,
		LimitBumperCount,
		ItemKeepDuration,
		LastNitroDuration,
		MagnetLength,
		GoldGainFactor,
		ItemGetBumperRate,
		ItemGetMagnetRate,
		ItemGetShadowRate,
		ItemGetNitroRate,
		JewelComboDefence,
		MaxSpeedFactor,
		MiniScaleFactor,
		HandlingFactor,
		ChargeBumperDuration,
		
		AddTotalScoreMin,
		AddTotalScoreMax,
		AddSkillLevel,
		AddMaxSpeedFactor,

        MaxCount
    }

	/// <summary>
	/// For example, Second gives "SkillUnitType_Second".
	/// </summary>
	static public string GetUnitCode( eUnitType eType )
	{
		StringBuilder	stringBuilder = new StringBuilder();
		stringBuilder.Append("SkillUnitType_");
		stringBuilder.Append( eType.ToString() );

		return stringBuilder.ToString();
	}

	/// <summary>
	/// For example, MagnetLength gives "SkillAbilityDesc_MagnetLength".
	/// </summary>
	static public string GetAbilityDescriptionCode( eAbilityType eType )
	{
		StringBuilder	stringBuilder = new StringBuilder();
		stringBuilder.Append("SkillAbilityDesc_");
		stringBuilder.Append( eType.ToString() );

		return stringBuilder.ToString();
	}

	static public string GetSlotTypeCode( eSlotType eType )
	{
		StringBuilder	stringBuilder = new StringBuilder();
		stringBuilder.Append("SkillSlotType_");
		stringBuilder.Append( eType.ToString() );

		return stringBuilder.ToString();
	}
    #endregion Type define

    #region StrToEnum

    public class StrToEnum
    {
        public static eSkillType GetSkillType( string str )
        {
            for( int i = 0; i < (int)eSkillType.MaxCount; i++ )
            {
                // Exact, case-sensitive match on the member name; "active" or "Active " returns
                // MaxCount.
                if( ((eSkillType)i).ToString() == str )
                    return (eSkillType)i;
            }

            return eSkillType.MaxCount;
        }

		public static eSlotType GetSlotType( string str )
		{
			for( int i = 0; i < (int)eSlotType.MaxCount; i++ )
			{
				if( ((eSlotType)i).ToString() == str )
					return (eSlotType)i;
			}

			return eSlotType.MaxCount;
		}
		
        public static eAbilityType GetAbilityType( string str )
        {
            for( int i = 0; i < (int)eAbilityType.MaxCount; i++ )
            {
                if( ((eAbilityType)i).ToString() == str )
                    return (eAbilityType)i;
            }

            return eAbilityType.MaxCount;
        }

		public static eUnitType GetUnitType( string str )
		{
			// Null or empty text means no unit and returns None. The other parsers return MaxCount
			// for such input.
			if( str == null || str == string.Empty )
				return eUnitType.None;
			
			for ( int i = 0; i < (int)eUnitType.MaxCount; i ++ )
			{
				if ( ((eUnitType)i).ToString() == str )
					return (eUnitType)i;	
			}
				
			return eUnitType.MaxCount;
		}
    }

    #endregion StrToEnum
}
