/*
 * Parses the dummy user list reply into per-index reads of the dummyUserList array. Several
 * members are alias pairs, for example carName and __carName, or GetImageUrl and GetPictureUrl,
 * which both return the pictureUrl field.
 */
using UnityEngine;

namespace NetRecive
{
	public class DummyUserList : NetReciveData
	{
		public enum eType
		{
			dummyUserList,
			carNo,
			carName,
			score,
			pictureUrl,
			Count,
		}
		public DummyUserList() {
			isCheckNullJson = false;
		}
		public JSONObject[] dummyUserList{				get{ return jsonData.GetJSONArray (eType.dummyUserList.ToString ());}					}
		/// <summary>
		/// Returns 0 when the array is null; length forwards to this count.
		/// </summary>
		public int dummyUserListCount{                get{                                                 if (dummyUserList == null){return 0;}return dummyUserList.Length;}                    }
		/// <summary>
		/// The indexed reads here do no bounds check, so the index must be below
		/// dummyUserListCount. carNo is 1-based in the reply, so 5 reads back as 4.
		/// </summary>
		public int GetCarNo(int index){ return dummyUserList[index].GetInt (eType.carNo.ToString ())-1; }
		public string __carName(int index){ return dummyUserList[index].GetString (eType.carName.ToString ()); }
		public int GetScore(int index){ return dummyUserList[index].GetInt (eType.score.ToString ()); }		
		public string picUrl(int index){ return dummyUserList[index].GetString (eType.pictureUrl.ToString ()); }		

		public string carName(int index){return __carName(index);}
		public string pictureUrl(int index){return picUrl(index);}
		public int length { get { return dummyUserListCount; } }
		public int GetCarIndex(int index) { return GetCarNo(index); }
		/// <summary>
		/// name is read through a literal key that has no eType entry.
		/// </summary>
		public string GetName(int index) { return dummyUserList[index].GetString("name"); }
		public string GetPictureUrl(int index) { return pictureUrl(index); }
		public string GetImageUrl(int index) { return pictureUrl(index); }
	}
}
