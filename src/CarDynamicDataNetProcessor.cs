/*
 * A MonoBehaviour created once per request on its own GameObject so that it can run the request as
 * a coroutine. Each request shows a loading indicator, sends a query through NetDispatcher and
 * waits for it, then removes the indicator. On a server-side failure it shows a popup and raises
 * the failure event. On success it updates the car's skill data and raises the success event. When
 * isNetError is set, this code changes nothing locally and raises no event. Every coroutine ends
 * by destroying its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CarDynamicDataNetProcessor : MonoBehaviour
{
	/// <summary>
	/// Each call creates a separate GameObject, so concurrent requests do not share state.
	/// </summary>
	public static CarDynamicDataNetProcessor MakeInstance()
    {
        GameObject gameObject = new GameObject("CarDynamicDataNetProcessor");
        gameObject.AddComponent(typeof(CarDynamicDataNetProcessor));
        CarDynamicDataNetProcessor Instance = gameObject.GetComponent<CarDynamicDataNetProcessor>();
        return Instance;
    }
	
    private void DestroyInstance() 
	{
		// Removes the host GameObject at once, which also ends this component.
		GameObject.DestroyImmediate(gameObject);
	}

	// ========================================================================================
	public void RequestBuySkill(CarDynamicDataNetLinker netLinker, Skill.SkillData skillData)
	{
		this.StartCoroutine(_RequestBuySkill(netLinker, skillData));
	}

	private IEnumerator _RequestBuySkill(CarDynamicDataNetLinker netLinker, Skill.SkillData skillData)
	{
		Loading.Create("_RequestBuySkill");

		NetQuery.SkillBuy skillBuyQuery = new NetQuery.SkillBuy();
		skillBuyQuery.SetParam(skillData.index, netLinker.carDynamicData.index);

		NetDispatcherResult netResult = new NetDispatcherResult();
		// Waits for the dispatcher coroutine, which fills netResult.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(skillBuyQuery, netResult));

		// The indicator is released before any branching, so it is removed on every outcome.
		Loading.ReleaseObject();

		if (netResult.isNetError == false)
		{
			if (netResult.isSuccess == false)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode);
				netLinker.SendEventBuySkill(DataNetLinkerResult.Make(false, netResult.errorCode), skillData);
			}
			else
			{
				_ComplateBuySkill(netResult, netLinker, skillData);
			}
		}

		// Runs whatever the outcome was, so every instance is discarded after one request.
		this.DestroyInstance();
	}

	private void _ComplateBuySkill(NetDispatcherResult netResult, CarDynamicDataNetLinker netLinker, Skill.SkillData skillData)
	{
		// Builds the local skill entry from the static data and adds it to the car's inventory.
		var skillDynamicData = new SkillDynamicData();
		skillDynamicData.Build(skillData);

		CarSkillData carSkillData = netLinker.carDynamicData.skillData;
		carSkillData.AddInventory(skillDynamicData);

		var recive = netResult.GetReciveData<NetRecive.SkillBuy>();
		long useTrophy = 0;
		long useGold = 0;
		// The amount spent is computed as the old value minus the received value before the old
		// value is overwritten. For example, 1000 gold before and 700 received gives useGold 300.
		if (recive.isGoldChanged == true)
		{
			useGold = PlayerDataBase.instance.gold - recive.gold;
			PlayerDataBase.instance.gold = recive.gold;
		}
		if (recive.isTrophyChanged == true)
		{
			useTrophy = PlayerDataBase.instance.trophy - recive.trophy;
			PlayerDataBase.instance.trophy = recive.trophy;
		}

		// The spend is logged to the server log before subscribers hear of success.
		_ComplateBuySkillServerLog(recive, netLinker, skillData, useTrophy, useGold);
		netLinker.SendEventBuySkill(DataNetLinkerResult.Make(true, string.Empty), skillData);
	}

	void _ComplateBuySkillServerLog(NetRecive.SkillBuy packet, CarDynamicDataNetLinker netLinker, Skill.SkillData skillData, long useTrophy, long useGold)
	{
		// Server Log
		Generic_HTTP_Log.BuySkill(skillData, netLinker.carDynamicData.index, useTrophy, useGold);
	}

	// ========================================================================================
	public void RequestAttachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
    {
		this.StartCoroutine(_RequestAttachSkill(netLinker, skillData));
    }

	private IEnumerator _RequestAttachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		Loading.Create("RequestAttachSkill");

		NetQuery.SkillEquip query = new NetQuery.SkillEquip();
		// The third argument is true to equip; the detach request passes false to the same query
		// type.
		query.SetParam(skillData.index, netLinker.carDynamicData.index, true);

		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

		Loading.ReleaseObject();

		if (netResult.isNetError == false)
		{
			if (netResult.isSuccess == false)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode);
				netLinker.SendEventAttachSkill(DataNetLinkerResult.Make(false, netResult.errorCode), skillData);
			}
			else
			{
				_ComplateAttachSkill(netLinker, skillData);
			}
		}

		this.DestroyInstance();
	}

	private void _ComplateAttachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		CarSkillData carSkillData = netLinker.carDynamicData.skillData;
		// The flag is set on the skill, then the skill goes into the car's Addtion list.
		skillData.isEquipSkill = true;
		carSkillData.AttachEquipSkill(skillData);
		netLinker.SendEventAttachSkill(DataNetLinkerResult.Make(true, string.Empty), skillData);
	}

	// ========================================================================================
	public void RequestDetachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
    {
		this.StartCoroutine(_RequestDetachSkill(netLinker, skillData));
    }

	private IEnumerator _RequestDetachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		Loading.Create("RequestDetachSkill");

		NetQuery.SkillEquip query = new NetQuery.SkillEquip();
		query.SetParam(skillData.index, netLinker.carDynamicData.index, false);

		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

		Loading.ReleaseObject();

		if (netResult.isNetError == false)
		{
			if (netResult.isSuccess == false)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode);
				netLinker.SendEventDetachSkill(DataNetLinkerResult.Make(false, netResult.errorCode), skillData);
			}
			else
			{
				_ComplateDetachSkill(netLinker, skillData);
			}
		}

		this.DestroyInstance();
	}

	private void _ComplateDetachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		CarSkillData carSkillData = netLinker.carDynamicData.skillData;
		// The skill is marked as unequipped, then removed from the Addtion list.
		skillData.isEquipSkill = false;
		carSkillData.DetachEquipSkill(skillData);
		netLinker.SendEventDetachSkill(DataNetLinkerResult.Make(true, string.Empty), skillData);
	}
}
