/*
 * Requests the roulette event setup and reads its cost settings and per-section prizes. Build
 * writes an eventReq object carrying only the token and the account sequence. The reply holds
 * payType and retryQty at top level and a roulleteList array. The indexed readers fetch one field
 * from one entry after CheckArrayIndex accepts the index, and fall back to 0 or an empty string
 * otherwise. The short-named members at the end only forward to these readers.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class RouletteInfo : NetQueryData
	{
		public RouletteInfo()
	    {
            OnSetUp("/event/roulette/info", new NetRecive.RouletteInfo(), eHTTPMethodType.POST);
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
		public void ࢱ() { Build(); }
	}
}

namespace NetRecive
{
   public class RouletteInfo : NetReciveData
   {
       public RouletteInfo()
       {
       }
    	public enum eType
    	{
    		payType,
			retryQty,
			roulleteList,
    		sectionNo,
			presentType,
			presentQty,
    		itemNo,

    		MAXCOUNT
    	}    

       public int payType
       {
           get { return jsonData.GetInt(eType.payType.ToString()); }
       }
    	public int retryQty
    	{
    		get { return jsonData.GetInt( eType.retryQty.ToString() ); }
    	}
       public JSONObject[] roulleteList
       {
           get { return jsonData.GetJSONArray(eType.roulleteList.ToString()); }
       }    	
    
		/// <summary>
		/// Each call re-reads roulleteList from jsonData. An index equal to the list length, such
		/// as 5 for a five-entry list, returns 0 here.
		/// </summary>
		public long sectionNo( int index)
		{
			if (CheckArrayIndex(index) == false)
				return (long)0;
    
			return (long) roulleteList[index].GetLong( eType.sectionNo.ToString() );
		}
		public string presentType( int index)
		{
			if (CheckArrayIndex(index) == false)
				return string.Empty;
    
			return (string) roulleteList[index].GetString( eType.presentType.ToString() );
		}
		public int presentQty( int index)
		{
			if (CheckArrayIndex(index) == false)
				return 0;
    
			return (int) roulleteList[index].GetInt( eType.presentQty.ToString() );
		}
		public int itemNo( int index)
		{
			if (CheckArrayIndex(index) == false)
				return (int)0;
    
			return (int) roulleteList[index].GetInt( eType.itemNo.ToString() );
		}    

	    
		/// <summary>
		/// Accepts an index only when it is below roulleteList.Length. A warning is logged only
		/// when the isDebugLog flag in the Glocalization spec is set.
		/// </summary>
		protected bool CheckArrayIndex( int index)
		{
			if (roulleteList.Length <= index)
			{
				if ( Glocalization.instance.spec.isDebugLog )
					Debug.LogWarning("can not match index");
				return false;
			}
			
			return true;
		}
		
       public JSONObject[] dxx { get { return roulleteList; } }
       public int dxv { get { return payType; } }
       public int bdq(int index) { return presentQty(index); }
       public string ࢣ(int index) { return presentType(index); }
       public int ࡇ(int index) { return itemNo(index); }
   }
}
