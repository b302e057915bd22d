/*
 * Builds the billing confirm POST body and parses confirm payloads. Build writes purchaseReq with
 * the token, the account sequence, the platform user id, fixed identity strings and the caller's
 * verify type. If a purchases string is given, it also adds one entry per receipt. While building,
 * it replaces CRSystem.profile.storeTransactionIDs with each receipt's marketTID, so that list
 * reflects the last confirm built. ConfirmData separately unwraps a JSON string whose data field
 * is itself encoded JSON.
 */
namespace NetQuery {
    using static NetDispatcher;
    using LitJson;
    using UnityEngine;

    public class Packet_BillingRavenConfirm : NetQueryData {

        public Packet_BillingRavenConfirm() {
            Init("/billing/confirm", new NetRecive.Packet_BillingRavenConfirm(), eHTTPMethodType.POST);
        }

        public void Build(string purchases, string verifyType) {

            // Clears the writer state first, so building again on the same instance starts a new
            // document instead of continuing the previous one.
            writer.Reset();
            writer.WriteObjectStart();

            writer.WritePropertyName("purchaseReq");
            {
                writer.WriteObjectStart();

                // push base data
                Generic_HTTP.PushToken(writer);
                Generic_HTTP.PushAccuntSeq(writer);

                writer.WritePropertyName("cn");
                writer.Write(SocialPlatformDataBase.instance.userData.userID);

                writer.WritePropertyName("storeType");
                writer.Write("googleplay");

                writer.WritePropertyName("verifyType");
                writer.Write(verifyType);

                writer.WritePropertyName("userType");
                writer.Write("fenreto");

                writer.WritePropertyName("gameCode");
                writer.Write("chachachaf");

                writer.WritePropertyName("applicationId");
                writer.Write("com.fenreto.chachachaf");

                // A null purchases string leaves out the purchases key entirely, and the request
                // then carries only the identity and verify fields.
                if (purchases != null) {
                    writer.WritePropertyName("purchases");

                    writer.WriteArrayStart();

                    // purchases must be JSON holding a data array of receipt objects. Each
                    // receipt's five string fields are copied into the request in this order.
                    var json = new JSONObject(purchases);

                    JSONObject[] receipt = json.GetJSONArray("data");
                    JSONObject itemDic = null;

                    // The list is cleared before the loop, so a data array with zero receipts
                    // leaves it empty.
                    CRSystem.profile.storeTransactionIDs.Clear();

                    for (int i = 0; i < receipt.Length; ++i) {
						itemDic = receipt[i];

						writer.WriteObjectStart();

						writer.WritePropertyName("transactionId");
						writer.Write(itemDic.GetString("transactionId"));

						writer.WritePropertyName("purchaseData");
						writer.Write(itemDic.GetString("purchaseData"));

						writer.WritePropertyName("signature");
						writer.Write(itemDic.GetString("signature"));

						writer.WritePropertyName("receiptData");
						writer.Write(itemDic.GetString("receiptData"));

						writer.WritePropertyName("marketTID");
						string marketTID = itemDic.GetString("marketTID");
						writer.Write(marketTID);

						CRSystem.profile.storeTransactionIDs.Add(marketTID);

						writer.WriteObjectEnd();
					}
					writer.WriteArrayEnd();
                }

                writer.WriteObjectEnd();
            }

            writer.WriteObjectEnd();
        }
        /// <summary>
        /// These three public methods are interchangeable aliases that all forward to Build.
        /// </summary>
        public void Packet_BillingRavenConfirmQuery(string purchases, string verifyType) { Build(purchases, verifyType); }
        public void SetConfirm(string purchases, string verifyType) { Build(purchases, verifyType); }
        public void SetData(string purchases, string verifyType) { Build(purchases, verifyType); }
    }

    public class ConfirmData {
        private readonly JSONObject mJson;
        private readonly JSONObject mJsonData;

        /// <summary>
        /// Decodes twice: the outer string's data value is itself a string, which is parsed again
        /// into mJsonData. Every property reads from mJsonData.
        /// </summary>
        public ConfirmData(string jsonString) {
            if (string.IsNullOrEmpty(jsonString)) {
                UnityEngine.Debug.LogError("LocalUser jsonString is empty.");
                UnityEngine.Debug.Break();
            }

            mJson = new JSONObject(jsonString);
            string strJson = mJson.GetString("data");
            if(Glocalization.instance.spec.isDebugLog) Debug.Log("send Packet_BillingRavenConfirm() mJsonStr =" + strJson.ToString());
            mJsonData = new JSONObject(strJson);
            if ( Glocalization.instance.spec.isDebugLog ) Debug.Log("send Packet_BillingRavenConfirm() mJson =" + mJsonData.ToString());
        }

        public string transactionId {
            get { return mJsonData.GetString("transactionId"); }
        }

        public string purchaseData {
            get { return mJsonData.GetString("purchaseData"); }
        }

        public string signature {
            get { return mJsonData.GetString("signature"); }
        }

        public string receiptData {
            get { return mJsonData.GetString("receiptData"); }
        }

        public string marketTID {
            get { return mJsonData.GetString("marketTID"); }
        }

        public string orderId {
            get { return mJsonData.GetString("orderId"); }
        }
    }
}
