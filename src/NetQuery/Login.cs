/*
 * Builds the login POST request. Unlike the other queries it pushes no Generic_HTTP fields;
 * instead it writes the five caller values into a loginReq object, then logs a line when the
 * localization spec turns debug logging on.
 */
using BestHTTP.JSON;


namespace NetQuery
{
	public class Login : NetQueryData
	{
		public Login()
		{
			SetPath("/user/auth/login/", new NetRecive.Login(), NetDispatcher.eHTTPMethodType.POST);
		}

		public void Build(string cn, string userToken, string channelId, bool register, string lang)
		{
			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("loginReq");

			jsonwriter.WriteObjectStart();
			jsonwriter.WritePropertyName("cn");
			jsonwriter.Write(cn);
			jsonwriter.WritePropertyName("userToken");
			jsonwriter.Write(userToken);
			jsonwriter.WritePropertyName("channelId");
			jsonwriter.Write(channelId);
			jsonwriter.WritePropertyName("register");
			jsonwriter.Write(register);

			jsonwriter.WritePropertyName("lang");
			jsonwriter.Write(lang);

			jsonwriter.WriteObjectEnd();
			jsonwriter.WriteObjectEnd();

			if (Glocalization.instance.spec.isDebugLog)
			{
				UnityEngine.Debug.Log("send login packet");
			}
		}
	}
}
