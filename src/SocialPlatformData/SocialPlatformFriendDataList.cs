/*
 * Keeps the list of app friends and finds entries by user ID or by game-server ID. Both lookups
 * scan in insertion order and return the first match, or null when none matches. With duplicate
 * IDs, only the earlier entry is ever returned. Reset empties the list but leaves
 * isRecivedAppFriendList unchanged. DebugPrint frames each entry's own DebugPrint between banner
 * lines, each gated by the debug-log flag.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SocialPlatformData
{
	public class SocialPlatformFriendDataList
	{
		protected bool m_IsRecivedAppFriendList = false;
		protected List<SocialPlatformFriendData> m_AppFriendList = new List<SocialPlatformFriendData>();

		public SocialPlatformFriendDataList()
		{
		}

		public void AddFriendData( bool isAppFriend , SocialPlatformFriendData data )
		{
			// When isAppFriend is false the call stores nothing, so such entries are not kept
			// anywhere in this object.
			if( isAppFriend ) { m_AppFriendList.Add( data ); }
		}

		public SocialPlatformFriendData GetAppFriendData( string userID )
		{
			foreach( SocialPlatformFriendData element in m_AppFriendList )
			{
				// String == compares contents, so a null argument matches the first entry whose
				// userID is also null.
				if( element.userID == userID )
				{
					return element;
				}
			}

			return null;
		}

		/// <summary>
		/// 특정 게임서버 아이디로부터 친구의 데이터를 얻는다.
		/// </summary>
		/// <returns>The app friend data for game server I.</returns>
		/// <param name="gameServerID">Game server I.</param>
		public SocialPlatformFriendData GetAppFriendDataForGameServerID( string gameServerID )
		{
			foreach( SocialPlatformFriendData element in m_AppFriendList )
			{
				// Entries whose gameServerUserID was never set hold the empty string, so an empty
				// gameServerID argument matches the first of them.
				if( element.gameServerUserID == gameServerID )
				{
					return element;
				}
			}

			return null;
		}

		public void Reset()
		{
			m_AppFriendList.Clear();
		}

		/// <summary>
		/// Returns the live list itself, so a caller that adds or removes items changes this
		/// object's contents.
		/// </summary>
		public List<SocialPlatformFriendData> appFriendList
		{
			get
			{
				return m_AppFriendList;
			}
		}

		public void DebugPrint()
		{
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log (">> SocialPlatformFriendDataList.DebugPrint."); }
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("------------------------------------------------------------"); }
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log (">> AppFriendList"); }
			_DebugPrintAppFriend ();
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("<< AppFriendList"); }
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("------------------------------------------------------------"); }
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log ("<< SocialPlatformFriendDataList.DebugPrint."); }
		}
         
		public void _DebugPrintAppFriend()
		{
			for( int i = 0; i < m_AppFriendList.Count; i++ )
			{
				m_AppFriendList[i].DebugPrint();
			}
		}

		public bool isRecivedAppFriendList
		{
			get
			{
				return m_IsRecivedAppFriendList;
			}
			set
			{
				m_IsRecivedAppFriendList = value;
			}
		}
	}
}
