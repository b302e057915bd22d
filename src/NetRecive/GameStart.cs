/*
 * Reads the game start reply from jsonData: raceValue, the star values, the event flag, the
 * missions id array and the items array. Item fields are read per index through CheckItems. On a
 * failed check, integer getters return 0 and boolean getters return false. Each getter reads
 * jsonData again on every call. The members at the end are aliases that forward to the named
 * properties and methods.
 */
using UnityEngine;

namespace NetRecive
{
	public class GameStart : NetReciveData
	{
		public enum eType
		{
			raceValue,			//レース数値
			isLetterEventOn,	//召喚ポイントイベント開催フラグ
			items,				//アイテム
			itemCode,			//アイテムコード
			itemCount,			//アイテム個数
			autoUse,			//自動使用フラグ
			used,				//使用フラグ
			starCount,			//星の数
			starPercent,		//星の割合。1～3
			missions,			//ゲーム開始で 実績のトリガーになったリスト。クライアントで処理
			MaxCount,
		};

		public GameStart()
		{
		}
		public long raceValue
		{
			get
			{
				return jsonData.GetLong(eType.raceValue.ToString());
			}
		}
		public int starCount
		{
			get
			{
				return jsonData.GetInt(eType.starCount.ToString());
			}
		}
		public int starPercent
		{
			get
			{
				return jsonData.GetInt(eType.starPercent.ToString());
			}
		}
		public int[] missions
		{
			get
			{
				return jsonData.GetIntArray(eType.missions.ToString());
			}
		}
		/// <summary>
		/// Returns 0 when the missions array is null, otherwise its length.
		/// </summary>
		public int missionsCount
		{
			get
			{
				if (missions != null)
				{
					return missions.Length;
				}
				return 0;
			}
		}
		public JSONObject[] items
		{
			get
			{
				return jsonData.GetJSONArray(eType.items.ToString());
			}
		}
		public int itemsCount
		{
			get
			{
				if (items == null)
				{
					return 0;
				}
				return items.Length;
			}
		}
		/// <summary>
		/// Returns 0 on an index that CheckItems rejects. An item code of 0 in the data looks the
		/// same as a rejected index.
		/// </summary>
		public int GetItemCode(int index)
		{
			if (!CheckItems(index))
				return 0;
			return items[index].GetInt(eType.itemCode.ToString());
		}
		public int GetItemCount(int index)
		{
			if (!CheckItems(index))
				return 0;
			return items[index].GetInt(eType.itemCount.ToString());
		}
		public bool GetAutoUse(int index)
		{
			if (!CheckItems(index))
				return false;
			return items[index].GetBoolean(eType.autoUse.ToString());
		}
		public bool GetUsed(int index)
		{
			if (!CheckItems(index))
				return false;
			return items[index].GetBoolean(eType.used.ToString());
		}
		/// <summary>
		/// Fails when the items array is null or the index is at or past its length. With 2 items,
		/// index 2 fails. No warning is logged here.
		/// </summary>
		protected bool CheckItems(int index)
		{
			if (items == null)
			{
				return false;
			}
			if (items.Length <= index)
			{
				return false;
			}
			return true;
		}
		public bool isLetterEventOn
		{
			get
			{
				return jsonData.GetBoolean(eType.isLetterEventOn.ToString());
			}
		}
		/// <summary>
		/// The members from here down only forward: the three single properties go to raceValue,
		/// starCount and starPercent; achievementCount and achievementComplete go to the missions
		/// count and array.
		/// </summary>
		public long dus { get { return raceValue; } }
		public int ࡏ { get { return starCount; } }
		public int duu { get { return starPercent; } }
		public JSONObject[] itemItemIndex { get { return items; } }
		public int lengthItemInfo { get { return itemsCount; } }
		public int GetItemIndex(int index) { return GetItemCode(index); }
		public bool GetAutouse(int index) { return GetAutoUse(index); }
		public int achievementCount { get { return missionsCount; } }
		public int[] achievementComplete { get { return missions; } }
	}
}
