/*
 * Builds the POST body that equips an item on a driver's slot, answered by NetRecive.EquipItem;
 * Build writes the body directly rather than through a __Build method.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace NetQuery
{
	public class EquipItem : NetQueryData
	{
		public EquipItem()
		{
			setTemplate ("/user/character/equip/", new NetRecive.EquipItem(), NetDispatcher.eHTTPMethodType.POST);
		}
		
		public void	Build(int _iDriverIndex, int _iSlotIndex, string _sEquipItemNoKey, int _iEquipItemNo)
		{
			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("characterReq");
			{
				this.json.WriteObjectStart ();
				Generic_HTTP.PushToken (this.json);
				Generic_HTTP.PushAccuntSeq(this.json);
				// Driver and slot indexes are 0-based on the client and sent 1-based, so driver 0
				// and slot 2 go out as driverNo 1 and slotNo 3; the item key and item number are
				// sent unchanged.
				this.json.WritePropertyName ("driverNo");
				this.json.Write (_iDriverIndex+1);
				this.json.WritePropertyName ("slotNo");
				this.json.Write (_iSlotIndex+1);
				this.json.WritePropertyName ("equipItemNoKey");
				this.json.Write (_sEquipItemNoKey);
				this.json.WritePropertyName ("equipItemNo");
				this.json.Write (_iEquipItemNo);
				this.json.WriteObjectEnd ();
			}
			this.json.WriteObjectEnd ();
		}
	}
}
