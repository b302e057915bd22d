/// <summary>
/// Social Platform Data Base.
/// </summary>
public class SocialPlatformDataBase
{
	/// <summary>
	/// All three parts are created with the holder and Reset replaces them with new objects, so the
	/// getters do not return null.
	/// </summary>
	protected SocialPlatformData.SocialPlatformUserData m_UserData = new SocialPlatformData.SocialPlatformUserData ();
	protected SocialPlatformData.SocialPlatformSystemData m_SystemData = new SocialPlatformData.SocialPlatformSystemData ();
	protected SocialPlatformData.SocialPlatformFriendDataList m_FriendDataList = new SocialPlatformData.SocialPlatformFriendDataList ();

	// Instance.
	protected static SocialPlatformDataBase ms_Instance = null;

	/// <summary>
	/// Created on the first read and then kept for the rest of the run.
	/// </summary>
	public static SocialPlatformDataBase instance { 
		get { 
			if (ms_Instance == null) {
				ms_Instance = new SocialPlatformDataBase ();
			}
			return ms_Instance;
		} //get
    } //instance


	public SocialPlatformData.SocialPlatformUserData userData {
		get { return m_UserData; }
	} //userData


	public SocialPlatformData.SocialPlatformSystemData systemData {
		get { return m_SystemData; }
	}//systemData


	public SocialPlatformData.SocialPlatformFriendDataList friendDataList {
		get { return m_FriendDataList; }
	} //friendDataList

	/// <summary>
	/// Swaps in a fresh user record and friend list but keeps the system data. References taken
	/// earlier from userData or friendDataList still point at the old objects.
	/// </summary>
	public void Reset()
	{
		m_UserData = new SocialPlatformData.SocialPlatformUserData();
		m_FriendDataList = new SocialPlatformData.SocialPlatformFriendDataList ();
	}
}
