/*
 * Requests the dummy user list with an empty JSON object as the body; NetRecive.DummyUserList
 * parses the reply.
 */
using UnityEngine;

namespace NetQuery
{
	public class DummyUserList : NetQueryData
	{
		public DummyUserList()
		{
			setTemplate ("/user/dummy/list/get/", new NetRecive.DummyUserList(), NetDispatcher.eHTTPMethodType.POST);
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
		public void DummyUserListQuery() { __Build(); }
	}
}
