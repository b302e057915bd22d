/*
 * Builds the POST body for the boss info request: one carReq object carrying only the token and
 * the account sequence that Generic_HTTP pushes.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BossInfo : NetQueryData {

		public BossInfo() {
			Init("/user/boss/get/", new NetRecive.BossInfo(), eHTTPMethodType.POST);
		}

		public void Build() {
			writer.WriteObjectStart();

			writer.WritePropertyName("carReq");
			{
				writer.WriteObjectStart();

				// push base data	
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void BossInfoQuery() { Build(); }
	}
}
