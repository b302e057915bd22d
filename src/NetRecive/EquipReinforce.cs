using UnityEngine;

namespace NetRecive
{
	/// <summary>
	/// Parses the reinforce reply: the success flag, the new level, the remaining gold, the
	/// reinforced option, and the rate and cost for the next step. The second group of properties
	/// are aliases, such as result for reinforceFlag and zen for remainGoldAmt.
	/// </summary>
	public class EquipReinforce : NetReciveData
	{
		public enum eType
		{
			reinforcePercent,
			reinforceCost,
			reinforceFlag,
			reinforceLevel,
			remainGoldAmt,			
			optionNo1,			
			MaxCount,
		}
		public EquipReinforce() {}
		/// <summary>
		/// Each property reads jsonData afresh on every access, and nothing is cached;
		/// m_reinforceRate and m_reinforceCost expose these next-step values.
		/// </summary>
		public int reinforcePercent{				get{ return jsonData.GetInt(eType.reinforcePercent.ToString()); }				}//다음차수 강화 확률 
		public int reinforceCost{                 get{ return jsonData.GetInt(eType.reinforceCost.ToString()); }                }//다음차수 강화 비용 
		public bool reinforceFlag{                get{ return jsonData.GetBoolean(eType.reinforceFlag.ToString()); }                }//강화성공 여부 
		public int reinforceLevel{				get{ return jsonData.GetInt(eType.reinforceLevel.ToString()); }				}//강화단계 
		public int remainGoldAmt{				get{ return jsonData.GetInt(eType.remainGoldAmt.ToString()); }				}//차감후 잔액 
		public int optionNo1{				get{ return jsonData.GetInt(eType.optionNo1.ToString()); }				}//강화된 옵션 1
		public int m_reinforceRate { get { return reinforcePercent; } }
		public int m_reinforceCost { get { return reinforceCost; } }
		public bool result { get { return reinforceFlag; } }
		public int reinLv { get { return reinforceLevel; } }
		public int zen { get { return remainGoldAmt; } }
		public int subOptionIndex { get { return optionNo1; } }
	}
}
