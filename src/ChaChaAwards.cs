/*
 * Award-ranking screen. Each On* handler, named after an award category, starts AwardRecordInfo
 * with the matching eAwards value. That coroutine asks the server for the player's standing in
 * that category and shows a loading indicator while waiting. On success it opens
 * ChaChaAwardsMyInfoPop with the returned rank and value; on failure it shows an error popup
 * carrying the server's error code.
 */
using UnityEngine;
using System.Collections;

public class ChaChaAwards : MonoBehaviour 
{
	/// <summary>
	/// The integer values are sent to the server as the award type, so renumbering an entry changes
	/// which category is queried. The member names also form localization keys in
	/// ChaChaAwardsMyInfo.
	/// </summary>
	public enum eAwards{
		Score			= 1,		// 무한 레드 - 점수          			 
		BestScore		= 2,		// 무한 레드 - 최고 점수              
		Distance		= 3,		// 무한 레드 - 거리                  
		BestDistance	= 4,		// 무한 레드 - 최고 거리              
		TimeAttack		= 5,		// 타임 어택                        
		Trophy			= 6,		// 미션 트로피                      
		ChaCombo		= 7,		// 밀치기 콤보                      
		ChaCount		= 8,		// 밀치기 카운트     
		BestChaCha		= 9,		// 밀치기 킹 카운트                  
		Chase			= 10,		// 추격전 거리                      
		BestChase		= 11,		// 추격전 최고 거리                  
		Gold			= 12,		// 추격전 - 골드 수                 
		BestGold		= 13,		// 추격전 - 최고 골드 수             
		Mistake			= 14,		// 추격전 - 실수 수                 
		BestMistake		= 15,		// 추격전 - 최저 실수 수             
		Break			= 16,		// 폴리스 브레이크 - 부신 벽 개수     
		BestBreak		= 17,		// 폴리스 브레이크 - 최대 부신 벽 개수
		Jump			= 18,		// 조건 점프 - 클리어 횟수           
		JumpJump		= 19,		// 조건 점프 - 얻은 점수            
		Friendship		= 20,		// 우정의 트로피                     
		MAXCOUNT		= 21,
 	};

	/// <summary>
	/// All handlers share this shape. They take no arguments and differ only in the award type they
	/// pass.
	/// </summary>
	void	OnScore()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.Score));
	}
	
	void	OnBestScore()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.BestScore));
	}
	
	void	OnDistance()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.Distance));
	}
	
	void	OnBestDistance()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.BestDistance));
	}
	
	void	OnTimeAttack()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.TimeAttack));
	}
	
	void	OnTrophy()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.Trophy));
	}
	
	void	OnChaCombo()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.ChaCombo));
	}
	
	void	OnChaCount()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.ChaCount));
	}
	
	void	OnBestChaCha()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.BestChaCha));
	}
	
	void	OnChase()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.Chase));
	}
	
	void	OnBestChase()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.BestChase));
	}
	
	void	OnGold()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.Gold));
	}
	
	void	OnBestGold()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.BestGold));
	}
	
	void	OnMistake()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.Mistake));
	}
	
	void	OnBestMistake()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.BestMistake));
	}
	
	void	OnBreak()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.Break));
	}
	
	void	OnBestBreak()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.BestBreak));
	}
	
	void	OnJump()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.Jump));
	}
	
	void	OnJumpJump()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.JumpJump));
	}
	
	void	OnFriendship()
	{
		StartCoroutine(this.AwardRecordInfo(eAwards.Friendship));
	}
	
	/// <summary>
	/// Sends the award type as an int; for example, BestGold goes out as 13.
	/// </summary>
	IEnumerator	AwardRecordInfo(eAwards _AwardType)
	{	
		Loading.Create("AwardRecordMyInfo");		
		NetQuery.ChaChaRewardEvent query = new NetQuery.ChaChaRewardEvent ();
		
		query.SetAwardType((int)_AwardType);
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		// Loading is released before the result check, so it never outlives the request on either
		// branch.
		Loading.ReleaseObject();
		
		if(Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("========================================netResult.isSuccess : " + netResult.isSuccess );	
		}
	
		if(netResult.isSuccess)
		{			
			NetRecive.ChaChaRewardEvent packet = netResult.GetReciveData<NetRecive.ChaChaRewardEvent>();			
			
			// The award type is passed through so the popup can pick its description text.
			ChaChaAwardsMyInfoPop.Create(packet.rankNum, packet.iValue, _AwardType);
		}
		else
		{
			ReciveFail(netResult.errorCode);
		}	
	}
	
	/// <summary>
	/// Shows a single Ok popup owned by this object, with the ChaChaAwards_FailServer message and
	/// the error code. No retry is attempted.
	/// </summary>
	void	ReciveFail(string errorCode)
	{
		if(Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("========================================errorCode : " + errorCode );	
		}
		
		//예기치 않은 오류가 발생했습니다.
		PopUp.Create(PopUp.eStyle.Ok, this.gameObject, string.Empty, string.Empty, "ChaChaAwards_FailServer", errorCode);
	}
}
