/*
 * Reads a reply whose entries sit in an array under the Achievements key, and exposes the entry
 * count and each entry's missionType, cdnNo, missionSeq and targetValue. Each indexed reader calls
 * CheckErrorIndex first and returns an empty string or -1 when the check fails. The aliases at the
 * end forward to these readers.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetRecive
{
    public class RequestIngameFriend : NetReciveData
    {
        public RequestIngameFriend()
        {
        }

		public enum eType
		{
			Achievements,
			missionType,
			cdnNo,
			missionSeq,
			targetValue,
			Count,
		}

		/// <summary>
		/// The array is read from the Achievements key, so the property name and the JSON key
		/// differ.
		/// </summary>
		public JSONObject[] allRequestList {
			get
			{
				return jsonData.GetJSONArray( eType.Achievements.ToString());
			}
		}

		public int MaxCount
		{
			get
			{
				if (allRequestList == null)
					return 0;

				return allRequestList.Length;
			}
		}

		/// <summary>
		/// Passes an index only when it is below the array length. With two entries, index 2 logs a
		/// warning and fails.
		/// </summary>
		protected bool CheckErrorIndex( int index)
		{
			if (allRequestList.Length <= index)
			{
				UnityEngine.Debug.LogWarning("invalid index");
				return false;
			}
			
			return true;
		}
		public string missionType( int index)
		{
			if (CheckErrorIndex(index) == false)
				return string.Empty;

			return allRequestList[index].GetString( eType.missionType.ToString());
		}
		public int cdnNo( int index)
		{
			if (CheckErrorIndex(index) == false)
				return -1;
			
			return allRequestList[index].GetInt( eType.cdnNo.ToString());
		}
		public int missionSeq( int index)
		{
			if (CheckErrorIndex(index) == false)
				return -1;
			
			return allRequestList[index].GetInt( eType.missionSeq.ToString());
		}
		public int targetValue( int index)
		{
			if (CheckErrorIndex(index) == false)
				return -1;
			
			return allRequestList[index].GetInt( eType.targetValue.ToString());
		}
		public int achievement { get { return MaxCount; } }
		public int GetAchivementID(int index) { return missionSeq(index); }
		public string GetMissionType(int index) { return missionType(index); }
		public int GetCDNNumber(int index) { return cdnNo(index); }
		public int GetTargetVal(int index) { return targetValue(index); }
	}
}
