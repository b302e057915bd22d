/*
 * Builds the POST request for the invitation list. The constructor sets the route and a
 * NetRecive.InvitationList receiver, and InvitationListQuery or Build writes an invitationReq
 * object with only the Generic_HTTP fields.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class InvitationList : NetQueryData
	{
		public InvitationList()
		{
			SetPath("/invitation/list/", new NetRecive.InvitationList(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void BuildBody()
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("invitationReq");

			jsonwriter.WriteObjectStart();
			Generic_HTTP.PushToken(jsonwriter);
			Generic_HTTP.PushAccuntSeq(jsonwriter);
			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();
		}


		public void Build() {

			InvitationList temp = this;

			temp.BuildBody ();
		}
		public void InvitationListQuery() { Build(); }
	}
}
