/*
 * Builds the POST body for the FortuneEvent request, answered by NetRecive.FortuneEvent; Build and
 * bac both call __Build.
 */
using UnityEngine;
using SocialPlatformData;

namespace NetQuery
{
    public class FortuneEvent : NetQueryData
    {
        public FortuneEvent()
        {
            setTemplate("/check/achievementClient/", new NetRecive.FortuneEvent(), NetDispatcher.eHTTPMethodType.POST);
        }
        public void __Build()
        {
			this.json.WriteObjectStart();
			this.json.WritePropertyName("eventReq");
			{
				// Unlike the other requests here, eventReq carries no token or account sequence.
				// It holds only the user's game server ID plus fixed string literals for type and
				// target.
				this.json.WriteObjectStart();
				this.json.WritePropertyName("userId");
				this.json.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);
				
				this.json.WritePropertyName("type");
				this.json.Write("B");
				
				this.json.WritePropertyName("target");
				this.json.Write("60");
				
				this.json.WriteObjectEnd();
			}
			this.json.WriteObjectEnd();
        }
        public void Build()
        {
            __Build();
        }
        public void bac() { __Build(); }
    }
}
