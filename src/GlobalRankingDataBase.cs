/*
 * Caches global ranking data from the server in one instance that is created on first access. The
 * cache holds the player's common data, the users in the player's group, the settings for each
 * class, and the gacha prize data. Each Update method replaces its part of the cache from a
 * packet. UpdateGroupData also ranks the users and writes the player's rank into the common data,
 * matching the player by SocialPlatformDataBase's user ID. The getters return the cached objects
 * themselves, and isDBUpdateTime allows a refetch five minutes after m_LastDBUpdateTime.
 */
using System;
using UnityEngine;

using System.Collections.Generic;

public class GlobalRankingDataBase
{

	// シングルトン /////////////////////////////////////////////////////
	private static GlobalRankingDataBase ms_Instance;
	public static GlobalRankingDataBase instance
	{
		get
		{ 
			if( ms_Instance == null )
			{
				ms_Instance = new GlobalRankingDataBase();
				ms_Instance.Init();
			}
			return ms_Instance; 
		}
	}


	// ランキング共通情報

	protected GlobalRankingCommonData m_CommonData = new GlobalRankingCommonData();
	
	protected List<GlobalRankingUserData> m_UserDataList = new List<GlobalRankingUserData>();

	protected Dictionary<GlobalRankingDefine.eClassType,GlobalRankingClassData> m_ClassDataList = new Dictionary<GlobalRankingDefine.eClassType,GlobalRankingClassData>();


	// GOTYAに使用する景品データ
	protected GlobalRankingGotyaData m_GotyaData = new GlobalRankingGotyaData();

	// ランキング情報の最終更新時間
	public DateTime m_LastDBUpdateTime = DateTime.MinValue;

	// DBを更新するまでの時間
	protected static int ms_DBUpdateDelayMinute = 5;   // 現在は分指定


	protected void Init()
	{
		
	}

	public void UpdateCommonData( NetRecive.GlobalRankingCommon packet )
	{
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log("UpdateCommonData in");

		m_CommonData.Init( packet );
		PlayerDataBase.instance.m_strGlobalRanking_ResetTime = packet.resetTime;

		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log("UpdateCommonData out");
		
	}

	public void UpdateGroupData( NetRecive.GlobalRankingList packet )
	{
		// A packet with no user array leaves the previous list untouched, while an empty array
		// clears it.
		if( null == packet.rankingUsers )
			return;

		m_UserDataList.Clear();

		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log("UpdateGroupData in");

		for( int i =0; i <  packet.rankingUsers.Length; i++)
		{
			bool isMe = false;
			// Marks the entry as the local player when its user ID equals the logged-in game
			// server ID; the && true has no effect.
			isMe = ( SocialPlatformDataBase.instance.userData.gameServerUserID == packet.GetUserID(i) ) && true;
			
			GlobalRankingUserData userData = new GlobalRankingUserData();
			userData.init( packet.GetIsAgreementPrivacy(i), packet.GetPicURL(i), packet.GetUserName(i), packet.GetScore(i), packet.GetCarNo(i), packet.GetCarClass(i), packet.GetUseSkillList(i), isMe );
	
			m_UserDataList.Add(userData);
		}


		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log("UpdateGroupData out");

		// ランキングでソート必須
		m_UserDataList.Sort( (x,y)=>{ return x.m_Score.CompareTo( y.m_Score ); } );

		m_UserDataList.Reverse();
	
		// 最後に順位を計算
		for( int i = 0; i < m_UserDataList.Count; i++ )
		{
			// If the player is not in the list, m_MyRank keeps its previous value.
			m_UserDataList[i].m_Rank = i + 1;

			if( m_UserDataList[i].m_IsMe )
			{
				m_CommonData.m_MyRank = m_UserDataList[i].m_Rank;
			}
		}

	}

	public void UpdateClassData( NetRecive.GlobalRankingInfo packet )
	{
		// Dictionary.Add throws if the packet lists the same class number twice.
		m_ClassDataList.Clear();

		for( int i = 0; i < packet.classList.Length; i++)
		{
			GlobalRankingClassData classData = new GlobalRankingClassData();
			classData.init( packet.GetClassNo(i), packet.GetStartRate(i), packet.GetEndRate(i), packet.GetRateTypeName(i),packet.GetUpGradeRange(i), packet.GetDownGradeRange(i), packet.GetRewardQuantity(i), packet.GetRewardTypeName(i) );
	
			m_ClassDataList.Add( classData.m_eClassType, classData );

		}
	}

	public void UpdateGotyaData( NetRecive.GlobalRankingGotyaInfo packet )
	{
		m_GotyaData.init( packet );
	}

	// 自分の共通情報を取得
	public GlobalRankingCommonData GetCommonData()
	{
		return m_CommonData;
	}

	public List<GlobalRankingUserData> GetUserDataList()
	{
		return m_UserDataList;
	}

	/// <summary>
	/// Returns null for a class that the last UpdateClassData did not include.
	/// </summary>
	public GlobalRankingClassData GetClassData( GlobalRankingDefine.eClassType classType )
	{
		if( !m_ClassDataList.ContainsKey( classType ) )
			return null;

		return m_ClassDataList[ classType ];
	}
	public GlobalRankingGotyaData GetGotyaData()
	{
		return m_GotyaData;
	}

	public bool isDBUpdateTime
	{
		get
		{
			// MinValue means the data was never fetched or has been reset, so an update is
			// allowed.
			if ( m_LastDBUpdateTime == DateTime.MinValue )
			{
				return true;
			}

			// For example, if the last update happened at 12:00, another is allowed from 12:05 on.
			if ( ( DateTime.Now - m_LastDBUpdateTime).TotalMinutes >= ms_DBUpdateDelayMinute )
			{
				return true;
			}
			
			return false;
		}
	}

	public void ResetUpdateTime()
	{
		m_LastDBUpdateTime = DateTime.MinValue;
	}

};
