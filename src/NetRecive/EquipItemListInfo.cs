/*
 * Parses the equipment list reply, where each indexed method reads one field of the entry at that
 * position in the equips array. The public names wrap the __ getters, and the Get* members are
 * shorter aliases, for instance GetSID for the item key and GetLv for reinforceLevel.
 */
using UnityEngine;

namespace NetRecive
{
	public class EquipItemListInfo : NetReciveData
	{
		public enum eType
		{
			equips,
			equipItemNokey,
			equipItemNo,
			optionNo1,
			optionNo2,
			reinforceLevel,
			equipItemName,
			saleGoldAmt,
			grade,
			MaxCount,
		}
		public EquipItemListInfo() {}
		public JSONObject[] equips{				get{ return jsonData.GetJSONArray(eType.equips.ToString()); }				}//장비리스트 정보 
		/// <summary>
		/// Returns 0 when equips is null; length forwards to this count.
		/// </summary>
		public int equipsCount{                get{                                                 if (equips != null){return equips.Length;}return 0;}                    }
		/// <summary>
		/// None of the indexed reads check bounds, so the index must lie between 0 and equipsCount
		/// - 1. The key read is equipItemNokey with a lower-case k, and equipItemNo is returned as
		/// stored with no 1-based conversion.
		/// </summary>
		public string __equipItemNokey(int _iIndex){ return equips[_iIndex].GetString (eType.equipItemNokey.ToString ()); } //장비 개인키
		public int equipItemNo(int _iIndex){ return equips[_iIndex].GetInt (eType.equipItemNo.ToString ()); } //장비 번호 
		public int optionNo1(int _iIndex){ return equips[_iIndex].GetInt (eType.optionNo1.ToString ()); } //장비 옵션 1
		public int optionNo2(int _iIndex){ return equips[_iIndex].GetInt (eType.optionNo2.ToString ()); } //장비 옵션 2
		public int reinforceLevel(int _iIndex){ return equips[_iIndex].GetInt (eType.reinforceLevel.ToString ()); } //강화 단계 
		public string __equipItemName(int _iIndex){ return equips[_iIndex].GetString (eType.equipItemName.ToString ()); }//* 장비명 
		public int saleGoldAmt(int _iIndex){ return equips[_iIndex].GetInt (eType.saleGoldAmt.ToString ()); } //* 판매하여 환급받는 골드량 
		public string __grade(int _iIndex){ return equips[_iIndex].GetString (eType.grade.ToString ()); }//* 장비 등급 
		public string equipItemNokey(int index){return __equipItemNokey(index);}
		public string equipItemName(int _iIndex){return __equipItemName(_iIndex);}
		public string grade(int _iIndex){return __grade(_iIndex);}
		public int length { get { return equipsCount; } }
		public int GetIdx(int index) { return equipItemNo(index); }
		public string GetSID(int index) { return equipItemNokey(index); }
		public string GetGrade(int index) { return grade(index); }
		public int GetLv(int index) { return reinforceLevel(index); }
		/// <summary>
		/// GetSubIdx and GetSubIdx2 map to optionNo1 and optionNo2.
		/// </summary>
		public int GetSubIdx(int index) { return optionNo1(index); }
		public int GetSubIdx2(int index) { return optionNo2(index); }
	}
}
