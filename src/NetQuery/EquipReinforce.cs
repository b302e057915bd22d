/*
 * Builds the POST body that reinforces a base item by consuming a material item at a given step,
 * inside characterReq; NetRecive.EquipReinforce parses the outcome. Build and Add both call
 * __Build.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace NetQuery
{
	public class EquipReinforce : NetQueryData
	{
		public EquipReinforce()
		{
			setTemplate ("/user/character/equip/reinforce/", new NetRecive.EquipReinforce(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void	__Build(string _sBaseItemNoKey, string _sMeterialItemNoKey, int _iStepCd)
		{
			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("characterReq");
			{
				this.json.WriteObjectStart ();
				Generic_HTTP.PushToken (this.json);
				Generic_HTTP.PushAccuntSeq(this.json);
				// Both keys are sent as given. The material key's property name is spelled
				// meterialItemNoKey, and changing that string changes the JSON field the server
				// receives.
				this.json.WritePropertyName ("baseItemNoKey");
				this.json.Write (_sBaseItemNoKey);
				this.json.WritePropertyName ("meterialItemNoKey");
				this.json.Write (_sMeterialItemNoKey);
				this.json.WritePropertyName ("stepCd");
				// stepCd is 0-based here and sent plus one, so step 2 goes out as 3.
				this.json.Write (_iStepCd+1);
				this.json.WriteObjectEnd ();
			}
			this.json.WriteObjectEnd ();
			if(Glocalization.instance.spec.isDebugLog){ UnityEngine.Debug.Log("send reinforce : " + _sBaseItemNoKey + ", " + _sMeterialItemNoKey + ", " + (_iStepCd+1));}
		}
		public void Build(string _sBaseItemNoKey, string _sMeterialItemNoKey, int _iStepCd)
		{
			__Build (_sBaseItemNoKey, _sMeterialItemNoKey, _iStepCd);
		}
		public void Add(string _sBaseItemNoKey, string _sMeterialItemNoKey, int _iStepCd) { __Build(_sBaseItemNoKey, _sMeterialItemNoKey, _iStepCd); }
	}
}
