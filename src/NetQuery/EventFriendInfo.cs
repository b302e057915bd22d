/*
 * Requests event friend information with an empty JSON object as the body;
 * NetRecive.EventFriendInfo parses the reply.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace NetQuery
{
	public class EventFriendInfo : NetQueryData
	{
		public EventFriendInfo()
		{
			setTemplate ("/event/getTurboCharterInfo/", new NetRecive.EventFriendInfo(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void __Build()
		{
			this.json.WriteObjectStart ();
			this.json.WriteObjectEnd ();
		}
		public void Build()
		{
			__Build ();
		}
	}
}
