/*
 * Builds a rival car as a coroutine. It instantiates the rival prefab, loads the chosen car's body
 * and effect from its asset bundle, and fills the rival's stats from that car's class data with no
 * upgrades. It then passes the finished EnemyRival to the sender's _CreateRivalEnemyComplete
 * through SendMessage. A missing bundle or asset ends the coroutine without that callback.
 */
using UnityEngine;
using System.Collections;
using static CarData.InfoDB;

public class EnemyRivalMaker {
	/// <summary>
	/// Indexed by the player's enemy stage; each pair of stages shares a value, which EnemyGroup
	/// turns into a car class.
	/// </summary>
	public static int[] ms_RivalClassStage = new int[] {0, 0, 1, 1, 2, 2, 3, 3, 4, 4};

	public static IEnumerator Create(string _carName, CRSystem.eCarClassType _carClass, GameObject sender) {
		Enemy enemy = null;
		GameObject root = Object.Instantiate(Resources.Load("Car/Enemy_Rival")) as GameObject;
		EnemyRival enemyLogic = root.GetComponentInChildren<EnemyRival>();
		// The logic object stays inactive while the body is built and is enabled again afterwards.
		NGUITools.SetActive(enemyLogic.gameObject, false);
		yield return null;

		// body create
		GameObject body = null;
		GameObject bodyEffect = null;
		Vector3 angle = new Vector3(0, 90, 90);
		
		CarDynamicData userCarData = CarInfoManager.instance.GetCarDataByName(_carName);
		string resourceName = string.Format("Player_{0}_{1}", _carName, _carClass.ToString());
		AssetBundle bundle = AssetBundleManager.instance.GetResourceBundle(_carName);
		// When the bundle is missing, body and bodyEffect cannot be made and the rival is not
		// created.
		if (bundle) {
			// car body
			GameObject resourceObj = bundle.Load(resourceName, typeof(GameObject)) as GameObject;
			if (resourceObj == null) {
				if (Glocalization.instance.spec.isDebugLog) {
					Debug.Log("Can't resource car " + resourceName);
				}
				yield break;
			}
			body = Object.Instantiate(resourceObj) as GameObject;
			body.AddComponent("EffectManager");
			GOStatic.SetParent(body, root);

			// car effect
			if (userCarData.staticData.isEffectByClass == false) {
				resourceName = string.Format("{0}_Effect", _carName);
			} else {
				resourceName = string.Format("{0}_{1}_Effect", _carName, _carClass.ToString());

				if (_carName == "Pony" && _carClass == CRSystem.eCarClassType.Class_3) {
					angle = new Vector3(90, 90, 0);
				}
			}
			
			GameObject resourceEffect = bundle.Load(resourceName, typeof(GameObject)) as GameObject;
			if (resourceEffect == null) {
				if (Glocalization.instance.spec.isDebugLog) {
					Debug.Log("Can't resource car Effect " + resourceName);
				}
				yield break;
			}
			
			bodyEffect = Object.Instantiate(resourceEffect) as GameObject;
			bodyEffect.transform.eulerAngles = angle;
		} else {
			if (Glocalization.instance.spec.isDebugLog) {
				Debug.Log("Can't find bundle " + _carName);
			}
			yield break;
		}
		
		NGUITools.SetActive(enemyLogic.gameObject, true);
		enemyLogic.Create();

		// enable
		NGUITools.SetActive(enemyLogic.gameObject, true);
		// The effect follows the rival's root bone.
		GOStatic.SetParent(bodyEffect, enemyLogic.baseData.rootBone);
		
		// resultData
		CarDynamicData newData = new CarDynamicData();
		newData.Build(userCarData.staticData);
		newData.userCarClassType = _carClass;
		newData.speedLevel = 0;
		newData.accelLevel = 0;
		newData.oilLevel = 0;
		
		PlayerCarData carData = body.GetComponentInChildren<PlayerCarData>();
		carData.speedLevelUp = newData.speedLevel;
		carData.accelerationLevelUp = newData.accelLevel;
		carData.oilmileageLevelUp = newData.oilLevel;
		CarData.InfoDB.CarData.CarClassData curClassData = newData.currentClassData;
		carData.speedPerSecond = curClassData.speedPerSecond;
		carData.oilMileage = curClassData.oilMileage;
		carData.nextStepSpeed = curClassData.nextStepSpeed;
		carData.NS_SpeedPerSecond = curClassData.nextSpeedPerSecond;

		// Weight matches the player's; max speed is truncated, so 212.7 becomes 212.
		enemyLogic.baseData.weight = Player.instance.baseData.weight;
		enemyLogic.baseData.maxSpeed = (int)curClassData.maxSpeed;

		enemy = enemyLogic;	
		if (enemy != null) {
			// DontRequireReceiver means nothing is raised when the sender lacks the handler.
			sender.SendMessage("_CreateRivalEnemyComplete", enemy, SendMessageOptions.DontRequireReceiver);
		}
		
		yield return null;
	}
}
