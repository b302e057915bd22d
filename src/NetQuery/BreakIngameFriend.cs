/*
 * Builds the POST body for breaking an in-game friendship. It writes a friendReq object with the
 * token, the account sequence and the target account sequence, which is sent unchanged as a long.
 */
namespace NetQuery {
	using static NetDispatcher;
	using LitJson;

	public class BreakIngameFriend : NetQueryData {

		public BreakIngameFriend() {
			Init("/friend/break", new NetRecive.BreakIngameFriend(), eHTTPMethodType.POST);
		}

		public void Build(long targetAccountSeq) {

			writer.WriteObjectStart();

			writer.WritePropertyName("friendReq");
			{
				writer.WriteObjectStart();

				// push base data
				Generic_HTTP.PushToken(writer);
				Generic_HTTP.PushAccuntSeq(writer);

				writer.WritePropertyName("targetAccountSeq");
				writer.Write(targetAccountSeq);

				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}
		public void SetRequestData(long targetAccountSeq) { Build(targetAccountSeq); }
	}
}
