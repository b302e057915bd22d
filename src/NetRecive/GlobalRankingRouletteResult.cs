/*
 * Reads the roulette outcome as top-level fields of the response: points deducted and left, the
 * remaining gold and trophies, what was newly granted, the result sequence, and the prize number
 * and type. Amounts declared long are read with GetLong and the rest with GetInt. Each is keyed by
 * the eType member's name and read again on every access.
 */
using UnityEngine;


namespace NetRecive
{
	public class GlobalRankingRouletteResult : NetReciveData
	{
		public enum eType
		{
			deductPoint,				// int			ランキングポイント減算数
			remainPoint,				// int			残ランキングポイント
			remainGoldAmount,		// int long	残ゴールド
			remainTrophyCount,	// int long	残トロフィー数
			getGold,				// int long	ゴールド新規付与量
			getTrophy,			// int long	トロフィー付与量
			rouletteResultSeq,		// long		ルーレット実行結果シーケンス
			productNo,				// int			景品No
			productType,			// int			景品種別
			Count,
		}

		public long remainGoldAmount
		{
			get
			{
				return jsonData.GetLong(eType.remainGoldAmount.ToString());
			}
		}

		public long remainTrophyCount
		{
			get
			{
				return jsonData.GetLong(eType.remainTrophyCount.ToString());
			}
		}

		public long getGold
		{
			get
			{
				return jsonData.GetLong(eType.getGold.ToString());
			}
		}

		public long getTrophy
		{
			get
			{
				return jsonData.GetLong(eType.getTrophy.ToString());
			}
		}

		public long rouletteResultSeq
		{
			get
			{
				return jsonData.GetLong(eType.rouletteResultSeq.ToString());
			}
		}


		public int deductPoint {

			get
			{
				return jsonData.GetInt(eType.deductPoint.ToString());
			}
		}
		public int remainPoint {

			get
			{
				return jsonData.GetInt(eType.remainPoint.ToString());
			}
		}
		public int productNo {

			get
			{
				return jsonData.GetInt(eType.productNo.ToString());
			}
		}
		public int productType {

			get
			{
				return jsonData.GetInt(eType.productType.ToString());
			}
		}
		/// <summary>
		/// param5 and point both return remainPoint and changeType returns productType. zenny
		/// returns the remaining gold and starDia the remaining trophy count.
		/// </summary>
		public int param5 { get { return remainPoint; } }
		public int point { get { return remainPoint; } }
		public int changeType { get { return productType; } }
		public long zenny { get { return remainGoldAmount; } }
		public long starDia { get { return remainTrophyCount; } }
	}
}
