using UnityEngine;

/// <summary>
/// One row of the in-game friend lists: a friend with a remove button, or a recommended player with a
/// request button, depending on the type it was given.
/// </summary>
public class IngameScrollUnit : MonoBehaviour
{
	public UILabel nameLabel;

	private CRSystem.InGameFriendData m_Data;
	private CRSystem.eInGameFriendType m_Type;

	public long accountSeq
	{
		get { return m_Data == null ? 0 : m_Data.accountSeq; }
	}

	public void Init(CRSystem.InGameFriendData data, CRSystem.eInGameFriendType type)
	{
		m_Data = data;
		m_Type = type;
		nameLabel.text = data.nickName;
	}

	void OnBreakFriend()
	{
		if (m_Type != CRSystem.eInGameFriendType.InGame_Friend) return;
		FindInParents<IngameFriendScrollList>().BreakeIngameFriend(accountSeq);
	}

	void OnRequestFriend()
	{
		if (m_Type != CRSystem.eInGameFriendType.InGame_Invite) return;
		FindInParents<IngameInviteScrollList>().OnInviteIngameFriend(accountSeq);
	}

	T FindInParents<T>() where T : Component
	{
		for (Transform trans = transform; trans != null; trans = trans.parent)
		{
			T found = trans.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}
}
