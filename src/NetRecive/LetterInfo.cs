/*
 * Reads the letter event from the NetQuery.LetterInfo response. It has top-level event fields
 * (sequence, in-use flag, completion value, letter list, start and end times) and a rewardList
 * array whose entries hold a step, present code, quantity and received flag. Entries can be read
 * by index through the Get methods or as LetterReward wrappers from letterRewardList. Every read
 * goes back to jsonData, keyed by the eType member's name.
 */
using UnityEngine;


namespace NetRecive
{
	public class LetterInfo : NetReciveData
	{
		public enum eType
		{
			eventSeq,			// int		イベント実施シーケンス
			isEventUse,			// Boolean	イベント使用中フラグ
			completeValue,		// int		完成値

			letterList,			// String	手紙リスト
			startDatetime,		// String	開始日時
			endDatetime,		// String	終了日
			rewardList,			// JSONObject

			// rewardList.
			step,			// 	int		達成ステップ
			presentCd,		// 	String	プレゼントコード
			presentQty,		// 	int		プレゼント数
			isReward,		// 	Boolean	達成報酬受理結果(true:受理した, false:未受理)
		}


		/// <summary>
		/// 達成ステップ.
		/// </summary>
		public JSONObject[] rewardList
		{
			// Each access calls GetJSONArray again, so the indexed getters read it once in
			// validIndex and once for the element.
			get
			{
				return jsonData.GetJSONArray(eType.rewardList.ToString());
			}
		}

		/// <summary>
		/// イベント実施シーケンス.
		/// </summary>
		public int eventSeq
		{
			get
			{
				return jsonData.GetInt(eType.eventSeq.ToString());
			}
		}

		/// <summary>
		/// イベント使用中フラグ.
		/// </summary>
		public bool isEventUse
		{
			get
			{
				return jsonData.GetBoolean(eType.isEventUse.ToString());
			}
		}

		/// <summary>
		/// 完成値.
		/// </summary>
		public int completeValue
		{
			get
			{
				return jsonData.GetInt(eType.completeValue.ToString());
			}
		}

		/// <summary>
		/// 手紙リスト.
		/// </summary>
		public string letterList
		{
			get
			{
				return jsonData.GetString(eType.letterList.ToString());
			}
		}

		/// <summary>
		/// 達成ステップ.
		/// </summary>
		public int GetStep(int index)
		{
			if (!validIndex(index))
			{
				return -1;
			}
			
			return rewardList[index].GetInt(eType.step.ToString());
		}

		/// <summary>
		/// 達成報酬受理結果.
		/// </summary>
		public bool GetIsReward(int index)
		{
			return rewardList[index].GetBoolean(eType.isReward.ToString());
		}

		/// <summary>
		/// Rejects an index at or past rewardList.Length and logs a warning. GetStep and
		/// GetPresentQty then return -1, and GetPresentCd returns an empty string.
		/// </summary>
		protected bool validIndex(int index)
		{
			if (rewardList.Length <= index)
			{
				Debug.LogWarning("RewardList index");
				return false;
			}

			return true;
		}

		/// <summary>
		/// プレゼントコード.
		/// </summary>
		public string GetPresentCd(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}
			return rewardList[index].GetString(eType.presentCd.ToString());
		}

		/// <summary>
		/// プレゼント数.
		/// </summary>
		public int GetPresentQty(int index)
		{
			if (!validIndex(index))
			{
				return -1;
			}
			return rewardList[index].GetInt(eType.presentQty.ToString());
		}

		/// <summary>
		/// 開始日時.
		/// </summary>
		public string startDatetime
		{
			get
			{
				return jsonData.GetString(eType.startDatetime.ToString());
			}
		}

		/// <summary>
		/// 終了日.
		/// </summary>
		public string endDatetime
		{
			get
			{
				return jsonData.GetString(eType.endDatetime.ToString());
			}
		}


		public string presentCd(int index) {
		
			string temp = GetPresentCd (index);

			return temp;
		}
		/// <summary>
		/// These capitalised and differently spelled names forward to the properties above.
		/// </summary>
		public int CompleteValue { get { return completeValue; } }
		public bool IsEventUse { get { return isEventUse; } }
		public string startDateTime { get { return startDatetime; } }
		public string endDateTime { get { return endDatetime; } }
		/// <summary>
		/// Builds a new LetterReward array on every access, one wrapper per rewardList entry.
		/// Array.ConvertAll throws ArgumentNullException if rewardList is null.
		/// </summary>
		public LetterReward[] letterRewardList
		{
			get { return System.Array.ConvertAll(rewardList, reward => new LetterReward(reward)); }
		}

		/// <summary>
		/// Wraps one rewardList entry and keeps the JSONObject reference it was given. Its
		/// properties read fields on each access, using the outer eType names as keys.
		/// </summary>
		public class LetterReward
		{
			readonly JSONObject jsonObj;

			public LetterReward(JSONObject jObj)
			{
				this.jsonObj = jObj;
			}

			public int step { get { return jsonObj.GetInt(eType.step.ToString()); } }
			public int presentQty { get { return jsonObj.GetInt(eType.presentQty.ToString()); } }
			public string presentCd { get { return jsonObj.GetString(eType.presentCd.ToString()); } }
			public bool isReward { get { return jsonObj.GetBoolean(eType.isReward.ToString()); } }
		}
	}
}
