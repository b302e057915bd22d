/*
 * Builds the POST body for the expected current-ranking reward request, answered by
 * NetRecive.CurrentRankReward. The body is a rankReq object carrying the token, the account
 * sequence and a friendsUserIds array. The constructor binds the endpoint and the receiver, and
 * Build or SetQuery then writes the body.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NetRecive;
using SocialPlatformData;

namespace NetQuery
{
	public class CurrentRankReward : NetQueryData
	{
		public CurrentRankReward()
		{
			setTemplate ("/ranking/current/reward/expect", new NetRecive.CurrentRankReward(), NetDispatcher.eHTTPMethodType.POST);
		}
		public void	__Build()
		{
			List<SocialPlatformFriendData> friendList = SocialPlatformDataBase.instance.friendDataList.appFriendList;

			this.json.WriteObjectStart ();
			this.json.WritePropertyName ("rankReq");{
				this.json.WriteObjectStart ();
				Generic_HTTP.PushToken (this.json);
				Generic_HTTP.PushAccuntSeq(this.json);
				this.json.WritePropertyName ("friendsUserIds"); {
					this.json.WriteArrayStart ();
					// The local user's own ID is written first, so with two app friends the array
					// holds three IDs.
					this.json.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);
					foreach(SocialPlatformFriendData item in friendList) {
						this.json.Write(item.gameServerUserID);
					}
					this.json.WriteArrayEnd ();
				}
				this.json.WriteObjectEnd ();
			}
			this.json.WriteObjectEnd ();			
		}
		public void Build()
		{
			__Build ();
		}
		public void SetQuery() { __Build(); }
	}
}
