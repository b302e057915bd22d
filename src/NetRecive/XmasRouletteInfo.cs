/*
 * Reads the Christmas roulette status reply: point values and start and end date strings at the
 * top level, plus a roulleteList array. Each element of that array gives a section number, present
 * type, quantity and item number. Indexed readers check the index against the array length and
 * return 0 or an empty string when the check fails.
 */
using UnityEngine;

namespace NetRecive
{
	public class XmasRouletteInfo : NetReciveData
	{
		/// <summary>
		/// Member names are read as JSON keys through ToString, so each must match the server key
		/// exactly. MAXCOUNT is not read.
		/// </summary>
		public enum eType
		{
			usePoint,
			currentPoint,
			startDatetime,
			endDatetime,
			roulleteList,
			sectionNo,
			presentType,
			presentQty,
			itemNo,
			
			MAXCOUNT
		}
		
		public XmasRouletteInfo () : base ()
		{
		}
		
		public int usePoint
		{
			get
			{
				return jsonData.GetInt(eType.usePoint.ToString());
			}
		}
		
		public int currentPoint
		{
			get
			{
				return jsonData.GetInt(eType.currentPoint.ToString());
			}
		}		
		
		/// <summary>
		/// The dates are returned as raw strings, with no parsing here.
		/// </summary>
		public string startDatetime
		{
			get{
				return jsonData.GetString(eType.startDatetime.ToString());
			}
		}		
		
		public string endDatetime
		{
			get{
				return jsonData.GetString(eType.endDatetime.ToString());
			}
		}		

        public JSONObject[] roulleteList
        {
            get{
                return jsonData.GetJSONArray(eType.roulleteList.ToString());
            }
        }

		/// <summary>
		/// Read as long. On a rejected index it falls back to 0, as presentQty and itemNo do.
		/// </summary>
		public long sectionNo(int index)
		{
			if(!TestIndex(index))
			{
				return 0;
			}
			
			return roulleteList[index].GetLong(eType.sectionNo.ToString());
		}
		
		public string presentType(int index)
		{
			if(!TestIndex(index))
			{
				return string.Empty;
			}
			
			return roulleteList[index].GetString(eType.presentType.ToString());
		}
		
		public int presentQty(int index)
		{
			if(!TestIndex(index))
			{
				return 0;
			}
			
			return roulleteList[index].GetInt(eType.presentQty.ToString());
		}
		
		public int itemNo(int argIndex)
		{
			if(!TestIndex(argIndex))
			{
				return 0;
			}
			
			return roulleteList[argIndex].GetInt(eType.itemNo.ToString());
		}
		
		/// <summary>
		/// Example: with 8 entries, index 8 is rejected. The warning is logged only when debug
		/// logging is on, unlike the other parsers here, which always warn.
		/// </summary>
		protected bool TestIndex(int argIndex)
		{
			if(roulleteList.Length <= argIndex)
			{
				if(Glocalization.instance.spec.isDebugLog)
				{
					Debug.LogWarning("can not match index"); 
				}
				return false;
			}
			
			return true;
		}
		/// <summary>
		/// Alternate names that forward unchanged to the readers above.
		/// </summary>
		public int consumeSocks { get { return usePoint; } }
		public int curSocks { get { return currentPoint; } }
		public string startDate { get { return startDatetime; } }
		public string endDate { get { return endDatetime; } }
		public int GetItemCount(int index) { return presentQty(index); }
		public string GetPresentType(int index) { return presentType(index); }
		public int GetItemNo(int index) { return itemNo(index); }
	}
}
