/*
 * Builds the POST body that registers a purchase. It writes purchaseReq with the token, the
 * account sequence, the store item id and the platform user id, then fixed store type, user type,
 * game code, country and language values. The transactionId in the reply is exposed by
 * NetRecive.Packet_BillingRavenRegist.
 */
namespace NetQuery {
    using static NetDispatcher;
    using LitJson;
    using UnityEngine;

    public class Packet_BillingRavenRegist : NetQueryData {

        public Packet_BillingRavenRegist() {
            Init("/billing/regist", new NetRecive.Packet_BillingRavenRegist(), eHTTPMethodType.POST);
        }
        public void Build(string itemID) {
            writer.WriteObjectStart();

            writer.WritePropertyName("purchaseReq");
            {
                writer.WriteObjectStart();

                // push base data
                Generic_HTTP.PushToken(writer);
                Generic_HTTP.PushAccuntSeq(writer);

                writer.WritePropertyName("itemId");
                writer.Write(itemID);

                writer.WritePropertyName("cn");
                writer.Write(SocialPlatformDataBase.instance.userData.userID);

                writer.WritePropertyName("storeType");
                writer.Write("googleplay");

                writer.WritePropertyName("userType");
                writer.Write("fenreto");

                writer.WritePropertyName("gameCode");
                writer.Write("chachachaf");

                writer.WritePropertyName("country");
                writer.Write("US");

                writer.WritePropertyName("language");
                writer.Write("en-us");

                writer.WriteObjectEnd();
            }

            writer.WriteObjectEnd();
            // Logs only the item id, and only when the localization spec turns debug logging on.
            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("send Packet_BillingRavenRegist() =" + itemID);
            }
        }
        public void SetItemId(string itemID) { Build(itemID); }
    }
}
