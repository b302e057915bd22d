/*
 * Builds the POST body that buys a class car, placing the car number and the class string in
 * shopReq; NetRecive.EventBuyClass parses the reply. Build and BuildCarClassUpPackage both call
 * __Build.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace NetQuery
{
	public class EventBuyClass : NetQueryData
	{
		public EventBuyClass()
		{
			setTemplate ("/shop/car/buyClass/", new NetRecive.EventBuyClass(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void __Build(long _iClassCarSeq, string _sCarClass)
		{
			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("shopReq");
			{
				this.json.WriteObjectStart ();
				Generic_HTTP.PushToken (this.json);
				Generic_HTTP.PushAccuntSeq(this.json);
				this.json.WritePropertyName ("carNo");
				// The long car sequence is sent plus one as carNo, so 9 goes out as 10; the class
				// string is passed unchanged.
				this.json.Write (_iClassCarSeq + 1);
				this.json.WritePropertyName ("carClass");
				this.json.Write (_sCarClass);
				this.json.WriteObjectEnd ();
			}
			this.json.WriteObjectEnd ();
		}
		public void Build(long _iClassCarSeq, string _sCarClass)
		{
			__Build (_iClassCarSeq, _sCarClass);
		}
		public void BuildCarClassUpPackage(long _iClassCarSeq, string _sCarClass) { __Build(_iClassCarSeq, _sCarClass); }
	}
}
