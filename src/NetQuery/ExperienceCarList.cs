/*
 * Builds the POST body requesting the list of trial cars, parsed by NetRecive.ExperienceCarList.
 * The body is a carReq object with the token and the account sequence, and Build and
 * ExperienceCarListQuery both write it.
 */
using UnityEngine;

namespace NetQuery
{
	public class ExperienceCarList : NetQueryData
	{
		public ExperienceCarList()
		{
			setTemplate ("/user/car/test/list/", new NetRecive.ExperienceCarList(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void __Build()
		{
			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("carReq");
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
		public void ExperienceCarListQuery() { __Build(); }
	}
}
