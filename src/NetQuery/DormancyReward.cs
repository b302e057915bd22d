/*
 * Builds the POST body that claims a dormancy reward, either a car or a fixed gold amount, inside
 * a tireReq object. The constructor binds the endpoint and NetRecive.DormancyReward. Build or
 * SetDormancyReward maps the reward type to a code and then writes the body.
 */
using UnityEngine;

namespace NetQuery
{
	public class DormancyReward : NetQueryData
	{
		public DormancyReward()
		{
			setTemplate ("/tire/present/dormancyReward/", new NetRecive.DormancyReward(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void __Build(CRSystem.eDormancyRewardType _eRewardType, int _iRewardValue)
		{
			string rewardCode = string.Empty;
			// Maps the enum to the reward code; any other type leaves rewardCode at its initial
			// string.Empty.
			switch(_eRewardType)
			{
			case CRSystem.eDormancyRewardType.Car:
				rewardCode = "001";
				break;
			case CRSystem.eDormancyRewardType.Gold:
				rewardCode = "002";
				break;
			}

			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("tireReq");
			{	
				this.json.WriteObjectStart ();
				Generic_HTTP.PushToken (this.json);
				Generic_HTTP.PushAccuntSeq(this.json);
				this.json.WritePropertyName ("returnUserRewardCode"); {
					this.json.Write (rewardCode);
				}
				// Only the Car branch uses _iRewardValue, and it is sent 1-based, so index 4 goes
				// out as carNo 5. Every other type sends carNo 0 and goldAmount 10000.
				if(_eRewardType == CRSystem.eDormancyRewardType.Car)
				{
					this.json.WritePropertyName ("carNo"); {
						this.json.Write (_iRewardValue+1);
					}
					this.json.WritePropertyName ("goldAmount"); {
						this.json.Write (0);
					}
				}
				else
				{
					this.json.WritePropertyName ("carNo"); {
						this.json.Write (0);
					}
					this.json.WritePropertyName ("goldAmount"); {
						this.json.Write (10000);
					}
				}
				this.json.WriteObjectEnd ();
			}
			this.json.WriteObjectEnd ();
		}
		public void Build(CRSystem.eDormancyRewardType _eRewardType, int _iRewardValue)
		{
			__Build (_eRewardType, _iRewardValue);
		}
		public void SetDormancyReward(CRSystem.eDormancyRewardType _eRewardType, int _iRewardValue) { __Build(_eRewardType, _iRewardValue); }
	}
}
