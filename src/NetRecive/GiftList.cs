/*
 * Reads the present list reply. presents is the array, and each Get method reads one field from
 * the entry at an index. On an index that CheckList rejects, number getters return 0 and string
 * getters return string.Empty. The lower-case methods and the two count properties at the end are
 * aliases.
 */
using UnityEngine;

namespace NetRecive
{
	public class GiftList : NetReciveData
	{
		public enum eType
		{
			presents,
			presentSeq,	//プレゼントシーケンス
			senderType,	//送信者タイプ
			accountSeq,	//アカウント番号
			presentType,//プレゼント内容
			presentQty,	//プレゼント数量
			acceptableDate,//受け取り期限
			itemNo,		//アイテム番号
			Count,
		};

		public GiftList()
		{
		}
		public JSONObject[] presents
		{
			get { return jsonData.GetJSONArray(eType.presents.ToString()); }
		}
		/// <summary>
		/// Returns 0 when presents is null.
		/// </summary>
		public int presentsCount
		{
			get
			{
				if (presents == null) { return 0; }
				return presents.Length;
			}
		}
		/// <summary>
		/// Returns 0 when the index is out of range, so 0 cannot be told apart from a stored value
		/// of 0.
		/// </summary>
		public long GetPresentSeq(int index)
		{
			if (!CheckList(index)) return 0;
			return presents[index].GetLong(eType.presentSeq.ToString());
		}
		public string GetSenderType(int index)
		{
			if (!CheckList(index)) return string.Empty;
			return presents[index].GetString(eType.senderType.ToString());
		}
		public long GetAccountSeq(int index)
		{
			if (!CheckList(index)) return 0;
			return presents[index].GetLong(eType.accountSeq.ToString());
		}
		public string GetPresentType(int index)
		{
			if (!CheckList(index)) return string.Empty;
			return presents[index].GetString(eType.presentType.ToString());
		}
		public long GetPresentQty(int index)
		{
			if (!CheckList(index)) return 0;
			return presents[index].GetLong(eType.presentQty.ToString());
		}
		public string GetAcceptableDate(int index)
		{
			if (!CheckList(index)) return string.Empty;
			// acceptableDate is returned as the raw string; no date parsing happens here.
			return presents[index].GetString(eType.acceptableDate.ToString());
		}
		public int GetItemNo(int index)
		{
			if (!CheckList(index)) return 0;
			return presents[index].GetInt(eType.itemNo.ToString());
		}
		/// <summary>
		/// Rejects a null array or an index at or past its length, for example index 5 when there
		/// are 5 presents. Unlike the FF reader, it logs nothing.
		/// </summary>
		protected bool CheckList(int index)
		{
			if (presents == null)
			{
				return false;
			}
			if (presents.Length <= index)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// These lower-case methods forward to the Get methods of the same field and share their
		/// fallbacks.
		/// </summary>
		public string senderType(int index)
		{
			return GetSenderType(index);
		}
		public string presentType(int index)
		{
			return GetPresentType(index);
		}
		public string acceptableDate(int index)
		{
			return GetAcceptableDate(index);
		}
		/// <summary>
		/// giftListCount and m_resultCount both return presentsCount, and GetDate returns the same
		/// value as GetAcceptableDate.
		/// </summary>
		public int giftListCount { get { return presentsCount; } }
		public int m_resultCount { get { return presentsCount; } }
		public string GetDate(int index) { return GetAcceptableDate(index); }
	}
}
