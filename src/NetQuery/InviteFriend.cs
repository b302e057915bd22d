/*
 * Builds the POST request that invites one user. OnQuery, SetRequestData and Set all forward the
 * target id to Build, which writes an invitationReq object holding the Generic_HTTP fields, the
 * current CRSystem.isGameCenterLogin flag and the id. The constructor sets the route and the
 * NetRecive.InviteFriend receiver.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class InviteFriend : NetQueryData
	{
		public InviteFriend()
		{
			SetPath("/invitation/invite/", new NetRecive.InviteFriend(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void BuildBody(string targetUserId)
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("invitationReq");

			jsonwriter.WriteObjectStart();
			Generic_HTTP.PushToken(jsonwriter);
			Generic_HTTP.PushAccuntSeq(jsonwriter);
			jsonwriter.WritePropertyName("isGameCenterLogin");
			jsonwriter.Write(CRSystem.isGameCenterLogin);
			jsonwriter.WritePropertyName("targetUserId");
			jsonwriter.Write(targetUserId);
			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();
		}


		public void Build(string targetUserId) {

			InviteFriend temp = this;

			temp.BuildBody (targetUserId);
		}
		public void OnQuery(string targetUserId) { Build(targetUserId); }
		public void SetRequestData(string targetUserId) { Build(targetUserId); }
		public void Set(string targetUserId) { Build(targetUserId); }
	}
}
