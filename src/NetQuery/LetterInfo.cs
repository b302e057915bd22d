/*
 * Builds the POST request for the letter event info. The constructor sets the route and a
 * NetRecive.LetterInfo receiver, and LetterInfoQuery or Build writes an eventReq object with only
 * the Generic_HTTP fields.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class LetterInfo : NetQueryData
	{
		public LetterInfo()
		{
			SetPath("/event/letter/info/", new NetRecive.LetterInfo(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void BuildBody()
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("eventReq");

			jsonwriter.WriteObjectStart();
			Generic_HTTP.PushToken(jsonwriter);
			Generic_HTTP.PushAccuntSeq(jsonwriter);
			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();
		}


		public void Build() {

			LetterInfo temp = this;

			temp.BuildBody ();
		}
		public void LetterInfoQuery() { Build(); }
	}
}
