/*
 * Builds the POST body for buying a character equipment slot. Both the driver and the slot are
 * sent as one-based numbers. When the localization spec enables debug logs, it logs the two
 * zero-based inputs.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BuyEquipSlot : NetQueryData {

		public BuyEquipSlot() {
			Init("/user/character/slot/buy/", new NetRecive.BuyEquipSlot(), eHTTPMethodType.POST);
		}
		public void Build(int driverNo, int slotNo) {
			writer.WriteObjectStart();

			writer.WritePropertyName("characterReq");
			{
				writer.WriteObjectStart();

				// push base data
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("driverNo");
				// Both values shift by one, so driverNo 0 and slotNo 2 are sent as 1 and 3.
				writer.Write(driverNo + 1);

				writer.WritePropertyName("slotNo");
				writer.Write(slotNo + 1);
				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();

			if (Glocalization.instance.spec.isDebugLog) {
				UnityEngine.Debug.Log("buy slot : " + driverNo + ", " + slotNo);
			}
		}
        public void Add(int driverNo, int slotNo) { Build(driverNo, slotNo); }
    }
}
