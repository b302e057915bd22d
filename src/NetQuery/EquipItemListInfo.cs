/*
 * Builds the POST body requesting the user's equipment list, parsed by
 * NetRecive.EquipItemListInfo. The body is a characterReq object with just the token and the
 * account sequence, and Build and SetRequestData both write it.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
namespace NetQuery
{
	public class EquipItemListInfo : NetQueryData
	{
		public EquipItemListInfo()
		{
			setTemplate ("/user/character/equip/info/", new NetRecive.EquipItemListInfo(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void	__Build()
		{
			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("characterReq");
			{
				this.json.WriteObjectStart ();
				Generic_HTTP.PushToken (this.json);
				Generic_HTTP.PushAccuntSeq(this.json);
				this.json.WriteObjectEnd ();
			}
			this.json.WriteObjectEnd ();
		}
		public void Build()
		{
			__Build ();
		}
		public void SetRequestData() { __Build(); }
	}
}
