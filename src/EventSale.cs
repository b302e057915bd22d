/*
 * Sells event packages from a popup. Choosing a package opens a confirmation popup, and the
 * confirm step sends either a package purchase or a car class-up purchase to the server, each
 * under a Loading overlay. On success the reply updates gold, trophies or car data. Plain packages
 * may then re-fetch the car and driver lists before the popup closes with Done. The error codes
 * for missing gold or trophies lead to offers to open the gold or trophy shop. selectPackage is
 * set when a package is chosen and read again when the class-up reply arrives, so it decides which
 * car the reply updates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PacketType;

public class EventSale : PopupBase
{
	/// <summary>
	/// Create and ReleaseObject keep at most one EventSale popup alive through this reference.
	/// </summary>
	public static EventSale ms_Instance = null;
	public int page;
	public int prevPage;
	/// <summary>
	/// Set in OnSelectPackage. BuyPackageOk branches on it, and CompleteBuyClassServer maps it back
	/// to a car name.
	/// </summary>
	private EventPackage.eSelectType selectPackage;
	public GameObject[] packagePage;
	/// <summary>
	/// Set by _BuyPackage so CompleteBuyPackageServer can choose the completion message for
	/// packages 7 and 8.
	/// </summary>
	public EventPackage.eSelectType m_packageIndex;
	/// <summary>
	/// Pointed at GoldPopResult in Create and handed to GoldMain.Create in BuyGoldOk.
	/// </summary>
	private PopupStd.ResultHandle m_GoldPopResultHandle;
	
	public static EventSale Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		ms_Instance	= new EventSale();
		GameObject objTemp = ms_Instance.SetPopup("UI/Prefabs/EventSale");
		// The temporary instance only served to call SetPopup. From here the component on the
		// spawned prefab is the live popup.
		ms_Instance 					= objTemp.GetComponent<EventSale>();
		ms_Instance.m_ResultHandle 		= resultHandle;
		ms_Instance.m_GoldPopResultHandle = ms_Instance.GoldPopResult;
		return ms_Instance;
	}
	
	public static void ReleaseObject()
	{
		if( ms_Instance == null)
			return;

		ms_Instance.DestroyObj(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	public void GoldPopResult(PopupResult Result)
	{
	}
	
	public void OnSelectPackage(GameObject sender)
	{
		EventPackage ep	= sender.GetComponent<EventPackage>();
		// Only senders that carry an EventPackage component are treated as packages. Anything else
		// returns without showing a popup.
		if(ep == null)
			return;
		
		selectPackage	= ep.selectPackage;
		// The popup is built with this object and the handler name BuyPackageOk, so no purchase
		// starts until the player confirms.
		PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "BuyPackageOk", string.Empty, selectPackage.ToString());
	}
	
	private void _BuyCarClassUpPackage(string CarName, CRSystem.eCarClassType ClassType)
	{
		// The car is looked up by name to get the index the query needs. The class is sent as its
		// enum name, so S becomes "S".
		CarDynamicData carData	= CarInfoManager.instance.GetCarDataByName(CarName);
		StartCoroutine(WaitForBuyClass(carData.index, ClassType.ToString()));
	}
	
	private IEnumerator WaitForBuyClass(int _Index, string _ClassType)
	{
		Loading.Create("WaitForBuyClass");
		
		NetQuery.EventBuyClass query	= new NetQuery.EventBuyClass();
		query.BuildCarClassUpPackage(_Index, _ClassType);
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		
		if(netResult.isSuccess == true)
		{
			NetRecive.EventBuyClass packet	= netResult.GetReciveData<NetRecive.EventBuyClass>();
			CompleteBuyClassServer(packet);
		}
		else if(netResult.isSystemError == false)
			FailBuyPackageServer(netResult.errorCode);
		
		// Reached after success and after either kind of failure, so the overlay is removed in
		// every case.
		Loading.ReleaseObject();
	}
	
	public void _BuyPackage(EventPackage.eSelectType packageIndex)
	{
		m_packageIndex = packageIndex;
		StartCoroutine(WaitForBuyPackage((int)packageIndex));
	}
	
	private IEnumerator WaitForBuyPackage(int _packageIndex)
	{
		Loading.Create("WaitForBuyPackage");
		
		NetQuery.BuyPackage query = new NetQuery.BuyPackage();
		// The package enum travels as its integer value, cast in _BuyPackage.
		query.Build(_packageIndex);
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		
		if(dispatcherResult.isSuccess == true)
		{
			NetRecive.BuyPackage resultPacket = dispatcherResult.GetReciveData<NetRecive.BuyPackage>();
			CompleteBuyPackageServer(resultPacket);
		}
		else if(dispatcherResult.isSystemError == false)
			FailBuyPackageServer(dispatcherResult.errorCode);
		
		Loading.ReleaseObject();
	}

	private void FailBuyPackageServer(string errorCode)
	{
		// "SVC_5002" offers a Yes/No that leads to BuyGoldOk, and "SVC_5015" one that leads to
		// BuyTrophyOk. Any other code is shown as the text of a Done popup with label size 24.
		if(errorCode == "SVC_5002")
		{
			PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyGoldOk", string.Empty, "GoldEmpty");
		}
		else if(errorCode == "SVC_5015")
		{
			PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTrophyOk", string.Empty, "TrophyEmpty");
		}
		else
		{
			PopUp obj = PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, errorCode);
			obj.SetLabelSize(24, 24);
		}
	}
	
	private void BuyPackageOk()
	{
		switch(selectPackage)
		{

		// Packages 1, 2, 7 and 8 use the generic package purchase. Packages 9 to 15 each raise one
		// named car to class S.
		case EventPackage.eSelectType.Package1:
		case EventPackage.eSelectType.Package2:
		case EventPackage.eSelectType.Package7:
		case EventPackage.eSelectType.Package8:
			_BuyPackage(selectPackage);
			break;
		//City Car Class up
		case EventPackage.eSelectType.Package9:
			_BuyCarClassUpPackage("McLaren", CRSystem.eCarClassType.S);
			break;
		case EventPackage.eSelectType.Package10:
			_BuyCarClassUpPackage("Falcon", CRSystem.eCarClassType.S);
			break;
		 case EventPackage.eSelectType.Package11:
		 	_BuyCarClassUpPackage("Choper", CRSystem.eCarClassType.S);
			break;
		 case EventPackage.eSelectType.Package12:
		 	_BuyCarClassUpPackage("Ne88", CRSystem.eCarClassType.S);
			break;
		 case EventPackage.eSelectType.Package13:
		 	_BuyCarClassUpPackage("Mustang", CRSystem.eCarClassType.S);
			break;
		 //InterCity Car Class up
		 case EventPackage.eSelectType.Package14:
		 	_BuyCarClassUpPackage("GTR", CRSystem.eCarClassType.S);
			break;
		case EventPackage.eSelectType.Package15:
			_BuyCarClassUpPackage("Hummer", CRSystem.eCarClassType.S);
			break;
		// Any other selection logs a warning and buys nothing.
		default:
			Debug.LogWarning("Not SelectPackage");
			break;
		}	
	}
	
	private void CompleteBuyPackageServer(NetRecive.BuyPackage packet)
	{
		// The choice between these two banners uses m_packageIndex, before the reply packet is
		// examined.
		if(m_packageIndex == EventPackage.eSelectType.Package7 )
		{
			CompleteBuyMent.Create(new Vector3(0, 0, -480), new Color(0, 0, 0, 0.5f), "UseItemPackageBuyComplete");
		}
		else if( m_packageIndex == EventPackage.eSelectType.Package8 )
		{
			CompleteBuyMent.Create(new Vector3(0, 0, -480), new Color(0, 0, 0, 0.5f), "OilPackageBuyComplete");
		}
		
		//서버 데이터와 동기화한다.
		bool SyncCarList	= false;
		bool SyncDriver 	= false;
		bool SyncItemList	= false;
		
		if(packet != null)
		{
			// eventProduct decides what to apply: 1 sets gold and re-fetches cars, 2 also
			// re-fetches drivers, 3 sets trophies, and 7 and 8 show a banner.
			switch(packet.eventProduct)
			{
			case 1:
				PlayerDataBase.instance.gold	= packet.eventCash; 
				SyncCarList						= true;
				break;
			case 2:
				PlayerDataBase.instance.gold	= packet.eventCash;
				SyncCarList						= true;
				SyncDriver						= true;
				break;
			case 3: // Trophy
				
				PlayerDataBase.instance.trophy	= packet.cashA_Trophy;
				break;
			case 7:
				CompleteBuyMent.Create(new Vector3(0, 0, -480), new Color(0, 0, 0, 0.5f), "UseItemPackageBuyComplete");
				break;
			case 8:
				CompleteBuyMent.Create(new Vector3(0, 0, -480), new Color(0, 0, 0, 0.5f), "OilPackageBuyComplete");
				break;
			}
		}
		
		// Closing is left to the end of this coroutine rather than done here.
		StartCoroutine(ServerDataSyncAndExit(SyncCarList, SyncDriver, SyncItemList));
	}

	/* 구매시 캐릭터 차량 데이터 동기화한다. */
	IEnumerator ServerDataSyncAndExit(bool SyncCarList, bool SyncDriver, bool SyncItemList)
	{
		/* 오프라인 모드일때 함수 끝낸다. */
		if(OfflineManager.instance.isOfflineMode == true)
		{
			// In offline mode no sync runs and OnExit is not reached, so the popup stays open.
			OfflineManager.instance.OfflineFailedPop();
			yield break;
		}
		
		if(SyncCarList == true)
		{
			Loading.Create("ServerDataSyncAndExit(car)");
			NetQuery.CarList query = new NetQuery.CarList();
			query.Build();
			NetDispatcherResult netResult = new NetDispatcherResult();
			// Each request finishes before the next one starts, in the order cars, drivers, items.
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
			
			if(netResult.isSuccess == true)
			{
				NetRecive.CarList packet	= netResult.GetReciveData<NetRecive.CarList>();
				CarInfoManager.instance.UpdateServerData(packet);
			}
			/* 오전 4시, 오프라인 팝업 출력하고 함수 끝낸다. */
			else if(netResult.isNetOverTime == true)
			{
				// A timeout shows the offline popup and stops the coroutine, which skips the
				// remaining syncs and OnExit.
				OfflineManager.instance.OfflineFailedPop();
				yield break;
			}
			
			// A failure that is not a timeout falls through, so the later syncs and the exit still
			// run.
			Loading.ReleaseObject();
		}
		
		if(SyncDriver == true)
		{
			Loading.Create("ServerDataSyncAndExit(driver)");
			NetQuery.DriverList query = new NetQuery.DriverList();
			query.Build();
			NetDispatcherResult netResult = new NetDispatcherResult();
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
			
			if(netResult.isSuccess == true)
			{
				NetRecive.DriverList packet	= netResult.GetReciveData<NetRecive.DriverList>();
				CRSystem.instance.UpdateDriverList(packet);
			}
			/* 오전 4시, 오프라인 팝업 출력하고 함수 끝낸다. */
			else if(netResult.isNetOverTime == true)
			{
				OfflineManager.instance.OfflineFailedPop();
				
				// After a driver timeout, the locally stored car and item lists are applied for
				// whichever of them was not scheduled to sync.
				if(SyncCarList == false)
					PlayerDataBase.instance.ApplyCarList();
				
				if(SyncItemList == false)
					PlayerDataBase.instance.ApplyItemList();
				
				yield break;
			}
			
			Loading.ReleaseObject();
		}
		
		if(SyncItemList == true)
		{
			Loading.Create("ServerDataSyncAndExit(item)");
			NetQuery.ItemList query = new NetQuery.ItemList();
			query.Build();
			NetDispatcherResult netResult = new NetDispatcherResult();
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
			
			if(netResult.isSuccess == true)
			{
				NetRecive.ItemList packet	= netResult.GetReciveData<NetRecive.ItemList>();
				CRSystem.instance.UpdateItemList(packet);
			}
			/* 오전 4시, 오프라인 팝업 출력하고 함수 끝낸다. */
			else if(netResult.isNetOverTime == true)
			{
				OfflineManager.instance.OfflineFailedPop();
				
				// After an item timeout, the local car list is applied only if cars were not part
				// of this sync.
				if(SyncCarList == false)
					PlayerDataBase.instance.ApplyCarList();
				
				yield break;
			}
			
			Loading.ReleaseObject();
		}
		
		// Reached only when no timeout occurred. It reports Done and destroys the popup.
		OnExit();


	}
	
	private void CompleteBuyClassServer(NetRecive.EventBuyClass packet)
	{
		PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "BuyComplete");

		// Gold is taken from the reply's cashA_jewel field.
		PlayerDataBase.instance.gold	= packet.cashA_jewel;
		
		string CarName		= string.Empty;
		// Maps the stored selection back to the car bought in BuyPackageOk, e.g. Package10 gives
		// "Falcon". Any other value leaves the name empty.
		switch(selectPackage)
		{
		case EventPackage.eSelectType.Package9:
			CarName = "McLaren";
			break;
		case EventPackage.eSelectType.Package10:
			CarName = "Falcon";
			break;
		case EventPackage.eSelectType.Package11:
			CarName = "Choper";			
			break;
		case EventPackage.eSelectType.Package12:
			CarName = "Ne88";
			break;
		case EventPackage.eSelectType.Package13:
			CarName = "Mustang";
			break;
		case EventPackage.eSelectType.Package14:
			CarName = "GTR";
			break;
		//InterCity Car Class up
		case EventPackage.eSelectType.Package15:
			CarName = "Hummer";
			break;
		}
		CarDynamicData carData	= CarInfoManager.instance.GetCarDataByName(CarName);
		// When no car is found, local car data is left untouched, but the popup still closes.
		if(carData != null)
		{
			CarInfoManager.UpdateServerData(packet, carData);
		}
		OnExit();
	}

	private void BuyGoldOk()
	{
		// Offline players only see the offline popup. The gold shop does not open and this popup
		// stays.
		if (OfflineManager.instance.isOfflineMode == true) {
			
			OfflineManager.instance.OfflineFailedPop ();
			return;
		}
		
		// The gold shop opens first, and then this popup reports Done and closes.
		GoldMain.Create(m_GoldPopResultHandle);
		OnExit();
	}
	
	private void BuyTrophyOk()
	{
		if(OfflineManager.instance.isOfflineMode == true)
		{
			OfflineManager.instance.OfflineFailedPop();
			return;
		}
		// The trophy shop is opened for the current account sequence before this popup closes.
		ShopTrophy.Create(HTTP.instance.accountSeq);
		OnExit();
	}
	
	private void OnExit()
	{
		// The result is sent before ReleaseObject clears ms_Instance and destroys the popup.
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
