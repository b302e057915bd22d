/*
 * Reads the reward count, and through param1 the remainPoint field, from the ladder reward
 * response.
 */
using UnityEngine;


namespace NetRecive
{
	public class GlobalRankingResult : NetReciveData
	{
		public enum eType
		{
			rewardQuantity,			// int		報酬数
			Count,
		}

		public int rewardQuantity
		{
			get
			{
				return jsonData.GetInt(eType.rewardQuantity.ToString());
			}
		}
		public int param1 { get { return jsonData.GetInt("remainPoint"); } }
	}
}
