namespace SocialPlatformData
{
	/// <summary>
	/// Friend who does not play the game. An invite is addressed by GetInviteUserKey.
	/// </summary>
	public class SocialPlatformNoneAppFriendData : SocialPlatformFriendData
	{
		public SocialPlatformNoneAppFriendData()
		{

		}

		/// <summary>
		/// Invite user key에 대한 게터
		/// </summary>
		/// <returns>The invite user key.</returns>
		public virtual string GetInviteUserKey()
		{
			// By default the invite key is the platform user ID.
			return userID;
		}
	}
}
