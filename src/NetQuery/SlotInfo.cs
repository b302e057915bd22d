/*
 * Fetches the equipment slots of one driver and reads each slot's fields by index. Build sends a
 * characterReq with the token, the account sequence and a one-based driverNo built from the
 * zero-based class index; SetNo, SlotInfoQuery and new_Slot all forward to it. The reply's slots
 * array is measured through MaxCount, which is 0 when the array is absent. Every indexed reader
 * rejects indices below 0 or at or past MaxCount, logging a warning and returning a fallback
 * value. The many alias members at the end forward to these readers.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
    //운전자의 슬롯정보
    public class SlotInfo : NetQueryData
    {
        public SlotInfo()
        {
            OnSetUp("/user/character/slot/info/", new NetRecive.SlotInfo(), eHTTPMethodType.POST);
		}
		public void Build( int classIndex )
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("characterReq");
			writer.WriteObjectStart();
		
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
			writer.WritePropertyName("driverNo");
			// classIndex 0 is written as driverNo 1, and driverNo subtracts 1 again when reading
			// it back.
			writer.Write(classIndex+1);
			
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
        public void SetNo(int classIndex) { Build(classIndex); }
        public void SlotInfoQuery(int classIndex) { Build(classIndex); }
        public void new_Slot(int classIndex) { Build(classIndex); }
    }
}

namespace NetRecive
{
    public class SlotInfo : NetReciveData
    {
        public SlotInfo()
	    {
	    }
		
	
	
		/// <summary>
		/// Member names are the JSON keys read from each slots entry. The exceptions are slots,
		/// which is the top-level array key, and MaxCount, which is not read.
		/// </summary>
		public enum eType
		{
			slots,
			driverNo,
			slotNo,
			equipItemNo,
			equipItemNoKey,
            reinforce,
            equipItemName,
    		typeIvalue,
    		grade,
    		optionNo1,
    		optionNo2,
			slotOpen,

			MaxCount
		}
		
		
		public JSONObject[] slots
	    {
	        get { return jsonData.GetJSONArray(eType.slots.ToString());}
	    }
	
	    /// <summary>
	    /// Because this is 0 when slots is missing, every indexed reader below takes its fallback
	    /// branch instead of touching the array.
	    /// </summary>
	    public int MaxCount
	    {
	        get
	        {
	            if ( slots != null )
	            {
	                return slots.Length;
	            }
	            return 0;
	        }
	    }
	
		//운전자 번호
		public int driverNo( int index)
		{
			// The stored value is one-based and is shifted down here, so a stored 3 comes back as
			// 2; a rejected index returns -1.
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				return -1;
			}
			
			return slots[index].GetInt( eType.driverNo.ToString()) - 1;            
	    }
    
		//슬롯 번호
		public int slotNo( int index)
		{
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				return -1;
			}
			
			// slotNo is shifted down the same way, so slot 1 on the server reads as 0.
			return slots[index].GetInt( eType.slotNo.ToString()) - 1;
	    }
    
		//장착한 아이템 번호
		public int equipItemNo( int index)
		{
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				return -1;
			}
			
			// Unlike driverNo and slotNo, this value is returned as stored, with no offset.
			return slots[index].GetInt( eType.equipItemNo.ToString());
	    }
		public string equipItemNoKey(int index)
		{
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				// Text readers such as this one fall back to an empty string instead of -1.
				return string.Empty;
			}
			
			return slots[index].GetString( eType.equipItemNoKey.ToString());
	    }

	    public int reinforce(int index)
	    {
	        if (index < 0 || index >= MaxCount)
	        {
	            UnityEngine.Debug.LogWarning("[SlotInfo] Overflow index : " + index);
	            return -1;
	        }

            // reinforce is also returned as stored; callers reach it through GetLv and
            // m_reinforceLV.
            return slots[index].GetInt(eType.reinforce.ToString());
	    }
    
		//장착한 아이템 이름
		public string equipItemName( int index)
		{
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				return string.Empty;
			}
			
			return slots[index].GetString( eType.equipItemName.ToString());
	    }
    
    	//슬롯타입 1:엔진,2:서스펜션,3:타이어,4:무전설
    	public int typeIvalue( int index)
		{
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				return -1;
			}
			
			return slots[index].GetInt( eType.typeIvalue.ToString());
	    }
    
    	//슬롯 등급   M:마스터F:F클래스	
    	public string grade( int index)
		{
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				return string.Empty;
			}
			
			return slots[index].GetString( eType.grade.ToString());
	    }
    
    	//효과 번호 1	
    	public int optionNo1( int index)
		{
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				return -1;
			}
			
			return slots[index].GetInt( eType.optionNo1.ToString());
	    }
    
    	//효과 번호 2
    	public int optionNo2( int index)
		{
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				return -1;
			}
			
			return slots[index].GetInt( eType.optionNo2.ToString());
	    }
    
		//슬롯개방여부
		public bool slotOpen( int index)
		{
			// A rejected index reads as a closed slot, false.
			if ( index < 0 || index >= MaxCount)
			{
				UnityEngine.Debug.LogWarning( "[SlotInfo] Overflow index : " + index);
				return false;
			}
			
			return slots[index].GetBoolean( eType.slotOpen.ToString());
	    }
        /// <summary>
        /// Each pair of aliases below calls the same reader. For example, GetIdx and m_slotno both
        /// return slotNo, which is already shifted to zero-based.
        /// </summary>
        public int Count { get { return MaxCount; } }
        public int length { get { return MaxCount; } }
        public int GetIdx(int index) { return slotNo(index); }
        public int m_slotno(int index) { return slotNo(index); }
        public bool GetSlot(int index) { return slotOpen(index); }
        public bool m_slotstate(int index) { return slotOpen(index); }
        public int GetSlotData(int index) { return equipItemNo(index); }
        public int m_itemindex(int index) { return equipItemNo(index); }
        public string GetSID(int index) { return equipItemNoKey(index); }
        public string m_Sid(int index) { return equipItemNoKey(index); }
        public int GetLv(int index) { return reinforce(index); }
        public int m_reinforceLV(int index) { return reinforce(index); }
        public string GetGrade(int index) { return grade(index); }
        public string m_Grade(int index) { return grade(index); }
        /// <summary>
        /// GetIDx returns the item name string, not a number.
        /// </summary>
        public string GetIDx(int index) { return equipItemName(index); }
        public string m_itemname(int index) { return equipItemName(index); }
        public int GetSubIdx(int index) { return optionNo1(index); }
        public int m_option_1(int index) { return optionNo1(index); }
        public int GetSubIdx2(int index) { return optionNo2(index); }
        public int m_option_2(int index) { return optionNo2(index); }
    }
}
