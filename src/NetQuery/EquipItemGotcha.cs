/*
 * Builds the POST body for an equipment draw of a given type inside characterReq, answered by
 * NetRecive.EquipItemGotcha; Build and SetGotchaType both route to __Build.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace NetQuery
{
	public class EquipItemGotcha : NetQueryData
	{
		public EquipItemGotcha()
		{
			setTemplate ("/user/character/equip/gatya/", new NetRecive.EquipItemGotcha(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void	__Build(int _iType)
		{
			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("characterReq");
			{
				this.json.WriteObjectStart ();
				Generic_HTTP.PushToken (this.json);
				Generic_HTTP.PushAccuntSeq(this.json);
				this.json.WritePropertyName ("type");
				// The type is 0-based in the client and sent 1-based, so type 0 goes out as 1, the
				// same value the debug log prints.
				this.json.Write (_iType+1);
				this.json.WriteObjectEnd ();
			}
			this.json.WriteObjectEnd ();
			if(Glocalization.instance.spec.isDebugLog){ UnityEngine.Debug.Log("Gotcha : type " + (_iType+1));}
		}
		public void Build(int _iType)
		{
			__Build (_iType);
		}
		public void SetGotchaType(int _iType) { __Build(_iType); }
	}
}
