using UnityEngine;

/// <summary>
/// Scene-independent holder of the OS-side state that the lobby and the race set.
/// </summary>
public class OSPlatformBehaviour : MonoBehaviour
{
	protected static OSPlatformBehaviour ms_Instance = null;

	public static OSPlatformBehaviour instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = NNUtil.MakeGameObject<OSPlatformBehaviour>("OSPlatformBehaviour", true);
			}
			return ms_Instance;
		}
	}

	public bool isStopCheck;
	public LobbyMyCarHouseMainPage m_MyCarHousePage;
}
