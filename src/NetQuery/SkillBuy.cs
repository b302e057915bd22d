/*
 * Buys a skill for a car and reports the balances that changed. Build sends a skillReq with the
 * token, the account sequence, skillNo and a one-based carNo. In the reply, each balance is paired
 * with an isRemain property that tests through IsExist whether that key is present. The short
 * aliases at the end forward to these properties.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class SkillBuy : NetQueryData
	{
		public SkillBuy()
		{
            OnSetUp("/skill/buy/", new NetRecive.SkillBuy(), eHTTPMethodType.POST);
		}
		public void Build( int skillNo, int carNo )
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("skillReq");
			writer.WriteObjectStart();
		
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
			writer.WritePropertyName("skillNo");
			writer.Write(skillNo);
			writer.WritePropertyName("carNo");
			// carNo is shifted to one-based, so car index 0 is sent as 1, the same as in
			// SkillEquip and SkillUpgrade.
			writer.Write(carNo + 1);
		

			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void SetParam(int skillNo, int carNo) { Build(skillNo, carNo); }
	}
}

namespace NetRecive
{
	public class SkillBuy : NetReciveData
	{
		public SkillBuy()
		{
		}
		
		
	    public bool isRemainGoldAmount
		{
			get { return IsExist(jsonData, eType.remainGoldAmount.ToString());}
		}
		
		
		public bool isRemainTrophyCount
		{
			get { return IsExist(jsonData, eType.remainTrophyCount.ToString());}
		}

    	public long remainGoldAmount {
    		get
    		{
    			return jsonData.GetLong(eType.remainGoldAmount.ToString());
    		}
    	}

    	public long remainTrophyCount {
    		get
    		{
    			return jsonData.GetLong(eType.remainTrophyCount.ToString());
    		}
    	}
		
	
		public enum eType
		{
			remainGoldAmount,
			remainTrophyCount,

			MaxCount
		}
		public bool isGoldChanged { get { return isRemainGoldAmount; } }
		public bool isTrophyChanged { get { return isRemainTrophyCount; } }
		public long gold { get { return remainGoldAmount; } }
		public long trophy { get { return remainTrophyCount; } }
	}
}
