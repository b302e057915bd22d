/*
 * Reads the player's ladder ranking reply from jsonData. Each value is read with its enum member
 * name as the key. Both rank rates and resetTime come back as strings, while round, class, group
 * and points come back as ints. The properties at the end are aliases, for example myRankPercent
 * for myLadderRate.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingCommon : NetReciveData
	{
		public enum eType
		{
			ladderRoundNumber,		//ランキング週数
			myLadderRate,			//ユーザランキング順位
			ladderClassNo,			//ユーザランキングクラス番号
			ladderGroupNo,			//ユーザランキンググループ番号
			myPoint,				//ランキングポイント
			lastWeekMyLadderRate,	//1週間前順位
			lastWeekLadderClassNo,	//1週間前クラス
			lastWeekLadderGroupNo,	//1週間前グループ
			resetTime,				// String	yyyyMMddHHmm
			Count,
		};

		public GlobalRankingCommon()
		{
		}

		public int ladderRoundNumber
		{
			get
			{
				return jsonData.GetInt(eType.ladderRoundNumber.ToString());
			}
		}

		/// <summary>
		/// Read as a string, not a number, so callers must convert it themselves.
		/// </summary>
		public string myLadderRate
		{
			get
			{
				return jsonData.GetString(eType.myLadderRate.ToString());
			}
		}

		public int ladderClassNo
		{
			get
			{
				return jsonData.GetInt(eType.ladderClassNo.ToString());
			}
		}

		public int ladderGroupNo
		{
			get
			{
				return jsonData.GetInt(eType.ladderGroupNo.ToString());
			}
		}

		public int myPoint
		{
			get
			{
				return jsonData.GetInt(eType.myPoint.ToString());
			}
		}

		public string lastWeekMyLadderRate
		{
			get
			{
				return jsonData.GetString(eType.lastWeekMyLadderRate.ToString());
			}
		}

		public int lastWeekLadderClassNo
		{
			get
			{
				return jsonData.GetInt(eType.lastWeekLadderClassNo.ToString());
			}
		}

		public int lastWeekLadderGroupNo
		{
			get
			{
				return jsonData.GetInt(eType.lastWeekLadderGroupNo.ToString());
			}
		}
		/// <summary>
		/// Returned unparsed. Per the enum note it has minutes but no seconds, unlike the 14-digit
		/// time sent by NetQuery.FF.
		/// </summary>
		public string resetTime
		{
			get
			{
				return jsonData.GetString(eType.resetTime.ToString());
			}
		}
		/// <summary>
		/// Each alias forwards to one property: classNo to ladderClassNo, groupNum to
		/// ladderGroupNo, myCurrentPoint to myPoint, and the lastWeek ones to their lastWeek
		/// counterparts.
		/// </summary>
		public int classNo { get { return ladderClassNo; } }
		public int groupNum { get { return ladderGroupNo; } }
		public string myRankPercent { get { return myLadderRate; } }
		public int myCurrentPoint { get { return myPoint; } }
		public string lastWeekMyRankPercent { get { return lastWeekMyLadderRate; } }
		public int lastWeekMyClassNo { get { return lastWeekLadderClassNo; } }
		public int lastWeekMyGroupNo { get { return lastWeekLadderGroupNo; } }
	}
}
