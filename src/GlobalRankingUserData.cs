/*
 * Holds one ranked user's display data. init copies the packet fields, resolves the car class
 * through CRSystem.GetCarClassType, and clears the cached picture. It then splits a
 * comma-separated skill string such as "1,3,2,4" and adds the IDs to m_SkillList.
 * GlobalRankingDataBase sets m_Rank later, after sorting.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class GlobalRankingUserData
{
	public bool m_IsMe;
	public bool m_IsAgreementPrivacy;
	public string m_picURL;
	public string m_UserName;
	public int m_Score;
	public int m_Rank;
	public int m_CarIndex;
	public CRSystem.eCarClassType m_eCarClass;
	public List<int> m_SkillList = new List<int>(); 
	public Texture2D m_Picture;

	public GlobalRankingUserData()
	{
	}
	public void init( bool isAgreementPrivacy, string picURL, string userName, int score, int carNo, string carClass, string useSkillList ,bool isMe)
	{
		m_IsAgreementPrivacy = isAgreementPrivacy;
		m_Picture = null;
		m_picURL = picURL;
		m_UserName = userName;
		m_Score = score;
		m_CarIndex = carNo;
		m_eCarClass = CRSystem.GetCarClassType(carClass);
		m_IsMe = isMe;
		if( !String.IsNullOrEmpty( useSkillList ) )
		{
			// [ 1,3,2,4] でリストなので分ける
			string[] idList = useSkillList.Split( ',' );

			for( int i = 0; i < idList.Length; i++)
			{
				// Convert.ToInt32 throws on a piece that is not a number, such as the empty piece
				// left by a trailing comma.
				m_SkillList.Add( Convert.ToInt32( idList[i] ) );
			}
		}



	}
	
}
