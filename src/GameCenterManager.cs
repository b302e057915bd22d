using UnityEngine;

/// <summary>
/// Connects to the game center through the publisher service and reports achievements to it.
/// </summary>
public class GameCenterManager
{
	protected static GameCenterManager ms_Instance = null;
	public static GameCenterManager instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new GameCenterManager();
			}
			return ms_Instance;
		}
	}

	protected ResponseHandle.Handle m_ConnectHandle;

	public GameCenterManager()
	{
		m_ConnectHandle = new ResponseHandle.Handle(ConnectGameCenter_Response);
	}

	public void GameCenterCheckLogin()
	{
		DraveLioervice.instance.ConnectGameCenter(m_ConnectHandle);
	}

	void ConnectGameCenter_Response(ResponseResult result)
	{
		CRSystem.IsGameCenterLogined = result.isSuccess;
	}

	/// <summary>
	/// Sends the achievement with the login manager's retrying sender.
	/// </summary>
	public void SendAciveMentBehavior(string id)
	{
		LoginManager.instance.StartCoroutine("SendAciveMent", id);
	}

	public void SendGameCenterAcive(object id)
	{
		SendAciveMentBehavior(System.Convert.ToString(id));
	}
}
