/*
 * Builds the POST body requesting the user's character list, answered by NetRecive.DriverList. The
 * body is a characterReq object holding only the token and the account sequence, and Build and
 * DriverListQuery both write it.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace NetQuery
{
	public class DriverList : NetQueryData
	{
		public DriverList()
		{
			setTemplate ("/user/character/list/", new NetRecive.DriverList(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void	__Build()
		{
			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("characterReq");
			{
				this.json.WriteObjectStart ();
				Generic_HTTP.PushToken (this.json);
				Generic_HTTP.PushAccuntSeq(this.json);
				this.json.WriteObjectEnd ();
			}
			this.json.WriteObjectEnd ();
		}
		public void Build()
		{
			__Build ();
		}
		public void DriverListQuery() { __Build(); }
	}
}
