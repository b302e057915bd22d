using UnityEngine;

/// <summary>
/// The in-game friend tab of the invite page: the friend list and the list of recommended players,
/// one shown at a time; the friend list shows first.
/// </summary>
public class LobbyInvite_IngamePage : MonoBehaviour
{
	public IngameFriendScrollList m_FriendList;
	public IngameInviteScrollList m_InviteList;

	void Start()
	{
		OnFriendList();
	}

	void OnFriendList()
	{
		NGUITools.SetActive(m_InviteList.gameObject, false);
		NGUITools.SetActive(m_FriendList.gameObject, true);
	}

	void OnInviteList()
	{
		NGUITools.SetActive(m_FriendList.gameObject, false);
		NGUITools.SetActive(m_InviteList.gameObject, true);
	}
}
