/*
 * Keeps server-sent notice texts grouped by category so the game can show a random one of a given
 * type. The instance property first creates a GameObject that persists across scene loads, adds
 * this component to it, and then runs Init. Init creates one empty list per category, and these
 * lists must exist before any update or lookup. UpdateServerData clears every list and converts
 * each reply entry's code into a category. It drops unknown codes, stores the rest, and then marks
 * the data as synced. GetRandomMessage picks one stored text of the requested type, or returns an
 * empty string when that type has none.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerNotifyMsgDataBase : MonoBehaviour
{
	#region Member variable
	private static ServerNotifyMsgDataBase ms_Instance = null;
	
	private bool m_IsSyncServer;
	/// <summary>
	/// One slot per category, sized by MaxCount. The entries stay null until Init fills them, so
	/// anything that touches a list before Init throws.
	/// </summary>
	private List<ServerNotifyMsgData>[] m_MsgDataListContainer = new List<ServerNotifyMsgData>[ (int)ServerNotifyMsgData.eMsgType.MaxCount ];
	#endregion Member variable
	
	#region Property
	
	public static ServerNotifyMsgDataBase instance
	{
		get
		{
			if (null == ms_Instance)
			{
				GameObject go = new GameObject ("ServerNotifyMsgDataBase");
				// Keeps the holder object alive across scene loads, so notices fetched once stay
				// available.
				DontDestroyOnLoad (go);
				
				ms_Instance = go.AddComponent <ServerNotifyMsgDataBase>();
				ms_Instance.Init();
			}

			return ms_Instance;
		}
	}
	
	#endregion Property

	public void Init()
	{
		for (int i = 0; i < (int)ServerNotifyMsgData.eMsgType.MaxCount; i ++)
		{
			m_MsgDataListContainer[i] = new List<ServerNotifyMsgData>();	
		}
	}
	
	public void UpdateServerData(NetRecive.MessageList packet)
	{
		_UpdateDataBase( packet );
		
		// Set only after the update finishes and never reset here, so isSyncServer stays true
		// after the first successful sync.
		m_IsSyncServer = true;
	}
	
	public string GetRandomMessage(ServerNotifyMsgData.eMsgType msgType)
	{
		string msg = string.Empty;
		
		List<ServerNotifyMsgData> list = GetMsgDataList(msgType);
		
		// An empty category returns string.Empty, which callers must treat as "no message".
		if (list.Count == 0)
			return msg;
		
		int result = CustomRandom.Range(0, list.Count);
		
		if ( Glocalization.instance.spec.isDebugLog )
			Debug.Log(list[result].message); 
		
		return list[result].message;
	}
	
	protected void _UpdateDataBase(NetRecive.MessageList packet)
	{
		// Clearing first makes each update replace the stored notices rather than add to them.
		ClearMessageList();
		
		for (int i = 0; i < packet.messages.Length; i ++)
		{
			string code = packet.code( i );
			ServerNotifyMsgData.eMsgType type = _ServerCodeToMsgType( code );
			string message = packet.message( i );

            // Unknown codes map to MaxCount and are skipped; for example, a code of "010" produces
            // no entry.
            if (type == ServerNotifyMsgData.eMsgType.MaxCount) continue;

           	ServerNotifyMsgData msgData = new ServerNotifyMsgData();
			msgData.msgType = type;
			msgData.message = message;
			_AddMsgData(msgData);
		}			
	}
	
	void ClearMessageList()
	{
		for (int i = 0; i < (int)ServerNotifyMsgData.eMsgType.MaxCount; i ++)
			m_MsgDataListContainer[i].Clear();
	}

	protected void _AddMsgData( ServerNotifyMsgData msgData )
	{
        // Repeats the MaxCount filter so direct callers cannot index past the array.
        if (msgData.msgType == ServerNotifyMsgData.eMsgType.MaxCount)
            return;

		List<ServerNotifyMsgData> list = GetMsgDataList( msgData.msgType );
		list.Add( msgData );
	}

	List<ServerNotifyMsgData> GetMsgDataList( ServerNotifyMsgData.eMsgType msgType )
	{
		// Indexes the array directly. MaxCount or any value outside 0 to MaxCount-1 throws, which
		// is why the callers above filter MaxCount first.
		return m_MsgDataListContainer[ (int)msgType ];
	}

	private ServerNotifyMsgData.eMsgType _ServerCodeToMsgType(string serverCode)
	{
		// Starts as the "unknown" marker and stays that way when no case matches, including a null
		// code. For example, "003" becomes Boast.
		ServerNotifyMsgData.eMsgType type = ServerNotifyMsgData.eMsgType.MaxCount;
		
		switch(serverCode)
		{
		case "001":
			type = ServerNotifyMsgData.eMsgType.GiftTire;
			break;
		case "002":
			type = ServerNotifyMsgData.eMsgType.InviteFriend;
			break;
		case "003":
			type = ServerNotifyMsgData.eMsgType.Boast;
			break;
		case "004":
			type = ServerNotifyMsgData.eMsgType.GiftTrophy;
			break;
		case "005":
			type = ServerNotifyMsgData.eMsgType.PleaseTrophy;
			break;
		case "006":
			type = ServerNotifyMsgData.eMsgType.RequestVersus;
			break;
		case "007":
			type = ServerNotifyMsgData.eMsgType.LoadingTip;
			break;
		case "008":
			type = ServerNotifyMsgData.eMsgType.GiftTireToDormancyUser;
			break;
        case "009":
            type = ServerNotifyMsgData.eMsgType.TimeAttackBoast;
			break;
		}
		
		return type;
	}
	
	#region Member variable

	public bool isSyncServer
	{
		get
		{
			return m_IsSyncServer;
		}
	}
	
	#endregion Member variable
}
