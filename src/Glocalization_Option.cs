/*
 * Exposes three flags set on the component, read through read-only properties, that tell whether
 * the lobby shop, driver and car house tabs show a new icon.
 */
using UnityEngine;

public class Glocalization_Option : MonoBehaviour
{
	public bool m_IsVisibleLobbyShopTabNewIcon;
	public bool m_IsVisibleLobbyDriverTabNewIcon;
	public bool m_IsVisibleLobbyMyCarHouseTabNewIcon;
	
	public bool isVisibleLobbyShopTabNewIcon
	{
		get { return m_IsVisibleLobbyShopTabNewIcon; }
	}

	public bool isVisibleLobbyDriverTabNewIcon
	{
		get { return m_IsVisibleLobbyDriverTabNewIcon; }
	}

	public bool isVisibleLobbyMyCarHouseTabNewIcon
	{
		get { return m_IsVisibleLobbyMyCarHouseTabNewIcon; }
	}
}
