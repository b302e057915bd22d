/*
 * Selects a driver character by sending a characterReq holding the token, the account sequence and
 * characterNo. The reply class reads nothing, and SetDriverIndex only forwards to Build.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class SelectDriver : NetQueryData
	{
		public SelectDriver()
		{
            OnSetUp( "/user/character/select/", new NetRecive.SelectDriver(), eHTTPMethodType.POST );
		}
		public void Build( int classIndex )
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("characterReq");
			writer.WriteObjectStart();
		
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
			
		    writer.WritePropertyName("characterNo");
		    // characterNo is one-based on the wire, so classIndex 2 is written as 3.
		    writer.Write(classIndex+1);
        
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void SetDriverIndex(int classIndex) { Build(classIndex); }
	}
}

namespace NetRecive
{
	public class SelectDriver : NetReciveData
	{
		public SelectDriver()
	    {
	    }
	
	
	
		public enum eType
		{
			
			Count
		}
	}
}
