/*
 * Sends a characterReq for a random driver choice with the token, the account sequence, a
 * one-based characterNo and an equip flag. The matching reply class reads no fields, and SetData
 * only forwards to Build.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class SelectRandomDriver : NetQueryData
    {
		public SelectRandomDriver()
		{
            OnSetUp( "/user/character/random/select/", new NetRecive.SelectRandomDriver(), eHTTPMethodType.POST );
		}
		
		public void Build( int classIndex, bool _isEquip )
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("characterReq");
			writer.WriteObjectStart();
		
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
			
		    writer.WritePropertyName("characterNo");
		    writer.Write(classIndex+1);
		    writer.WritePropertyName("equip");
		    // The bool is written as a JSON boolean, unlike SkillEquip, which sends the strings Y
		    // or N.
		    writer.Write(_isEquip);
        
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void SetData(int classIndex, bool _isEquip) { Build(classIndex, _isEquip); }
	}
}

namespace NetRecive
{
	public class SelectRandomDriver : NetReciveData
    {
		public SelectRandomDriver()
	    {
	    }
	
	
	
		public enum eType
		{
			
			MaxCount
		}
	}
}
