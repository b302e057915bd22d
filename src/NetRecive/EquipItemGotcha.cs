using UnityEngine;

namespace NetRecive
{
	public class EquipItemGotcha : NetReciveData
	{
		public enum eType
		{
			equipItemNoKey,
			equipItemNo,
			equipItemName,
			typeIvalue,
			grade,
			optionNo1,
			optionNo2,
			remainGoldAmt,
			remainTrophyCnt,
			MaxCount,
		};		
		public EquipItemGotcha() {}
		public string equipItemNoKey{				get{ return jsonData.GetString(eType.equipItemNoKey.ToString()); }				}//가차로 얻어낸 장비의 개인별 키
		public int equipItemNo{				get{ return jsonData.GetInt(eType.equipItemNo.ToString()); }				}//가차로 얻어낸 장비의 번호 
		public string equipItemName{				get{ return jsonData.GetString(eType.equipItemName.ToString()); }				}//가차로 얻어낸 장비의 이름 
		/// <summary>
		/// Item type code as sent by the server, 1 for durability and 2 for braking.
		/// </summary>
		public int typeIvalue{				get{ return jsonData.GetInt(eType.typeIvalue.ToString()); }				}//가차로 얻어낸 장비의 타입 1:내구, 2:제동
		public string grade{				get{ return jsonData.GetString(eType.grade.ToString()); }				}//가차로 얻어낸 장비의 2차 등급 
		public int optionNo1{				get{ return jsonData.GetInt(eType.optionNo1.ToString()); }				}//가차로 얻어낸 장비의 옵션         
		public int optionNo2{				get{ return jsonData.GetInt(eType.optionNo2.ToString()); }				}//가차로 얻어낸 장비의 옵션         
		/// <summary>
		/// Gold and trophy balances left after the draw cost is deducted.
		/// </summary>
		public long remainGoldAmt{				get{ return jsonData.GetLong(eType.remainGoldAmt.ToString()); }				}//차감 후 잔액 
		public long remainTrophyCnt{				get{ return jsonData.GetLong(eType.remainTrophyCnt.ToString()); }				}//차감 후 잔액 
		public int itemIndex { get { return equipItemNo; } }
		public string itemSID { get { return equipItemNoKey; } }
		public string itemGrade { get { return grade; } }
		public int subOption1 { get { return optionNo1; } }
		public int subOption2 { get { return optionNo2; } }
		public long credit { get { return remainGoldAmt; } }
		public long trophy { get { return remainTrophyCnt; } }
	}
}
