/*
 * Runs one skill level-up request on a short-lived GameObject. MakeInstance creates the object,
 * and RequestLevelUpgrade starts a coroutine on it. The coroutine shows a loading indicator, sends
 * the upgrade query, waits for the reply and destroys the object at the end. On a server failure
 * it shows a popup and sends a failed result through the linker. On success it stores the new
 * level, takes the upgrade cost from the player's gold, shows a confirmation and logs the spend.
 * After a network error neither branch runs, so listeners get no result event.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class SkillDynamicDataNetProcessor : MonoBehaviour
{
    #region Constructor

	// Make Instance
	public static SkillDynamicDataNetProcessor MakeInstance()
	{
		GameObject go = new GameObject("SkillDynamicDataNetProcessor");
		go.AddComponent (typeof(SkillDynamicDataNetProcessor));

		// Fetches the component that the previous line added.
		SkillDynamicDataNetProcessor netProcessor = go.GetComponent<SkillDynamicDataNetProcessor>();
		
		return netProcessor;
	}
	
	// Destory Instance
	private void DestroyInstance()
	{
        DestroyImmediate( this.gameObject );
	}
	
	public void RequestLevelUpgrade( SkillDynamicDataNetLinker netLinker )
	{
		StartCoroutine( _RequestLevelUpgrade( netLinker ) );
	}
	
	private IEnumerator _RequestLevelUpgrade( SkillDynamicDataNetLinker netLinker )
	{
		// The loading indicator is released as soon as the dispatch returns, before any result
		// handling.
		Loading.Create("RequestLevelUpgrade"); 
		
		SkillDynamicData skillData = netLinker.skillData;

        NetQuery.SkillUpgrade netQuery = new NetQuery.SkillUpgrade();
		// Reads netLinker.carData.index, so carData must be set before the request starts.
		netQuery.Build( skillData.index, netLinker.carData.index, skillData.staticData.slotType );

		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync(netQuery, netResult) );
		
		Loading.ReleaseObject();
		// Both outcomes are handled only when there was no network error; otherwise the coroutine
		// goes straight to cleanup.
		if ( false == netResult.isNetError )
		{
			if (false == netResult.isSuccess)
			{
				PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode );
				netLinker.SendLevelUpgrade( DataNetLinkerResult.Make( false, netResult.errorCode ), skillData );
			}
			else
				_ComplateLevelUpgrade( netLinker, skillData, netResult );
		}
		
		// Runs on every path, so each processor object is removed after a single request.
		DestroyInstance();
	}

	private void _ComplateLevelUpgrade( SkillDynamicDataNetLinker netLinker, SkillDynamicData skillData, NetDispatcherResult netResult )
	{
		NetRecive.SkillUpgrade reciveObj = netResult.GetReciveData <NetRecive.SkillUpgrade>();
		
		// The level comes from the server reply, not from GetNextLevel.
		skillData.level = reciveObj.level;

		// The cost is looked up for the new level. For example, going from 3 to 4 charges
		// GetUpgradeCost(4), subtracted locally, and the Gold setter then raises
		// Event_ChangedGold.
		int useGold = skillData.staticData.GetUpgradeCost( skillData.level );
		long curGold = PlayerDataBase.instance.Gold;
		curGold -= useGold;
		PlayerDataBase.instance.Gold = curGold;

		string message = Localization.instance.Get("SkillUpgradeComplete");
		message = string.Format(message, skillData.level);
		CompleteBuyMent.Create (new Vector3(0,0,-480), new Color(0,0,0,0.5f), message);

		_ComplateLevelUpgradeServerLog( netLinker , skillData , useGold );

		// Success is reported last, after the gold, the confirmation and the log have been
		// handled.
		netLinker.SendLevelUpgrade( DataNetLinkerResult.Make( true, string.Empty ), skillData );
	}
	
	private void _ComplateLevelUpgradeServerLog( SkillDynamicDataNetLinker netLinker, SkillDynamicData skillData, long useGold )
	{
		Generic_HTTP_Log.UpgradeSkill(skillData.staticData.index , skillData.level , netLinker.carData.index , useGold );
	}

	#endregion Constructor
}
