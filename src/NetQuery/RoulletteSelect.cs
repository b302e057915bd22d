/*
 * Sends a roulette spin request and reads the single outcome from the reply. Build writes an
 * eventReq object with just the token and the account sequence. The reply is flat: sectionNo,
 * remainTrophyCnt, presentType, presentQty and itemNo are each read by key from jsonData. The
 * short-named properties at the end return those same values.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	//룰렛 플레이 시도
	public class RoulletteSelect : NetQueryData
	{
		public RoulletteSelect()
	    {
            OnSetUp("/event/roulette/select", new NetRecive.RoulletteSelect(), eHTTPMethodType.POST);
	    }
	
		public void Build()
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("eventReq");
			writer.WriteObjectStart();
		
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
		
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void ࢿ() { Build(); }
	}
}

namespace NetRecive
{
   public class RoulletteSelect : NetReciveData
   {
       public RoulletteSelect()
       {
       }
    	/// <summary>
    	/// Each member's ToString is the JSON key looked up in the reply, so the names must match
    	/// the reply's field names; MAXCOUNT is not read.
    	/// </summary>
    	public enum eType
    	{
    		sectionNo,
			remainTrophyCnt,
    		presentType,
			presentQty,
    		itemNo,

    		MAXCOUNT
    	}

		public int sectionNo
		{
			get { return jsonData.GetInt( eType.sectionNo.ToString() ); }
		}
		
		public int remainTrophyCnt
		{
			get { return jsonData.GetInt( eType.remainTrophyCnt.ToString() ); }
		}
		
		public string presentType
		{
			get { return jsonData.GetString( eType.presentType.ToString() ); }
		}
		
		public int presentQty
		{
			get { return jsonData.GetInt( eType.presentQty.ToString() ); }
		}
		
		public int itemNo
		{
			get { return jsonData.GetInt( eType.itemNo.ToString() ); }
		}
       public int dxy { get { return remainTrophyCnt; } }
       public string dxz { get { return presentType; } }
       public int ࢽ { get { return itemNo; } }
       public int ࢂ { get { return presentQty; } }
       public int ࡔ { get { return sectionNo; } }
   }
}
