/*
 * Builds the POST body that sells one equipment item, identified by its per-user key;
 * NetRecive.EquipItemSell reads back the remaining gold.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace NetQuery
{
	public class EquipItemSell : NetQueryData
	{
		public EquipItemSell()
		{
			setTemplate ("/user/character/equip/buy/", new NetRecive.EquipItemSell(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void	__Build(string _sEquipItemNoKey)
		{
			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("characterReq");
			{
				this.json.WriteObjectStart ();
				Generic_HTTP.PushToken (this.json);
				Generic_HTTP.PushAccuntSeq(this.json);
				this.json.WritePropertyName ("equipItemNoKey");
				this.json.Write (_sEquipItemNoKey);
				this.json.WriteObjectEnd ();
			}
			this.json.WriteObjectEnd ();
			// The key is logged only when Glocalization.instance.spec.isDebugLog is true, and only
			// after the body is complete.
			if(Glocalization.instance.spec.isDebugLog){ UnityEngine.Debug.Log("Item Sell : " + _sEquipItemNoKey);}
		}
		
		public void Build(string _sEquipItemNoKey)
		{
			__Build (_sEquipItemNoKey);
		}
	}
}
