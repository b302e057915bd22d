/*
 * Holds the client's shared game state in one lazily created singleton: driver selection,
 * consumable item counts, friend lists, friend and dummy ranking tables, versus matches, equipment
 * inventory, the popup stack, scene and lobby page, and tutorial flags. Server responses come in
 * through the Update and Set methods, which clear and rebuild the matching collections. UI code
 * reads the results back through getters and the many forwarding members near the end. SetRankData
 * reads the dummy list and the in-game friend list, so those have to be loaded first for their
 * data to appear in the Drive, Boss and Total lists it fills, pads, sums and sorts. Session-only
 * flags live in a private string-keyed Hashtable, while a few settings go straight to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using static EquipItemDefines;

public class CRSystem
{
	public const int MAX_SAVEFLAG = 3;
	public const float DEFAULT_FOV = 65f;
	public readonly int MAX_INGAME_FRIEND = 6;

	/// <summary>
	/// Trial cars with ride counters; InCreaseTrialCount bumps currentRideCnt on the first entry
	/// whose carNo matches, and ResetServerData empties the list.
	/// </summary>
	public List<TrialData> m_TrialDataList = new List<TrialData>();

	public bool isBoostPlay_DEBUG = false;

	/// <summary>
	/// Backing field for the singleton; Instance creates it on first read, and HasInstance tests it
	/// without creating one.
	/// </summary>
	private static CRSystem _instance;
	public bool m_bTest;

	public static bool m_IsSecondPriceTimeAttack = false;
	public static bool playerLogin;

	/// <summary>
	/// The setter lets code replace or null the shared object; after it is set to null, the next
	/// read builds a fresh CRSystem with empty state.
	/// </summary>
	public static CRSystem Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CRSystem();
			}
			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	public static bool HasInstance()
	{
		return _instance != null;
	}

	/// <summary>
	/// Field initializers run before this body, so _rankData already holds an array of
	/// eRankType.Max null slots; InitRankDataAll fills each slot with an empty list so later
	/// indexing never meets null.
	/// </summary>
	public CRSystem()
	{
		InitRankDataAll();
		_prevRankData.Clear();
	}

	public bool loggin_flag = false;

	public eMode m_eMode;
	public eOSPlatform m_eOSPlatform;
	public eLanguageType m_eLanguageType;
	public ePlayLevel currentPlayLevel;

	public long currentMatchNo;
	public long versusAccountSeq;
	public long _resetMatchTime;
	public long _startMatchTime;

	public int m_RiskRewardPer;

	/// <summary>
	/// Friend-count thresholds for CheckGameCenterFriend, in ascending order; the index of the
	/// highest value below the friend count picks the achievement to send.
	/// </summary>
	private int[] riskEffectLevel = new int[] { 5, 10, 30, 50, 100 };

	public bool isFirstLaunch = true;

	public bool bNetworkDelay_DEBUG = false;

	public bool IsSecondPriceMission = false;

	public int riskStenderCount = -1;
	public List<string> riskStenderIDList = new List<string>();

	static public event EventHandle_ParamBool Event_GameCenterLogin;
	public event EventHandle_ParamBool Evnet_SyncShopItem;
	public event EventHandle_ParamInt Event_IngameFriendCount;

	static private bool IsGameCenterRegisted = false;
	/// <summary>
	/// The setter stores the flag first and then raises Event_GameCenterLogin on every assignment,
	/// including one that repeats the current value, so handlers read the new value.
	/// </summary>
	static public bool IsGameCenterLogined
	{
		set
		{
			IsGameCenterRegisted = value;
			if(Event_GameCenterLogin != null)
				Event_GameCenterLogin(value);
		}

		get
		{
			return IsGameCenterRegisted;
		}
	}

	public eLobbyTabPage _currentLobbyPage;

	//rank get, set
	public eLobbyTabPage currentLobbyPage
	{
		get
		{
			return _currentLobbyPage;
		}

		set
		{
			_currentLobbyPage = value;
		}
	}

	private bool _isLobbyLoaded;
	public bool isLobbyLoaded
	{
		get
		{
			return _isLobbyLoaded;
		}
		set
		{
			_isLobbyLoaded = value;
		}
	}

	private bool _isLobbyRefresh;
	public bool isLobbyRefresh
	{
		get
		{
			return _isLobbyRefresh;
		}
		set
		{
			_isLobbyRefresh = value;
		}
	}

	//cost
	public static eCostType GetCostType(string str)
	{
		// Scans the enum values below None and compares their names exactly and case-sensitively;
		// "Trophy" yields Trophy (1), while "trophy" or an empty string falls through to None.
		for (int i = 0; i < (int)eCostType.None; i++)
		{
			if (((eCostType)i).ToString() == str)
			{
				return (eCostType)i;
			}
		}
		return eCostType.None;
	}

	/// <summary>
	/// Counts from zero through the given tier: Accel gives 1, Speed 2, Oil 3.
	/// </summary>
	public static int GetTurningTypeMax(eTurningType type)
    {
		return (int)type + 1;
    }

	public static eTurningType GetTurningType(string str)
	{
		// Unknown names return MaxCount, one past the last real type, so callers can test against
		// it.
		for (int i = 0; i < (int)eTurningType.MaxCount; i++)
		{
			if (((eTurningType)i).ToString() == str)
			{
				return (eTurningType)i;
			}
		}
		return eTurningType.MaxCount;
	}

	public static eCarClassType GetCarClassType(string str)
	{
		// Only R through C are searched; E and Class_3 sit after MAX_COUNT_CLASS, so their names,
		// like any unknown string, come back as MAX_COUNT_CLASS.
		for (int i = 0; i < (int)eCarClassType.MAX_COUNT_CLASS; i++)
		{
			if (((eCarClassType)i).ToString() == str)
			{
				return (eCarClassType)i;
			}
		}
		return eCarClassType.MAX_COUNT_CLASS;
	}

	/// <summary>
	/// Non-random drivers keyed by the number stored in characterNo; random drivers have no entry
	/// here and are tracked in DriverDataBase.inst.randomDriverdata. Null until InitDriver runs, so
	/// every method that indexes it needs InitDriver first.
	/// </summary>
	public Dictionary<long, Driver> m_drivers;

	/// <summary>
	/// Clears ownership and selection on every entry so UpdateDriverData can rebuild both from the
	/// server list alone.
	/// </summary>
	private void _ResetDriverData()
	{
		foreach (var item in m_drivers)
		{
			item.Value.haveDriver = false;
			item.Value.isSelect = false;
		}
	}


	/// <summary>
	/// Rebuilds driver ownership from a server list: random entries reinitialize the random driver
	/// slot, and the others mark their m_drivers entry owned. Every selected entry goes through
	/// SelectDriver, so with more than one the last wins and m_prevDriverIndex holds the one before
	/// it. Needs InitDriver to have built m_drivers.
	/// </summary>
	public void UpdateDriverData(NetRecive.DriverList info)
	{
		_ResetDriverData();
		DriverDataBase.inst.randomDriverdata.Clear();

		bool isRandomSelect = false;

		// Update
		for (int i = 0; i < info.GetCount(); i++)
		{
			bool isSelect = info.GetIsUse(i);
			DriverData database_data = DriverDataBase.inst.GetDriverDataFromServerIndex(info.GetIndex(i));

			if(database_data.isRandom)
			{
				DriverDataBase.inst.randomDriverdata.Init(database_data, isSelect);
				if(isSelect)
				{
					isRandomSelect = true;
					// A selected random driver sets the player's client index here, and the flag
					// stops the fallback after the loop from overwriting it.
					Player.instance.driverIndex = (int)database_data.clientIndex;
				}
			}
			else
			{
				m_drivers[database_data.serverIndex].haveDriver = true;
				m_drivers[database_data.serverIndex].isSelect = isSelect;
			}

			if(isSelect)
			{
				SelectDriver(database_data.serverIndex);
			}
		}

		// Without a random pick the player's index comes from m_selectDriverIndex; if no entry was
		// selected, that is whatever index was selected before this call.
		if(!isRandomSelect)
		{
			Player.instance.driverIndex = GetSelectDriverIndex();
		}


	}


	/// <summary>
	/// Per-driver flags: haveDriver marks ownership and isSelect the current choice; SelectDriver
	/// keeps at most one isSelect true among non-random drivers.
	/// </summary>
	public class Driver
	{
		private long _characterNo;
		private bool _isSelect;
		private bool _haveDriver;

		public long characterNo { get { return _characterNo; } set { _characterNo = value; } }
		public bool isSelect { get { return _isSelect; } set { _isSelect = value; } }
		public bool haveDriver { get { return _haveDriver; } set { _haveDriver = value; } }
	}

	private int _driverCount = 0;
	public int driverCount { get { return _driverCount; } set { _driverCount = value; } }
	private long _selectDriverIndex = 0;
	public long m_selectDriverIndex { get { return _selectDriverIndex; } set { _selectDriverIndex = value; } }
	private long _prevDriverIndex = 0;
	public long m_prevDriverIndex { get { return _prevDriverIndex; } set { _prevDriverIndex = value; } }
	private long _tempDriverIndex;
	public long m_tempDriverIndex { get { return _tempDriverIndex; } set { _tempDriverIndex = value; } }
	private long _lastDriverIndex;
	public long m_lastDriverIndex { get { return _lastDriverIndex; } set { _lastDriverIndex = value; } }
	private bool _isRandom = false;
	public bool isRandom { get { return _isRandom; } set { _isRandom = value; } }
	private bool _isRandomSetting = false;
	public bool isRandomSetting { get { return _isRandomSetting; } set { _isRandomSetting = value; } }

	/// <summary>
	/// The array passed to InitDriver, holding the GetDriverList positions of non-random drivers in
	/// order; driverOrder exposes it.
	/// </summary>
	public int[] _driversData;
	private int _driverDataIndex;
	public int m_nDriverDataIndex { get { return _driverDataIndex; } set { _driverDataIndex = value; } }

	/// <summary>
	/// Runs once: the early return keeps an existing table, so later calls such as the one in
	/// SetUserInfo leave selections intact. It collects the positions in GetDriverList of drivers
	/// that are not random; e.g. if position 2 is random, a list of five gives keys 0, 1, 3 and 4.
	/// </summary>
	public void InitDriver()
	{
		if (null != m_drivers)
			return;

		List<DriverData> list = DriverDataBase.inst.GetDriverList();
		int count = list.Count;

		List<int> drivers = new List<int>();
		for (int i = 0; i < count; ++i)
		{
			if (!list[i].isRandom)
			{
				drivers.Add(i);
			}
		}

		InitDriver(drivers.ToArray());
	}

	/// <summary>
	/// Each dictionary key and characterNo is the driver's position number taken from the array.
	/// </summary>
	private void InitDriver(int[] data)
	{
		if (null != m_drivers)
			return;

		driverCount = data.Length;
		_driversData = new int[driverCount];
		_driversData = data;
		m_drivers = new Dictionary<long, Driver>();

		for (int i = 0; i < driverCount; ++i)
		{
			CRSystem.Driver driver = new CRSystem.Driver();
			driver.characterNo = data[i];
			m_drivers.Add(data[i], driver);
		}

		// Key 0 starts owned and selected as the default driver; this needs position 0 to be a
		// non-random driver, otherwise the lookup throws KeyNotFoundException.
		m_drivers[0].haveDriver = true;
		m_drivers[0].isSelect= true;

		Player.instance.driverIndex = 0;
	}

	/// <summary>
	/// The previous index is recorded before the new one is written; the deselect below clears
	/// the old driver's flag, also when a random driver, which has no m_drivers entry, came
	/// between. A random driver only sets _isRandom and leaves every m_drivers flag unchanged.
	/// </summary>
	public void SelectDriver(long index)
	{
		m_prevDriverIndex = m_selectDriverIndex;
		m_selectDriverIndex = index;

		DriverData data = DriverDataBase.inst.GetDriverDataFromServerIndex(index);
		if(data.isRandom)
		{
			_isRandom = true;
		}
		else
		{
			foreach (Driver driver in m_drivers.Values) driver.isSelect = false;
			// Indexing throws KeyNotFoundException when the index has no non-random entry, so only
			// indexes that InitDriver created can be selected through this branch.
			m_drivers[m_selectDriverIndex].isSelect = true;
			m_drivers[m_selectDriverIndex].haveDriver = true;
			_isRandom = false;
		}

		// The player always gets the client index of the new choice, random or not.
		Player.instance.driverIndex = (int)data.clientIndex;

		// _isRandomSetting reports whether the driver just replaced was random: switching from the
		// random driver to driver 1 sets it true, and switching from driver 0 to 1 sets it false.
		data = DriverDataBase.inst.GetDriverDataFromServerIndex(m_prevDriverIndex);
		if(data.isRandom)
		{
			_isRandomSetting = true;
		}
		else
		{
			_isRandomSetting = false;
		}
	}

	/// <summary>
	/// Both getters resolve the same record; this one returns its clientIndex, and
	/// GetSelectDriverServerIndex returns its serverIndex.
	/// </summary>
	public int GetSelectDriverIndex()
	{
		DriverData data = DriverDataBase.inst.GetDriverDataFromServerIndex(m_selectDriverIndex);
		return (int)data.clientIndex;
	}

	public int GetSelectDriverServerIndex()
	{
		DriverData data = DriverDataBase.inst.GetDriverDataFromServerIndex(m_selectDriverIndex);
		return (int)data.serverIndex;
	}

	private int m_selectDriverTrialIndex;
	public int selectTrialDriverIndex
	{
		get { return m_selectDriverTrialIndex; }
		set { m_selectDriverTrialIndex = value; }
	}

	/// <summary>
	/// Applies a game-start response: it refreshes raceValue and the letter-event flag, rebuilds
	/// the race item list and the counts, charges oil for the run and sends a start log.
	/// </summary>
	public void UpdateServerData(NetRecive.GameStart data, CarDynamicData carDynamicData)
	{
		raceValue = data.raceValue;
		isPlayRaceEvent = data.isLetterEventOn;

		// The list and the counts are both rebuilt from scratch, so nothing from a previous race
		// carries over.
		RemoveItemList();

		if (m_itemInfo == null)
		{
			m_itemInfo = new ItemInfo();
		}

		m_itemInfo.ClearData();

		System.Text.StringBuilder str = new System.Text.StringBuilder();
		if (data.itemItemIndex != null)
		{
			for (int i = 0; i < data.lengthItemInfo; ++i)
			{
				List<CRSystem.eItemCode> realindex;
				// One server index can expand to several item codes; each copy gets the same count
				// and flags, and because SetItemCount overwrites, two entries mapping to one code
				// keep the later count.
				ItemDataBase.inst.GetItemIndexFromRandomIndex(data.GetItemIndex(i), out realindex);
				for (int itemindex = 0; itemindex < realindex.Count; ++itemindex)
				{
					ItemUnit unit = new ItemUnit();
					unit.itemCode = (int)realindex[itemindex];
					unit.itemCount = data.GetItemCount(i);
					unit.autoUse = data.GetAutouse(i);
					unit.used = data.GetUsed(i);

					CRSystem.Instance.AddItemList(unit);
					CRSystem.Instance.m_itemInfo.SetItemCount((CRSystem.eItemCode)unit.itemCode, unit.itemCount);

					// Auto-used codes are joined with a trailing comma, e.g. codes 3 and 7 give
					// "3,7,"; the string goes into the start log.
					if (unit.autoUse)
					{
						str.Append(unit.itemCode);
						str.Append(",");
					}
				}

			}
		}

		if (data.achievementCount > 0)
		{
			SetUserAchievement(data.achievementComplete, false, false);
		}

		// Oil cost and log letter by play level: Boss costs 2 and logs "B"; TimeAttack logs "T"
		// and Huddle "H" at a cost of 1; every other level, Normal included, logs "N" and costs 1.
		int count = 1;
		string mode = "N";
		switch (currentPlayLevel)
		{
			case ePlayLevel.TimeAttack:
				mode = "T";
				break;
			case ePlayLevel.Huddle:
				mode = "H";
				break;
			case ePlayLevel.Boss:
				mode = "B";
				count = 2;
				break;
		}

		// The cost is subtracted from the current oil value before the start log is sent, and the
		// same count is passed to the log.
		PlayerDataBase.instance.oil = PlayerDataBase.instance.oil - count;


		Generic_HTTP_Log.RacingStart(mode, CRSystem.Instance.GetSelectDriverIndex(), carDynamicData.index, count, str.ToString(), ࡌ);
	}

	//matching
	public int GetCoupons()
	{
		// The coupon count is the number of stored versus entries.
		return m_versusDataList.Count;
	}

	#region My Item관련 함수
	/// <summary>
	/// Owned consumable counts by item code; UpdateItemData and UpdateServerData both clear and
	/// refill it.
	/// </summary>
	private ItemInfo _itemInfo = new ItemInfo();
	/// <summary>
	/// Items loaded for the current race, one ItemUnit per real item code, with their auto-use and
	/// used flags.
	/// </summary>
	public List<ItemUnit> m_itemList = new List<ItemUnit>();

	public ItemInfo m_itemInfo
	{
		get
		{
			return _itemInfo;
		}

		set
		{
			_itemInfo = value;
		}
	}

	public void AddItemList(ItemUnit info)
	{
		m_itemList.Add(info);
	}

	public void RemoveItemList()
	{
		m_itemList.Clear();
	}

	/// <summary>
	/// Replaces all counts with the server's list. Any type at or above TB_BestOil (8) also sets
	/// ToolBox to 1, even when its own count is 0; e.g. TB_Nos with 3 stores TB_Nos=3 and
	/// ToolBox=1. A ToolBox entry later in the list then overwrites that value.
	/// </summary>
	public void UpdateItemData(NetRecive.ItemList info)
	{
		m_itemInfo.ClearData();
		int count = info.length;

		for (int i = 0; i < count; ++i)
		{
			CRSystem.eItemCode itemCode = (CRSystem.eItemCode)info.GetItemType(i);
			int itemCount = info.GetItemCount(i);

			m_itemInfo.SetItemCount(itemCode, itemCount);

			if (info.GetItemType(i) >= (int)CRSystem.eItemCode.TB_BestOil)
			{
				m_itemInfo.SetItemCount(CRSystem.eItemCode.ToolBox, 1);
			}
		}
	}
	#endregion

	private string _currentCarName = "AVEO";
	public string m_currentCarName
	{
		get
		{
			return _currentCarName;
		}

		set
		{
			if (_currentCarName != value)
				_currentCarName = value;
		}
	}

	public void CheckSyncShopItem()
	{
		if (Evnet_SyncShopItem != null)
			Evnet_SyncShopItem(true);
	}

	/// <summary>
	/// The receiver exists only for the Webview call: its handle is passed in, and the receiver is
	/// destroyed as soon as the call returns.
	/// </summary>
	public void Webview(int hash)
	{
		ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();

		DraveLioervice.instance.Webview(reciver.responseHandle, hash);

		reciver.DestroyInstance();
	}

	#region Versus
	/// <summary>
	/// Resets only the two match timestamps; the versus list and current match number stay as they
	/// are.
	/// </summary>
	public void ClearVersusMode()
	{
		_resetMatchTime = 0;
		_startMatchTime = 0;
	}
	#endregion

	#region InGameFriend List 관련 함수
	/// <summary>
	/// Friends not flagged deleted; counts sent through Event_IngameFriendCount come from this
	/// list.
	/// </summary>
	public List<InGameFriendData> m_ingameFriendData = new List<InGameFriendData>();
	/// <summary>
	/// Every friend from the last server list, deleted ones included; it holds the same objects as
	/// m_ingameFriendData, so a change made through one list shows in the other.
	/// </summary>
	public List<InGameFriendData> m_ingameFriendDataToAll = new List<InGameFriendData>();

	/// <summary>
	/// Rebuilds both lists from the server response and then reports the non-deleted count, e.g. 5
	/// friends with 2 deleted reports 3.
	/// </summary>
	public void SetIngameFriendList(NetRecive.GameFriendList info)
	{
		m_ingameFriendData.Clear();
		m_ingameFriendDataToAll.Clear();
		for (int i = 0, count = info.length; i < count; ++i)
		{
			NetRecive.GameFriendList.InGameFriendInfo friend = info.GetInfo(i);

			InGameFriendData ingameFriend = new InGameFriendData();
			ingameFriend.accountSeq = friend.accountSeq;
			ingameFriend.nickName = friend.nickname;
			ingameFriend.pictureUrl = friend.pictureUrl;
			ingameFriend.lastLoginTime = friend.lastLoginTime;
			ingameFriend.isDelete = friend.isDelete;

			if(!ingameFriend.isDelete)
				this.m_ingameFriendData.Add(ingameFriend);

			m_ingameFriendDataToAll.Add(ingameFriend);
		}

		if (Event_IngameFriendCount != null)
			Event_IngameFriendCount(m_ingameFriendData.Count);
	}

	/// <summary>
	/// Reports one more than the current list size without adding anything, so the next
	/// SetIngameFriendList or RemoveIngameFriendInfo replaces the shown count with the real one.
	/// </summary>
	public void AddIngameFriendCount()
	{
		if (Event_IngameFriendCount != null)
			Event_IngameFriendCount(m_ingameFriendData.Count + 1);
	}

	/// <summary>
	/// Searches the full list, so a friend flagged deleted or removed through
	/// RemoveIngameFriendInfo is still found; returns null for an unknown account.
	/// </summary>
	public InGameFriendData GetIngameFriendInfo(long accountseq)
	{
		for (int i = m_ingameFriendDataToAll.Count, k = 0; k < i; ++k)
		{
			if (m_ingameFriendDataToAll[k].accountSeq == accountseq)
			{
				return m_ingameFriendDataToAll[k];
			}
		}
		return null;
	}

	/// <summary>
	/// Removes the first match from the non-deleted list only and reports the new count; an unknown
	/// account changes nothing and raises no event. The return right after Remove ends the loop
	/// before its cached count goes stale.
	/// </summary>
	public void RemoveIngameFriendInfo(long accountseq)
	{
		for (int i = m_ingameFriendData.Count, k = 0; k < i; ++k)
		{
			if (m_ingameFriendData[k].accountSeq == accountseq)
			{
				m_ingameFriendData.Remove(m_ingameFriendData[k]);

				if (Event_IngameFriendCount != null)
					Event_IngameFriendCount(m_ingameFriendData.Count);
				return;
			}
		}
	}



	#endregion

	#region Option관련 함수
	private PlayOption m_option = new PlayOption();

	/// <summary>
	/// Compares the stored quality with the argument; the trailing &amp;&amp; true does not change
	/// the result.
	/// </summary>
	public bool IsQualitySet(PlayOption.eQuality quality)
	{
		return GetQualitySetting() == quality && true;
	}

	public PlayOption.eQuality GetQualitySetting()
	{
		return this.m_option.quality;
	}

	/// <summary>
	/// Stores the quality, then SaveQuality persists it on the option object.
	/// </summary>
	public void SetQuality(PlayOption.eQuality type)
	{
		m_option.quality = type;
		m_option.SaveQuality();
	}
	
	#endregion

	public bool m_bRetry;
	public bool m_bPause;

	#region Ranking Data 관련 함수
	private eRankType _rankType;
	/// <summary>
	/// One list per ranking type, indexed by the eRankType value: Drive 0, Boss 1, Total 2; Max
	/// sets the array length.
	/// </summary>
	private List<RankData>[] _rankData = new List<RankData>[(int)eRankType.Max];
	/// <summary>
	/// Last week's merged results, one entry per account, filled by SetPrevRankData or by the
	/// editor test data.
	/// </summary>
	private List<RankData> _prevRankData = new List<RankData>();
	/// <summary>
	/// Dummy rankers from SetDummyRankList; SetRankData seeds the Drive and Total lists with them.
	/// </summary>
	private List<RankData> m_Dummyusers = new List<RankData>();
	public bool m_bRankPopup;
	private int _rankPage;

	public eRankType rankType
	{
		get
		{
			return _rankType;
		}
		set
		{
			_rankType = value;
		}
	}

	private void InitRankDataAll()
	{
		for (int i = 0; i < (int)eRankType.Max; ++i)
		{
			_rankData[i] = new List<RankData>();
		}
	}

	/// <summary>
	/// Empties the lists but keeps the list objects, so references already handed out see the
	/// cleared contents.
	/// </summary>
	public void ClearRankDataAll()
	{
		for (int i = 0; i < (int)eRankType.Max; ++i)
		{
			_rankData[i].Clear();
		}
	}

	/// <summary>
	/// Types at or above Max return null, with a log line when debug logging is on.
	/// </summary>
	public List<RankData> GetRankDataList(eRankType type)
	{
		if((int)eRankType.Max <= (int)type)
		{
			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("CRSystem::GetRankData is OverFlow In Array");
			return null;
		}
		return _rankData[(int)type];
	}

	/// <summary>
	/// Normal, and its aliases Drive and Arcade, map to the Drive list and Boss to the Boss list;
	/// TimeAttack, Huddle and the remaining levels return null.
	/// </summary>
	public List<RankData> GetRankDataList(ePlayLevel type)
	{
		if((int)type == (int)ePlayLevel.Normal)
		{
			return _rankData[(int)eRankType.Drive];
		}
		else if(type == ePlayLevel.Boss)
		{
			return _rankData[(int)eRankType.Boss];
		}
		return null;
	}

	/// <summary>
	/// rankType selects the list; it keeps its default, Drive, until set.
	/// </summary>
	public List<RankData> GetCurrentRankDataList()
	{
		return _rankData[(int)rankType];
	}

	public int GetCurrentRankDataListCount()
	{
		return _rankData[(int)rankType].Count;
	}

	public List<RankData> GetPrevRankDataList()
	{
		return _prevRankData;
	}

	/// <summary>
	/// Returns the first entry flagged isMe, or null when the player is not in that list.
	/// </summary>
	public RankData GetMyInfo(eRankType type)
	{
		foreach (RankData data in _rankData[(int)type])
		{
			if (data.isMe)
				return data;
		}

		return null;
	}

	/// <summary>
	/// Adds the player's stored score from the other mode: a Boss run scoring 500 with a Drive
	/// entry of 1200 returns 1700, and Normal adds the Boss entry instead; other levels, or no
	/// entry, return the score unchanged.
	/// </summary>
	public int GetTotalScore(int score)
	{
		int totalScore = score;
		if(currentPlayLevel == ePlayLevel.Boss)
		{
			RankData data = CRSystem.Instance.GetMyInfo(eRankType.Drive);
			if (data != null)
				totalScore += data.score;
		}
		else if(currentPlayLevel == ePlayLevel.Normal)
		{
			RankData data = CRSystem.Instance.GetMyInfo(eRankType.Boss);
			if (data != null)
				totalScore += data.score;
		}
		return totalScore;
	}

	/// <summary>
	/// During a TimeAttack play level the time-attack rank is returned whatever level is passed.
	/// </summary>
	public RankData GetMyInfo(ePlayLevel level)
	{
		// 강제적으로 타임어택 내 랭킹정보를 가져간다.
		if (CRSystem.Instance.currentPlayLevel == CRSystem.ePlayLevel.TimeAttack)
		{
			return TimeAttackRankingDataBase.instance.GetMyRank();
		}

		var list = this.GetRankDataList(level);
		foreach (RankData data in list)
		{
			if (data.isMe)
				return data;
		}

		return null;
	}

	public RankData GetRankInfo(eRankType type, long accountSeq)
	{
		foreach (RankData data in _rankData[(int)type])
		{
			if (data.accountSeq == accountSeq)
				return data;
		}

		return null;
	}

	/// <summary>
	/// The second argument is matched against accountSeq, not against a rank position.
	/// </summary>
	public RankData GetRankInfo(ePlayLevel level, long rankIndex)
	{
		var list = this.GetRankDataList(level);
		foreach (RankData data in list)
		{
			if (data.accountSeq == rankIndex)
				return data;
		}

		return null;
	}

	/// <summary>
	/// Adds only when no entry with the same accountSeq exists, so the first object stays and a
	/// later one is dropped; SetRankData relies on this when it refreshes an existing entry in
	/// place.
	/// </summary>
	public void AddRankData(eRankType type, RankData rankData)
	{
		RankData data = GetRankInfo(type, rankData.accountSeq);
		if (data == null)
			_rankData[(int)type].Add(rankData);
	}

	/// <summary>
	/// Returns the first entry, in list order, that is not the player and scores below the value.
	/// After SortRank the list is descending, so this is the best score under the value: for scores
	/// 900, 700 and 400 with value 800 it returns 700; for value 300 it returns null.
	/// </summary>
	public RankData GetCompareRank(eRankType type, long value)
	{
		List<RankData> rankdata = _rankData[(int)type];

		foreach (RankData data in rankdata)
		{
			if (data.isMe)
				continue;

			if (data.score >= value)
				continue;
			return data;
		}
		return null;
	}

	public RankData GetCompareRank(ePlayLevel level, long value)
	{
		var list = this.GetRankDataList(level);
		foreach (RankData data in list)
		{
			if (data.isMe)
				continue;

			if (data.score >= value)
				continue;
			return data;
		}

		return null;
	}

	public void SortRank(eRankType type)
	{
		SortRank(_rankData[(int)type]);
	}

	public void SortRank(ePlayLevel level)
	{
		List<RankData> rankData = this.GetRankDataList(level);
		SortRank(rankData);
	}

	/// <summary>
	/// Sorts ascending by score, reverses to descending, and numbers ranks 1, 2, 3 in that order,
	/// so equal scores still get distinct consecutive ranks. Scores 300, 500 and 100 become 500 at
	/// rank 1, 300 at rank 2 and 100 at rank 3.
	/// </summary>
	public void SortRank(List<RankData> data)
	{
		data.Sort(RankData_SortCompare);
		data.Reverse();

		int count = 1;
		foreach (RankData rank in data)
		{
			rank.rank = count;
			++count;
		}
	}

	private static int RankData_SortCompare(RankData a, RankData b)
	{
		return a.score.CompareTo(b.score);
	}

	/// <summary>
	/// Appends ten test entries with scores 0 to 900 and accountSeq 0 to 18 in steps of 2, the
	/// fourth flagged as the player; the list is not cleared first, so a second call gives twenty.
	/// After sorting, the player's 300 is rank 7.
	/// </summary>
	public void MakeEditorModePrevRankDataList()
	{
		for (int i = 0; i < 10; ++i)
		{
			RankData data = new RankData();
			data.carClass = CRSystem.eCarClassType.S;
			data.carNo = i;
			data.score = i * 100;
			data.gameMode = "001";
			data.accountSeq = i * 2;
			data.userId = "Test_" + i.ToString();
			data.nickname = "Test_" + i.ToString();
			data.isMe = i == 3 ? true : false;
			if (data.isMe)
			{
				data.userId = "Me_" + i.ToString();
				data.nickname = "Me_" + i.ToString();
			}
			_prevRankData.Add(data);
		}

		SortRank(_prevRankData);
	}

	/// <summary>
	/// A null response logs and returns, keeping the previous list of last week's results.
	/// </summary>
	public void SetPrevRankData(NetRecive.PrevRankList info)
	{
		if (info == null)
		{
			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("LastWeek Debuging  : PrevRankData Null");
			return;
		}

		_prevRankData.Clear();

		// _prevRankData에 들어가는 값이 한명당 total, driver 두개가 들어가있어서 각각 나누어서 total만 들어가게 함
		Hashtable droveTable = new Hashtable();
		// Three tables keyed by accountSeq: droveTable holds each account's first Normal ("001")
		// record, totalTable its first Boss ("002") record, and tempTable one fresh RankData per
		// account seen in any mode. Later duplicates of the same account and mode are ignored.
		Hashtable totalTable = new Hashtable();
		Hashtable tempTable = new Hashtable();
		for (int i = 0, count = info.length; i < count; ++i )
		{
			NetRecive.PrevRankList.FriendInfo data = info.GetFriendInfo(i);

			// 드라이브, 보스, 토탈 기록
			if (data.gameMode == "001") // Normal
			{
				if (!droveTable.ContainsKey(data.accountSeq))
				{
					RankData RDdata = new RankData();	// 한 유저당 한개만 생성
					SetDefaultRankData(RDdata, data); // 일단 초기 기본값 지정

					droveTable.Add(data.accountSeq, RDdata);	// 드라이브 기록에 적용
				}
			}
			else if (data.gameMode == "002") // Boss
			{
				if(!totalTable.ContainsKey(data.accountSeq))
				{
					RankData RDdata = new RankData();	// 한 유저당 한개만 생성
					SetDefaultRankData(RDdata, data); // 일단 초기 기본값 지정

					totalTable.Add(data.accountSeq, RDdata);	// 보스 기록에 적용
				}
			}

			// 모든 유저 조사
			if (!tempTable.ContainsKey(data.accountSeq))
			{ 
				RankData RDdata = new RankData();	// 한 유저당 한개만 생성
				RDdata.accountSeq = data.accountSeq;

				tempTable.Add(data.accountSeq, RDdata); // 모든유저 기록에 적용
			}	
		}

		// 이제 합치는 부분
		foreach(DictionaryEntry e in tempTable)
		{
			RankData allData = e.Value as RankData;
			RankData totalData = null;
			if (droveTable.ContainsKey(allData.accountSeq))
				totalData = droveTable[allData.accountSeq] as RankData;

			RankData bossData = null;
			if (totalTable.ContainsKey(allData.accountSeq))
				bossData = totalTable[allData.accountSeq] as RankData;

			// Normal is the primary source; Boss is added to it. When only Boss exists, it is used
			// alone; an account with neither is left out.
			RankData srcData, minusData;
			if (totalData != null)
			{
				srcData = totalData;
				minusData = bossData;
			}
			else
			{
				srcData = bossData;
				minusData = null;
			}
			if (srcData == null)
				continue;
			RankData selectData = srcData;

			// The combined score is Normal plus Boss, while names and car come from the higher of
			// the two, with ties keeping Normal; e.g. Normal 800 and Boss 1200 copy the Boss
			// record and store 2000.
			int score = srcData.score;
			if (minusData != null)
			{
				score += minusData.score;

				// 총합 스코어가 높은 유저의 데이터를 기준으로 조정함.
				if (srcData.score < minusData.score)
					selectData = minusData;
			}

			// CloneSelf copies every field, rank and gameMode included; the summed score then
			// replaces the copied one, and SortRank below reassigns the rank.
			allData.CloneSelf(selectData);
			allData.score = score;

			_prevRankData.Add(allData);
		}

		SortRank(_prevRankData);

		droveTable = null;
		totalTable = null;
		tempTable = null;
	}
	#region DummyUser
	/// <summary>
	/// A null response keeps the old dummies. Each dummy gets accountSeq -i (0, -1, -2 and so on)
	/// and a nickname looked up by the key "DummyUser" plus its index, e.g. "DummyUser2"; all are
	/// Normal-mode class A entries that cannot receive presents.
	/// </summary>
	public void SetDummyRankList(NetRecive.DummyUserList data)
	{
		if (data == null)
			return;
		
		m_Dummyusers.Clear();
		string dummyStr = "DummyUser";

		for (int i = 0; i < data.length; ++i)
		{
			RankData dummyUser = new RankData();
			dummyUser.accountSeq = -i;
			dummyUser.nickname = Localization.instance.Get(dummyStr + i);
			dummyUser.carNo = data.GetCarIndex(i);
			dummyUser.carClass = CRSystem.eCarClassType.A;
			dummyUser.score = data.GetScore(i);
			dummyUser.imageUrl = data.GetPictureUrl(i);
			dummyUser.canPresent = false;
			dummyUser.gameMode = "001";
			dummyUser.grade = "000";
			dummyUser.isDummy = true;
			m_Dummyusers.Add(dummyUser);
		}
	}

	#endregion
	/// <summary>
	/// Rebuilds the Drive, Boss and Total lists from a friend ranking response; a null response
	/// returns before anything is cleared.
	/// </summary>
	public void SetRankData(NetRecive.RankList info)
	{
		if (info == null)
			return;
		ClearRankDataAll();

		//미리 모든 리스트에 dummy 유저를 넣어준다.
		for (int i = 0; i < m_Dummyusers.Count; ++i)
		{ 
			// The same dummy object goes into both Drive and Total; dummies start with no Boss
			// entry, so the padding loop below gives each one a zero-score Boss copy.
			AddRankData(eRankType.Drive, m_Dummyusers[i]);
			AddRankData(eRankType.Total, m_Dummyusers[i]);
		}
        int friendCount = info.myFriendCount;
        // Records with mode "003" are skipped entirely. A "001" record fills Drive and a "002"
        // record fills Boss; SetRankData reuses an existing entry for the account, so a later
        // record in the same mode overwrites the earlier one.
        for (int i = 0, count = info.myFriendCount; i < count; ++i )
		{
			NetRecive.RankList.FriendInfo data = info.GetFriendInfo(i);

			if (data.gameMode == "003")
			{
				continue;
			}

			if (data.gameMode == "001")
			{
				SetRankData(eRankType.Drive, data);
			}
			else if (data.gameMode == "002")
			{
				SetRankData(eRankType.Boss, data);
			}


			// Total gets one entry per account, built from the first record seen; its score is
			// replaced later by UpdateTotalData.
			RankData TotalRank = GetRankInfo(eRankType.Total, data.accountSeq);
			if (TotalRank == null)
			{
				SetRankData(eRankType.Total, data);

			}	
		}

		/// 같은경우 늦게오는 데이터에 점수가 누락되는 점을 해결하기 위해 임시방편으로 해둠.
		
		List<RankData> totalRankData = GetRankDataList(eRankType.Total);
		// Pads each Total account so it has both a Drive and a Boss entry, copying identity from
		// the other mode with score 0 and carNo -1; UpdateTotalData needs both to exist.
		foreach (RankData totalRank in totalRankData)
		{
			RankData driversData = GetRankInfo(eRankType.Drive, totalRank.accountSeq);
			RankData bossData = GetRankInfo(eRankType.Boss, totalRank.accountSeq);

			if(driversData == null)
			{
				driversData = new RankData();
				driversData.CloneSelf(bossData);
				driversData.score = 0;
				driversData.carNo = -1;

				AddRankData(eRankType.Drive, driversData);
			}
			if(bossData == null)
			{
				bossData = new RankData();
				bossData.CloneSelf(driversData);
				bossData.score = 0;
				bossData.carNo = -1;

				AddRankData(eRankType.Boss, bossData);
			}

			// The Total entry shows the car of the higher-scoring mode, and the Boss car on a tie;
			// e.g. a padded Drive entry at 0 against Boss 400 shows the Boss car.
			totalRank.carNo = driversData.score > bossData.score ? driversData.carNo : bossData.carNo;
			totalRank.carClass = driversData.score > bossData.score ? driversData.carClass : bossData.carClass;
		}

		// Order matters: totals are summed before sorting so ranks use summed scores, and the
		// friend count goes to the achievement check last. A dummy's Total and Drive entries are
		// the same object, and its sum equals its Drive score because its Boss copy is 0.
		UpdateTotalData();
		SortRankAll();
		CheckGameCenterFriend(friendCount);
    }

	/// <summary>
	/// Runs only while logged in to the game center and only when the friend count exceeds the
	/// stored PrevFriendCount (default 0). It picks the highest threshold strictly below the count:
	/// 12 friends give index 1 (threshold 10), while exactly 5 gives -1 and sends nothing.
	/// </summary>
	private void CheckGameCenterFriend(int friendCount)
	{
		if (!IsGameCenterLogined)
		{
			return;
		}

		int prevFriendCount = PlayerPrefs.GetInt("PrevFriendCount", 0);
		if (friendCount > prevFriendCount)
		{
			int completeIndex = -1;
			for (int i = this.riskEffectLevel.Length -1; i >= 0; i--)
			{
				if (this.riskEffectLevel[i] < friendCount)
				{
					completeIndex = i;
					break;
				}
			}

			int alreadyCompleteIndex = PlayerPrefs.GetInt("PrevFriendIndex",-1);

			// An achievement is sent only when the index beats the one stored under
			// PrevFriendIndex (default -1), which is then saved so each level is sent once. iPhone
			// ids use index+1 (index 1 gives "friend_02"); other platforms append index+5 to the
			// prefix.
			if( alreadyCompleteIndex < completeIndex )
			{
				if(Application.platform == RuntimePlatform.IPhonePlayer)
					GameCenterManager.instance.SendAciveMentBehavior("friend_0" + (completeIndex + 1));
				else
					GameCenterManager.instance.SendAciveMentBehavior("YOUR_ACHIEVEMENT_ID_PREFIX" + (completeIndex + 5));

				PlayerPrefs.SetInt("PrevFriendIndex", completeIndex);

			}
		}
	}

	/// <summary>
	/// Total is sorted first and Drive after it, so an object held in both lists, such as a dummy,
	/// ends with its Drive rank.
	/// </summary>
	public void SortRankAll()
	{
		SortRank(eRankType.Total);
		SortRank(eRankType.Drive);
		SortRank(eRankType.Boss);
    }

	/// <summary>
	/// Copies a server friend record into a RankData and fills the display fields. eGlobalRankClass
	/// is dormancygroupType minus one, so group 1 maps to class value 0. Accounts that are not game
	/// friends take names from the social friend data, except the player's own record, recognised
	/// by gameServerUserID, which takes the profile and stores boastReject on the singleton.
	/// </summary>
	public void SetDefaultRankData(RankData gameData, NetRecive.RankList.FriendInfo dataFriend)
	{
		gameData.accountSeq = dataFriend.accountSeq;
		gameData.canPresent = dataFriend.isDeposit;
		gameData.sentPresent = dataFriend.isSentPresent;
		gameData.boastReject = dataFriend.isBoastRejection;
		gameData.currentBoastReject = gameData.boastReject;
		gameData.score = dataFriend.score;
		gameData.carNo = dataFriend.carNo;

		gameData.carClass = GetCarClassType(dataFriend.carClass);

		gameData.grade = dataFriend.grade;

		gameData.userId = dataFriend.userId;
		gameData.isDormancy = dataFriend.isDormancy;
		gameData.gameMode = dataFriend.gameMode;
		gameData.eGlobalRankClass = (GlobalRankingDefine.eClassType)(dataFriend.dormancygroupType - 1);
		gameData.isGameFriend = dataFriend.isGameFriend;

		if (!gameData.isGameFriend)
		{
			SocialPlatformData.SocialPlatformFriendData socialData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData(gameData.userId);
			SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;
			if (gameData.userId == userData.gameServerUserID)
			{
				gameData.isMe = true;
				gameData.nickname = userData.nickName;
				gameData.imageUrl = userData.profileImageUrl;

				gameData.messagageBlock = false;

				CRSystem.Instance.m_bBoastReject = gameData.boastReject;
			}
			else
			{
				gameData.isMe = false;
				gameData.messagageBlock = socialData.isMessageBlocked;
				gameData.nickname = socialData.nickName;
				gameData.imageUrl = socialData.profileImageUrl;
			}
		}
		else
		{
			// Game friends take name and picture from the full in-game friend list and get this
			// record's car written back into that friend; when no friend is found, those fields
			// keep their previous values.
			InGameFriendData socialData = CRSystem.Instance.GetIngameFriendInfo(gameData.accountSeq);

			if (socialData != null)
			{
				gameData.isMe = false;
				gameData.nickname = socialData.nickName;
				gameData.imageUrl = socialData.pictureUrl;
				gameData.messagageBlock = false;
				socialData.carNo = gameData.carNo;
				socialData.carClass = gameData.carClass;
			}
		}
	}

	/// <summary>
	/// Same mapping as the RankList overload, for last week's records, except that game-friend data
	/// is only read and no car is written back.
	/// </summary>
	public void SetDefaultRankData(RankData gameData, NetRecive.PrevRankList.FriendInfo dataFriend)
	{
		gameData.accountSeq = dataFriend.accountSeq;
		gameData.canPresent = dataFriend.isDeposit;
		gameData.sentPresent = dataFriend.isSentPresent;
		gameData.boastReject = dataFriend.isBoastRejection;
		gameData.currentBoastReject = gameData.boastReject;

		gameData.score = dataFriend.score;
		gameData.carNo = dataFriend.carNo;
		gameData.carClass = GetCarClassType(dataFriend.carClass);
		gameData.grade = dataFriend.grade;
		gameData.userId = dataFriend.userId;
		gameData.isDormancy = dataFriend.isDormancy;
		gameData.gameMode = dataFriend.gameMode;
		gameData.eGlobalRankClass = (GlobalRankingDefine.eClassType)(dataFriend.dormancygroupType - 1);
		gameData.isGameFriend = dataFriend.isGameFriend;

		if (!gameData.isGameFriend)
		{
			SocialPlatformData.SocialPlatformFriendData socialData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData(gameData.userId);
			SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;

			if (gameData.userId == userData.gameServerUserID)
			{
				gameData.isMe = true;
				gameData.nickname = userData.nickName;
				gameData.imageUrl = userData.profileImageUrl;

				gameData.messagageBlock = false;

				CRSystem.Instance.m_bBoastReject = gameData.boastReject;
			}
			else
			{
				gameData.isMe = false;
				gameData.messagageBlock = socialData.isMessageBlocked;
				gameData.nickname = socialData.nickName;
				gameData.imageUrl = socialData.profileImageUrl;
			}
		}
		else
		{
			InGameFriendData socialData = CRSystem.Instance.GetIngameFriendInfo(gameData.accountSeq);

			if (socialData != null)
			{
				gameData.isMe = false;
				gameData.nickname = socialData.nickName;
				gameData.imageUrl = socialData.pictureUrl;
				gameData.messagageBlock = false;
			}
		}
	}

	/// <summary>
	/// An existing entry for the account is refreshed in place and AddRankData then leaves the list
	/// unchanged; otherwise a new entry is filled and appended.
	/// </summary>
	public void SetRankData(eRankType type, NetRecive.RankList.FriendInfo data)
	{
		RankData gameData = GetRankInfo(type, data.accountSeq);
		if (gameData == null)
			gameData = new RankData();	// 생성을 해줌. if the RankData is not information, create to new RankData. 

		SetDefaultRankData(gameData, data);	// 기본 룰 세팅해줌 여기에 있던 내용을 함수로 분리시킴.
		AddRankData(type, gameData);
	}

	/// <summary>
	/// Sets each Total score to Drive plus Boss for the same account, e.g. 1200 and 300 give 1500;
	/// both entries have to exist, which the padding step in SetRankData provides.
	/// </summary>
	public void UpdateTotalData()
	{
		foreach (RankData data in _rankData[(int)eRankType.Total])
		{
			int value = 0;
			RankData temp = GetRankInfo(eRankType.Drive, data.accountSeq);
			value = temp.score;

			temp = GetRankInfo(eRankType.Boss, data.accountSeq);
			value += temp.score;

			data.score = value;
		}
	}

	#endregion

	public List<VersusData> m_versusDataList = new List<VersusData>();
	public List<InviteData> m_inviteData = new List<InviteData>();

	/// <summary>
	/// A match number already stored is ignored, so the first entry is kept.
	/// </summary>
	public void AddVersusData(VersusData data)
	{
		VersusData findData = GetMatchVersusData(data.matchNo);
		if (findData == null)
		{
			m_versusDataList.Add(data);
		}
	}

	public void RemoveVersusData()
	{
		m_versusDataList.Clear();
	}

	/// <summary>
	/// Removes the first entry with the match number; the break matters because changing a List
	/// during foreach makes the next iteration throw InvalidOperationException.
	/// </summary>
	public void RemoveVersusData(long matchNo)
	{
		foreach (VersusData data in m_versusDataList)
		{
			if (data.matchNo == matchNo)
			{
				m_versusDataList.Remove(data);
				break;
			}
		}
	}

	/// <summary>
	/// Returns the first stored match against that opponent, or null.
	/// </summary>
	public VersusData GetAccountSeqVersusData(long AccountSeq)
	{
		foreach (VersusData data in m_versusDataList)
		{
			if (data.versusAccountSeq == AccountSeq)
				return data;
		}
		return null;
	}

	public VersusData GetMatchVersusData(long matchNo)
	{
		foreach (VersusData data in m_versusDataList)
		{
			if (data.matchNo == matchNo)
				return data;
		}
		return null;
	}

	public InviteData GetInviteUser(string userId)
	{
		foreach (InviteData data in m_inviteData)
		{
			if (data.userId == userId)
				return data;
		}

		return null;
	}

	//본인 정보
	public void SetLoginInfo(NetRecive.Login login)
	{
		// playerLogin is static and read by IsConnectGameServer, so it belongs to the process
		// rather than to the current singleton object.
		playerLogin = true;

		pubTakeTrophy = login.takeTrophy;
		newWeek = login.newWeek;
		newPresent = login.mailBox;
		purchased = login.cashPurchaseEvent;
		newWeekFriendRankStart = login.newWeekFriendRankStart;

		SevenDayAttendDataBase.instance.m_AttendResultCode = login.attendResultCode;
		SevenDayAttendDataBase.instance.m_AttendDay = login.attendDay;

		// The mailbox notification runs after newPresent is stored, so a handler reading that
		// property sees the new value.
		GameEventSystem.instance.OnMailBoxNewItem(newPresent);

		//register user gamecenter id
		PlayerPrefs.SetString("GSP_Social_ID", SocialPlatformDataBase.instance.userData.userID);

	}

	/// <summary>
	/// A dormancy ticket, like the tutorial the server records as done, counts as completing the tutorial. The car data is refreshed only when
	/// isOpenBox is true.
	/// </summary>
	public void SetUserInfo(NetRecive.UserInfo data, bool isOpenBox)
	{
		if (data.dormancyTicket || data.isCompleteTutorial)
		{
			SetTutorialComplete();
		}

		PlayerDataBase.instance.UpdateMyTicket(data);

		int driverIndex;
		// trialDriver 0 means no trial; otherwise it is one-based, so 3 selects driver index 2.
		if (data.trialDriver == 0)
			driverIndex = data.currentDriverIndex;
		else
			driverIndex = data.trialDriver - 1;
		// InitDriver comes first because SelectDriver indexes m_drivers; it does nothing when the
		// table already exists.
		InitDriver();
		SelectDriver(driverIndex);

		if (isOpenBox)
		{
			// Copies the server's current-car levels and class onto the shared car record and
			// marks it owned; an unknown car index only logs.
			CarDynamicData cardata = CarInfoManager.instance.GetCarDataByIndex(data.currentCarIndex);
			if (cardata != null)
			{
				m_currentCarName = cardata.carName;
				cardata.carSeq = data.currentCarSeq;
				cardata.accelLevel = data.currentAccel;
				cardata.speedLevel = data.currentSpeed;
				cardata.oilLevel = data.currentOil;
				cardata.userCarClassType = GetCarClassType(data.currentCarClass);
				cardata.isHaveCar = true;
			}
			else
			{
				if(Glocalization.instance.spec.isDebugLog)
					Debug.Log("SetUserInfo() carInfo is null");
			}
			if (data.lengthChangeCarInfo > 0)
			{
				SetUserAchievement(data.changeCarInfo, true, false);
			}
		}

		if (data.lengthChangeAchievementInfo != 0)
		{
			AchievementData mission = new AchievementData();
			List<AchievementData> missionUpdateaList = new List<AchievementData>();

			// Each changed achievement updates the manager and is collected for a single alarm
			// popup shown after the loop.
			for (int i = 0; i < data.lengthChangeAchievementInfo; i++)
			{
				AchievementManager.UpdateAchievementData(data.GetChangeAchievementIDX(i), data.GetChangeAchievementStatus(i));

				mission.id = data.GetChangeAchievementIDX(i);
				mission.missionType = data.GetChangeAchievementType(i);
				mission.cdnNo= data.GetChangeAchievementCdnNO(i);
				mission.target_val = data.GetChangeAchievementStatus(i);
				mission.cur_val = data.GetChangeAchievementStatus(i);

				missionUpdateaList.Add(mission);
			}

			AchievementAlarmPopup.Create(missionUpdateaList.ToArray());
		}
	}

	/// <summary>
	/// A null array returns false without touching the car manager; otherwise the call is forwarded
	/// and true returned.
	/// </summary>
	public bool SetUserAchievement(int[] achievementComplete, bool boolAddRiding, bool LaterAction)
	{
		if (achievementComplete == null)
			return false;

		CarInfoManager.instance.UpdateMission(achievementComplete, boolAddRiding, LaterAction);

		return true;
	}
	/// <summary>
	/// Read from and written to PlayerPrefs on every access, with no cached copy; the default is 0.
	/// </summary>
	public int isFirstArrow
	{
		get
		{
			int menuNumber = PlayerPrefs.GetInt("IsFirstArrow", 0);
			return menuNumber;
		}

		set
		{
			PlayerPrefs.SetInt("IsFirstArrow", value);
		}
	}

	public Hashtable m_hashTable = new Hashtable();
	/// <summary>
	/// Backing store for session flags that are not saved: each key is a string, values are boxed,
	/// and each getter here returns false or 0 when its key is absent. A getter's cast must match
	/// the stored type, which each typed property's setter provides, e.g. raceValue always boxes a
	/// long.
	/// </summary>
	private Hashtable hashList = new Hashtable();

	#region Mail
	public bool viewInviteEvent
	{
		get
		{
			if (hashList.ContainsKey("viewInviteEvent"))
			{
				return (bool)hashList["viewInviteEvent"];
			}
			return false;
		}

		set
		{
			if (hashList.ContainsKey("viewInviteEvent"))
			{
				hashList["viewInviteEvent"] = value;
			}
			else
			{
				hashList.Add("viewInviteEvent", value);
			}
		}
	}

	public bool newWeek
	{
		get
		{
			if (hashList.ContainsKey("newWeek"))
			{
				return (bool)hashList["newWeek"];
			}
			return false;
		}

		set
		{
			if (hashList.ContainsKey("newWeek"))
			{
				hashList["newWeek"] = value;
			}
			else
			{
				hashList.Add("newWeek", value);
			}
		}
	}

	public bool pubTakeTrophy
	{
		get
		{
			if (this.hashList.ContainsKey("takeTrophy"))
			{
				return (bool)this.hashList["takeTrophy"];
			}
			return false;
		}

		set
		{
			if (!this.hashList.ContainsKey("takeTrophy"))
			{
				this.hashList.Add("takeTrophy", value);
				return;
			}
			this.hashList["takeTrophy"] = value;
		}
	}

	public bool newPresent
	{
		get
		{
			if (hashList.ContainsKey("newPresent"))
			{
				return (bool)hashList["newPresent"];
			}
			return false;
		}

		set
		{
			if (!hashList.ContainsKey("newPresent"))
			{
				hashList.Add("newPresent", value);
			}
			else
			{
				hashList["newPresent"] = value;
			}
		}
	}

	public bool purchased
	{
		get
		{
			if (hashList.ContainsKey("purchased"))
			{
				return (bool)hashList["purchased"];
			}
			return false;
		}

		set
		{
			if (!hashList.ContainsKey("purchased"))
			{
				hashList.Add("purchased", value);
			}
			else
			{
				hashList["purchased"] = value;
			}
		}
	}

	/// <summary>
	/// Null until login stores a value, through the generic helpers below.
	/// </summary>
	public string newWeekFriendRankStart
	{
		get
		{
		return getDataFromDataHash<string>("newWeekFriendRankStart");
		}

		set
		{
			setDataFromDataHash<string>("newWeekFriendRankStart", value);
		}
	}

	#endregion
	public bool m_bBoastReject
	{
		get
		{
			if (hashList.ContainsKey("boastRejection"))
			{
				return (bool)hashList["boastRejection"];
			}
			return false;
		}

		set
		{
			if (!hashList.ContainsKey("boastRejection"))
			{
				hashList.Add("boastRejection", value);
			}
			else
			{
				hashList["boastRejection"] = value;
			}
		}
	}

	public long LobbyInitCount
	{
		get
		{
			if (hashList.ContainsKey("lobbyInitCount"))
			{
				return (long)hashList["lobbyInitCount"];
			}
			return 0;
		}

		set
		{
			if (!hashList.ContainsKey("lobbyInitCount"))
			{
				hashList.Add("lobbyInitCount", value);
			}
			else
			{
				hashList["lobbyInitCount"] = value;
			}
		}
	}

	public long MyCarhouseEnterCount
	{
		get
		{
			if (hashList.ContainsKey("myCarHouseEnterCount"))
			{
				return (long)hashList["myCarHouseEnterCount"];
			}
			return 0;
		}

		set
		{
			if (!hashList.ContainsKey("myCarHouseEnterCount"))
			{
				hashList.Add("myCarHouseEnterCount", value);
			}
			else
			{
				hashList["myCarHouseEnterCount"] = value;
			}
		}
	}

	private bool _startBoostPlay = false;
	public bool startBoostPlay
	{
		get
		{
			return _startBoostPlay;
		}
		set
		{
			_startBoostPlay = value;
		}
	}

	/// <summary>
	/// Written from each game-start response by UpdateServerData; 0 before the first one.
	/// </summary>
	public long raceValue
	{
		get
		{
			if (hashList.ContainsKey("raceValue"))
			{
				return (long)hashList["raceValue"];
			}
			return 0;
		}

		set
		{
			if (!hashList.ContainsKey("raceValue"))
			{
				hashList.Add("raceValue", value);
			}
			else
			{
				hashList["raceValue"] = value;
			}
		}
	}

	/// <summary>
	/// Defaults to 1 when never saved, while most other PlayerPrefs flags here default to 0.
	/// </summary>
	public int canAgreementPrivacy
	{
		get
		{
			int canAgreementPrivacy = PlayerPrefs.GetInt("canAgreementPrivacy", 1);
			return canAgreementPrivacy;
		}

		set
		{
			PlayerPrefs.SetInt("canAgreementPrivacy", value);
		}
	}

	/// <summary>
	/// Returns default(T) for a missing key, e.g. null for string or 0 for int; a stored value of
	/// another type makes the cast throw InvalidCastException.
	/// </summary>
	protected T getDataFromDataHash<T>(string key)
	{
		if (hashList.ContainsKey(key))
		{
			return (T)hashList[key];
		}
		return default(T);
	}

	protected void setDataFromDataHash<T>(string key, T value)
	{
		if (!hashList.ContainsKey(key))
		{
			hashList.Add(key, value);
		}
		else
		{
			hashList[key] = value;
		}
	}

	public int isNewMyCarRoom
	{
		get
		{
			int checkMyRoom = PlayerPrefs.GetInt("isNewMyCarRoom", 0);
			return checkMyRoom;
		}

		set
		{
			PlayerPrefs.SetInt("isNewMyCarRoom", value);
		}
	}

	public int isNewInvite
	{
		get
		{
			int isNewInvite = PlayerPrefs.GetInt("isNewInvite", 0);
			return isNewInvite;
		}

		set
		{
			PlayerPrefs.SetInt("isNewInvite", value);
		}
	}
	/// <summary>
	/// Defaults to 1; SoundPlaying writes it straight into AudioListener.volume, so 0 mutes and 1
	/// plays at full volume.
	/// </summary>
	public int isSound
	{
		get
		{
			int isSound = PlayerPrefs.GetInt("isSound", 1);
			return isSound;
		}

		set
		{
			PlayerPrefs.SetInt("isSound", value);
		}
	}

	#region Layer ===================================
	/// <summary>
	/// Sets the layer on the object and then, depth first, on every descendant.
	/// </summary>
	public static void SetLayer(GameObject go, string layerName)
	{
		go.layer = LayerMask.NameToLayer(layerName);

		Transform t = go.transform;

		for (int i = 0; i < t.childCount; ++i)
		{
			CRSystem.SetLayer(t.GetChild(i).gameObject, layerName);
		}

	}
	#endregion ========================================

	/// <summary>
	/// Separate from m_currentCarName; nothing here keeps the two in step.
	/// </summary>
	private string m_strCurrentCarName;

	public string GetCurrentCarName
	{
		get
		{
			return m_strCurrentCarName;
		}

		set
		{
			m_strCurrentCarName = value;
		}
	}

	public bool useSectionRecord = true;
	/// <summary>
	/// Cached best times for the five sections, one per eSectionBestRapTimeKey member;
	/// UpdateSectionBestRapTime fills it from PlayerPrefs.
	/// </summary>
	public int[] m_sectionBestTime = new int[5];

	/// <summary>
	/// Reads each section in order, advancing the enum with ++ so index 0 uses
	/// FirstSectionBestRapTime's name as its key and index 4 FifthSectionBestRapTime's; unsaved
	/// sections read 0.
	/// </summary>
	public void UpdateSectionBestRapTime()
	{
		eSectionBestRapTimeKey keyEum = eSectionBestRapTimeKey.FirstSectionBestRapTime;
		for (int i = 0; i < m_sectionBestTime.Length; ++i)
		{
			m_sectionBestTime[i] = PlayerPrefs.GetInt(keyEum.ToString(), 0);
			keyEum++;
		}
	}

	/// <summary>
	/// The int key is cast to the enum and its name used as the PlayerPrefs key, e.g. 2 saves under
	/// ThirdSectionBestRapTime; the cache is reloaded afterwards so GetSectionBestRapTime sees the
	/// new value.
	/// </summary>
	public void SetSectionBestRapTime(int key, int value)
	{
		PlayerPrefs.SetInt(((eSectionBestRapTimeKey)key).ToString(), value);
		UpdateSectionBestRapTime();
	}

	/// <summary>
	/// Reads only the cache, so it returns 0 until UpdateSectionBestRapTime or
	/// SetSectionBestRapTime has run; keys outside 0 to 4 throw IndexOutOfRangeException.
	/// </summary>
	public int GetSectionBestRapTime(int Key)
	{
		return m_sectionBestTime[Key];
	}

    #region //드랍트레한 알파벳들 => 저장하고 
	private bool isAchievenment;
	public int m_nCollectCount;
	/// <summary>
	/// Collection flags keyed 0 to MAX_COLLECTIONALBUMCOUNT - 1.
	/// </summary>
	public Dictionary<int, bool> dropEventItem = new Dictionary<int, bool>();
	public int MAX_COLLECTIONALBUMCOUNT = 17;
	public int m_nAlbumIndex;
	public int DEFAULT_INVENTORY_COUNT = 20;

    public bool isNewAchievementComplete
    {
        get
        {
            return isAchievenment;
        }
        set
        {
            isAchievenment = value;
        }
    }

    /// <summary>
    /// Dictionary.Add throws on an existing key, so this can run once per instance;
    /// ResetDropAlphabet uses the indexer and works whether or not this ran first.
    /// </summary>
    public void InitDropAlphabet()
	{
		for (int i = 0; i < MAX_COLLECTIONALBUMCOUNT; i++)
		{
			dropEventItem.Add(i, false);
		}
	}

	public void ResetDropAlphabet()
	{
		for (int i = 0; i < MAX_COLLECTIONALBUMCOUNT; i++)
		{
			dropEventItem[i] = false;
		}
	}

	/// <summary>
	/// Values are one-based: [1, 5] marks keys 0 and 4. SetLetterIndex filters out values below 1
	/// before calling.
	/// </summary>
	public void SetGatherAlphabet(int[] wordArray)
	{
		for (int i= 0; i < wordArray.Length; i++)
        {
			dropEventItem[wordArray[i]-1] = true;
		}
	}

	#endregion

	#region Equipment
	private ItemInventory _iteminventory = new ItemInventory();

	public ItemInventory m_Iteminventory
	{
		get
		{
			return _iteminventory;
		}

		set
		{
			_iteminventory = value;
		}

	}

	/// <summary>
	/// The inventory is recreated if it was set to null, then the slot capacity and item count are
	/// taken from the server.
	/// </summary>
	public void UpdateInvenCount(NetRecive.InventoryInfo info)
	{
		if (m_Iteminventory == null)
		{
			m_Iteminventory = new ItemInventory();
		}
		m_Iteminventory.inventorycount = info.count;
		m_Iteminventory.itemcount = info.itemCount;
	}

	public void UpdateBuyInvenSpace(NetRecive.BuyInventory info)
	{
		if (m_Iteminventory == null)
		{
			m_Iteminventory = new ItemInventory();
		}
		m_Iteminventory.inventorycount = info.count;
	}

	/// <summary>
	/// Rebuilds the equipment inventory from the server list. An item index missing from the static
	/// table logs a warning and stops the loop, so items before it remain and the rest are not
	/// added.
	/// </summary>
	public void UpdateServerEquipItem(NetRecive.EquipItemListInfo info)
	{
		if (m_Iteminventory == null)
		{
			m_Iteminventory = new ItemInventory();
		}
		m_Iteminventory.ClearData();

		int count = info.length;
		for (int i = 0; i < count; ++i)
		{
			EquipItem.EquipItemData itemData = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(info.GetIdx(i));
			if (itemData == null)
			{
				Debug.LogWarning("failed not found ItemData : " + info.GetIdx(i));
				return;
			}
			EquipItemDynamicData equimentData = new EquipItemDynamicData();
			equimentData.Build(itemData);
			equimentData.itemGrade = EquipItemDefines.StrToEnum.GetItemGrade(info.GetGrade(i));
			equimentData.SID = info.GetSID(i);
			equimentData.reinforceLV = info.GetLv(i);
			// Both sub-option indexes are added, the first and then the second.
			equimentData.subOptionData.AddSubOption(info.GetSubIdx(i));
			equimentData.subOptionData.AddSubOption(info.GetSubIdx2(i));
			equimentData.isReinforceequip = false;

			m_Iteminventory.AddItem(equimentData);
		}
	}

	/// <summary>
	/// A new SID is added only when its static item exists; a known SID is replaced with the given
	/// data.
	/// </summary>
	public void UpdateServerEquipItemFromIndex(string sid, EquipItemDynamicData info)
	{
		if (m_Iteminventory.GetItembyIdx(sid) == null)
		{
			EquipItem.EquipItemData itemData = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(info.staticData.index);
			if (itemData == null)
			{
				Debug.LogWarning("failed not found ItemData : " + info.staticData.index);
				return;
			}
			m_Iteminventory.AddItem(info);
		}
		else m_Iteminventory.UpdataItem(info);
	}

	/// <summary>
	/// Clears and reinitialises all slots, then for each entry sets the slot state (1 when GetSlot
	/// is true, 0 otherwise) and, when the slot data index is non-zero and found, equips a built
	/// item. The loading object is released at the end.
	/// </summary>
	public void UpdateDriverSlotInfo(NetRecive.SlotInfo info)
	{
		PlayerDataBase.instance.ClearAllSlot();
		PlayerDataBase.instance.InitSlotState();

		for (int i = 0; i < info.length; ++i)
		{
			PlayerDataBase.instance.SetSlotState((EquipSlotDefines.eSlotType)info.GetIdx(i), (EquipSlotDefines.eSlotState)(info.GetSlot(i) == true ? 1 : 0));

			EquipItem.EquipItemData itemData = null;
			if (info.GetSlotData(i) != 0)
			{
				itemData = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(info.GetSlotData(i));
			}


			EquipItemDynamicData equimentData = new EquipItemDynamicData();
			if (itemData != null)
			{
				equimentData.Build(itemData);
				equimentData.SID = info.GetSID(i);
				equimentData.reinforceLV = info.GetLv(i);
				equimentData.itemGrade = EquipItemDefines.StrToEnum.GetItemGrade(info.GetGrade(i));
				equimentData.staticData.itemName = info.GetIDx(i);

				equimentData.subOptionData.AddSubOption(info.GetSubIdx(i));
				equimentData.subOptionData.AddSubOption(info.GetSubIdx2(i));
				PlayerDataBase.instance.SetSlotItemData(equimentData, (EquipSlotDefines.eSlotType)info.GetIdx(i));
			}
		}
		Loading.ReleaseObject();
	}
	#endregion Equipment=============================
	private string _serverPriceMoney = "AVEO";
	public string m_serverPriceMoney
	{
		get
		{
			return _serverPriceMoney;
		}

		set
		{
			if (_serverPriceMoney != value)
				_serverPriceMoney = value;
		}
	}

	private bool m_RankChange;
	private bool m_RankSame;
	private bool m_VersusReceive;

	public bool isRankChange
	{
		get
		{
			return m_RankChange;
		}
		set
		{
			m_RankChange = value;
		}
	}

	public bool isStillRank
	{
		get
		{
			return m_RankSame;
		}
		set
		{
			m_RankSame = value;
		}
	}
	public bool isVersusReceive
	{
		get
		{
			return m_VersusReceive;
		}
		set
		{
			m_VersusReceive = value;
		}
	}

	/// <summary>
	/// Increments the ride count of the first trial car with that number; an unknown car is
	/// ignored, and maxRideCnt is not checked here.
	/// </summary>
	public void InCreaseTrialCount(int carNo)
	{
		for (int i = 0, count = m_TrialDataList.Count; i < count; ++i)
		{
			if (m_TrialDataList[i].carNo == carNo)
			{
				m_TrialDataList[i].currentRideCnt++;
				return;
			}
		}
	}

	#region BaseScreen UI
	/// <summary>
	/// Open popups, most recent last; destroyed entries can remain as Unity null objects until a
	/// pass removes them.
	/// </summary>
	private List<GameObject> _popupStack = new List<GameObject>();
	public ePopupState m_ePopupState = ePopupState.Close;
	public int m_nPopupDepth;

	public int GetPopupCount()
	{
		return _popupStack.Count;
	}

	/// <summary>
	/// A null argument destroys every popup. Otherwise the stack is walked from the bottom,
	/// dropping destroyed entries (--i revisits the slot RemoveAt shifted into) until the given
	/// object is destroyed and removed; if it is absent, nothing is destroyed but dead entries are
	/// still pruned.
	/// </summary>
	public void DestroyCurrentPopup(GameObject go)
	{
		if (go != null)
		{
			for (int i = 0; i < _popupStack.Count; ++i)
			{
				if (_popupStack[i] == null)
				{
					_popupStack.RemoveAt(i);
					--i;
				}
				else if (_popupStack[i] == go)
				{
					NGUITools.DestroyImmediate(_popupStack[i]);
					_popupStack.RemoveAt(i);
					break;
				}
			}
		}
		else
		{
			DestroyAllPopup();
		}
	}

	/// <summary>
	/// Destroys and removes the top entry; an empty stack is a no-op.
	/// </summary>
	public void DestroyCurrentPopup()
	{

		if (_popupStack.Count <= 0)
			return;

		int index = _popupStack.Count - 1;

		NGUITools.DestroyImmediate(_popupStack[index]);
		_popupStack.RemoveAt(index);
	}

	/// <summary>
	/// Skips entries already destroyed, destroys the rest immediately, then empties the stack.
	/// </summary>
	public void DestroyAllPopup()
	{
		for (int i = 0, length = _popupStack.Count; i < length; ++i)
		{
			if (_popupStack[i] == null)
				continue;

			NGUITools.DestroyImmediate(_popupStack[i]);
		}

		_popupStack.Clear();
	}

	public void AddPopup(GameObject go)
	{
		_popupStack.Add(go);
	}
	#endregion

	#region Scene
	private eScene _currentScene;
	private eLobbyTabPage _currentPage;
	/// <summary>
	/// Starts at MaxCount, a value past the last real page, until SetPage first changes the page.
	/// </summary>
	private eLobbyTabPage _previousPage = eLobbyTabPage.MaxCount;

	public eScene currentScene
	{
		get
		{
			return _currentScene;
		}
		set
		{
			_currentScene = value;
		}
	}

	public eLobbyTabPage currentPage
	{
		get
		{
			return _currentPage;
		}
		set
		{
			_currentPage = value;
		}
	}

	public eLobbyTabPage m_ePreviousLobbyPage
	{
		get
		{
			return _previousPage;
		}
		set
		{
			_previousPage = value;
		}
	}

	/// <summary>
	/// Selecting the current page again returns early so the previous page is not overwritten with
	/// the current one: Rank, then Shop, then Shop leaves the previous page at Rank.
	/// </summary>
	public void SetPage(eLobbyTabPage page)
	{
		if(page == currentPage)
			return;

		m_ePreviousLobbyPage = currentPage;
		currentPage = page;
	}

	public eLobbyTabPage GetCurrentPage()
	{
		return _currentPage;
	}

	public eLobbyTabPage GetPreviousPage()
	{
		return _previousPage;
	}
    #endregion
    #region Tutorial
	public eTutorialState m_eTutorialState;
	private int _tutorialState;
	private bool _isTutorialComplete;
	public bool isTutorialCompleteInGame;
	public bool isTutorialSkip;
	private bool _isWaitSetTutorialComplete;
	private bool _isWaitShowTutorial;
	private LobbyTabButtonContents _lobbyTabButtonContents;
	private bool bChangeGameMode;
	private bool _onAppLaunch;
	private bool bSameVersionFlag;

    /// <summary>
    /// The getter recomputes the flag from _tutorialState each time, so setting it to true does not
    /// stick while _tutorialState is 0; only SetTutorialComplete changes that state.
    /// </summary>
    public bool isTutorialComplete
	{
		get
		{
			if(_tutorialState == 0)
			{
				_isTutorialComplete = false;
			}
			else
			{
				_isTutorialComplete = true;
			}
			return _isTutorialComplete;
		}

		set
		{
			_isTutorialComplete = value;
		}
	}

    /// <summary>
    /// When called while the loaded level is "Game", the in-game completion flag is also set. The
    /// state and both wait flags are raised together, so checks such as LotteryPointEvent see the
    /// tutorial as finished.
    /// </summary>
    public void SetTutorialComplete()
    {
        if (Application.loadedLevelName == "Game")
        {
            isTutorialCompleteInGame = true;
        }
        _tutorialState = 1;
        isTutorialComplete = true;
        isWaitShowTutorial = true;
        isWaitSetTutorialComplete = true;
    }

    public bool isWaitSetTutorialComplete
    {
        get
        {
            return _isWaitSetTutorialComplete;
        }

        set
        {
            _isWaitSetTutorialComplete = value;
        }
    }

    public bool isWaitShowTutorial
    {
        get
        {
            return _isWaitShowTutorial;
        }

        set
        {
            _isWaitShowTutorial = value;
        }
    }

	public LobbyTabButtonContents lobbyTabButtonContents
	{
		get
		{
			return _lobbyTabButtonContents;
		}

		set
		{
			_lobbyTabButtonContents = value;
		}
	}

	public bool isChangeGameMode
	{
		get
		{
			return bChangeGameMode;
		}

		set
		{
			bChangeGameMode = value;
		}
	}

	public bool onAppLaunch
	{
		get
		{
			return _onAppLaunch;
		}

		set
		{
			_onAppLaunch = value;
		}
	}
    #endregion

	/// <summary>
	/// True only when the lottery-point content is enabled, the debug delay flag is off, offline
	/// mode is off, isWaitSetTutorialComplete is set and no game mode change is pending.
	/// </summary>
	public bool LotteryPointEvent
	{
		get
		{
			if (ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.LotteryPointEvent) && !bNetworkDelay_DEBUG && !OfflineManager.instance.isOfflineMode && isWaitSetTutorialComplete && !isChangeGameMode)
				return true;
			return false;
		}
	}
	public bool onSameVersionFlag
	{
		get
		{
			return bSameVersionFlag;
		}

		set
		{
			bSameVersionFlag = value;
		}
	}

	/// <summary>
	/// Consumable counts keyed by eItemCode in a Hashtable; absent codes read as 0 and as not
	/// owned.
	/// </summary>
	public class ItemInfo
	{
		private Hashtable list = new Hashtable();

		public int GetItemCount(eItemCode type)
		{
			if (!list.Contains(type))
				return 0;
			return (int)list[type];
		}

		/// <summary>
		/// ToolBox is clamped to 0 or 1, so 3 stores 1 and -2 stores 0; other codes store the count
		/// as given.
		/// </summary>
		public void SetItemCount(eItemCode type, int count)
		{
			int value = 0;
			if (type == eItemCode.ToolBox)
				value = Mathf.Clamp(count, 0, 1);
			else
				value = count;

			if (!list.Contains(type))
				list.Add(type, value);
			else
				list[type] = value;
		}

		/// <summary>
		/// Decrements with a floor of 0, e.g. 1 becomes 0 and 0 stays 0; the code has to be
		/// present, since a missing key yields null and the unboxing cast then throws.
		/// </summary>
		public void DelItemCount(eItemCode type)
		{
			int count = (int)list[type] - 1;
			list[type] = count < 0 ? 0 : count;
		}

		public bool IsHaveItem(eItemCode type)
		{
			if (!list.Contains(type))
				return false;
			return (int)list[type] > 0;
		}

		public void ClearData()
		{
			list.Clear();
		}

		/// <summary>
		/// Casts unchecked: a count above int.MaxValue wraps to a negative int before being stored.
		/// </summary>
		public void SetItemCount(eItemCode type, uint count) { SetItemCount(type, (int)count); }
	}

	public class ItemUnit
	{
		public bool autoUse;
		public bool used;
		public int itemCode;
		public int itemCount;
	}

	public class MailBoxData
	{
		public long presentSeq;
		public string senderType;
		public long accountSeq;
		public long presentQty;
		public string acceptableDate;
		public string nickName;
		public string presentType;
		public long itemNo;
	}

	/// <summary>
	/// One ranking row; the same type serves the Drive, Boss and Total lists, last week's list, the
	/// dummies and versus data.
	/// </summary>
	public class RankData
	{
		public eCarClassType carClass;
		public bool canPresent;
		public bool sentPresent;
		public int carNo;
		public int rank;
		public int score;
		public string gameMode;
		public long accountSeq;
		public string userId;
		public string grade;
		public string nickname;
		public string imageUrl;
		public bool isMe;
		public bool boastReject;
		public bool currentBoastReject;
		public bool messagageBlock;
		public bool isDormancy;
		public int dormancyCount;
		public GlobalRankingDefine.eClassType eGlobalRankClass;
		public bool isDummy;
		public bool isGameFriend;

		/// <summary>
		/// Copies every field, accountSeq and rank included, so a clone matches its source until
		/// fields are changed.
		/// </summary>
		public void CloneSelf(RankData srcData)
		{
			carClass = srcData.carClass;
			canPresent = srcData.canPresent;
			sentPresent = srcData.sentPresent;
			carNo = srcData.carNo;
			rank = srcData.rank;
			score = srcData.score;
			gameMode = srcData.gameMode;
			accountSeq = srcData.accountSeq;
			userId = srcData.userId;
			grade = srcData.grade;
			nickname = srcData.nickname;
			imageUrl = srcData.imageUrl;
			isMe = srcData.isMe;
			boastReject = srcData.boastReject;
			currentBoastReject = srcData.currentBoastReject;
			messagageBlock = srcData.messagageBlock;
			isDormancy = srcData.isDormancy;
			dormancyCount = srcData.dormancyCount;
			eGlobalRankClass = srcData.eGlobalRankClass;
			isDummy = srcData.isDummy;
			isGameFriend = srcData.isGameFriend;
		}
	}

	public class InGameFriendData
	{
		public long accountSeq;
		public string nickName;
		public string pictureUrl;
		public int lastLoginTime;
		public int carNo;
		public eCarClassType carClass;
		public bool isDelete;

		/// <summary>
		/// Copies identity and status but not carNo or carClass.
		/// </summary>
		public void SetIngameFriend(InGameFriendData data)
		{
			accountSeq = data.accountSeq;
			nickName = data.nickName;
			pictureUrl = data.pictureUrl;
			lastLoginTime = data.lastLoginTime;
			isDelete = data.isDelete;
		}
	}

	public class VersusData
	{
		public long matchNo;
		public string gameMode;
		public long score;
		public long gold;
		public long chacha;
		public long carDestroy;
		public long distance;
		public long versusAccountSeq;
		public long versusScore;
		public long versusGold;
		public long versusChacha;
		public long versusCarDestroy;
		public long versusDistance;
		public string matchResult;
		public string updateDate;
		public RankData rankData;
	}

	public class InviteData
	{
		public string userId;
		public string inviteDate;
		private bool _enable = true;

		public bool enable
		{
			get { return _enable; }
			set { _enable = value; }
		}
	}

	/// <summary>
	/// Equipment keyed by SID string with a slot capacity of 20 by default. itemcount is a separate
	/// counter, raised by AddItem for each new SID and overwritten by UpdateInvenCount; RemoveItem
	/// and ClearData leave it unchanged.
	/// </summary>
	public class ItemInventory
	{
		public int itemcount;
		private Hashtable list = new Hashtable();
		public int inventorycount = 20;

		public Hashtable GetItemList()
		{
			return list;
		}

		public EquipItemDynamicData GetItembyIdx(string sid)
		{
			if (!list.Contains(sid))
				return null;
			return (EquipItemDynamicData)list[sid];
		}

		/// <summary>
		/// A SID already present is ignored and the counter is not raised.
		/// </summary>
		public void AddItem(EquipItemDynamicData data)
		{
			if (!list.Contains(data.SID))
			{
				list.Add(data.SID, data);
				itemcount++;
			}
		}

		public void SetUsedItem(string sid, bool isMaterialItem)
		{
			EquipItemDynamicData data = (EquipItemDynamicData)list[sid];
			data.isReinforceequip = isMaterialItem;
			UpdataItem(data);
		}

		/// <summary>
		/// The indexer adds the SID when it is missing, without raising itemcount.
		/// </summary>
		public void UpdataItem(EquipItemDynamicData data)
		{
			list[data.SID] = data;
		}

		public void RemoveItem(string sid)
		{
			if (list.Contains(sid))
				list.Remove(sid);
		}

		/// <summary>
		/// True while there is room: 19 items with a capacity of 20 gives true, 20 gives false.
		/// </summary>
		public bool IsEmptyInven()
		{
			if (list.Count >= inventorycount)
				return false;
			return true;
		}

		public int GetEquipItemCount()
		{
			return list.Count;
		}

		public void ClearData()
		{
			list.Clear();
		}
	}

	public class TrialData
	{
		public int carNo;
		public int currentRideCnt;
		public int maxRideCnt;
		public string carClass;
		public bool TrialCar;
	}

	public delegate void EventHandle_ParamBool(bool value);
	public delegate void EventHandle_ParamInt(int value);

	/// <summary>
	/// Names R to C are the class strings GetCarClassType accepts; E and Class_3 follow
	/// MAX_COUNT_CLASS and lie outside its search.
	/// </summary>
	public enum eCarClassType
	{
		R = 0,
		S,
		A,
		B,
		C,
		MAX_COUNT_CLASS,
		E,
		Class_3,
	}

	public enum eCostType
	{
		Gold = 0,
		Trophy = 1,
		None,
	}

	public enum eDormancyRewardType
	{
		Car = 0,
		Gold,
		MaxCount,
	}

	public enum eInGameFriendType
	{
		InGame_Invite = 0,
		InGame_Friend,
	}

	/// <summary>
	/// Values start at 1, so 0 is not an item code; UpdateItemData treats every value from
	/// TB_BestOil (8) upward as also granting a ToolBox.
	/// </summary>
	public enum eItemCode
	{
		BestOil = 1,
		Nos,
		FrontSensor,
		ToolBox,
		OneShot,
		Emergency,
		Turbo,
		TB_BestOil,
		TB_Nos,
		TB_Magnet,
		TB_DoubleGold,
		TB_Emergency,
		TB_OneShot,
		TB_FrontSensor,
		TB_NosEx,
		TB_OneShotEx,
		TB_EmergencyEx,
		TB_FrontSensorEx,
		MAX_COUNT_ITEM_CODE,
		CarComponentFirstItem,
		WeightReduce_Lv1,
		MAXCOUNT,
		AI_1,
		Special,
	}

	public enum eItemType
	{
		BestOil = 1,
		Nos,
		FrontSensor,
		ToolBox,
		OneShot,
		Emergency,
		Turbo,
		Gold,
		Trophy,
		OilPackage,
		UserItempackage,
		MAX_COUNT_ITEM_TYPE,
	}

	public enum eLanguageType
    {
		en = 0,
		de,
		fr,
		zh,
		ja,
		th,
		es,
		it,
		tr,
		Max
    }

	public enum eLobbyTabPage
	{
		RankPage = 0,
		ShopPage,
		MyCarHousePage,
		DriverPage,
		InvitePage,
		RewardPage,
		EquipmentPage,
		MaxCount,
	}

	public enum eMode
	{
		Lobby = 0,
		Game,
	}

	public enum eOSPlatform
	{
		Unknow = 0,
		ANDROID,
		IPHONE,
	}

	/// <summary>
	/// Drive and Arcade share Normal's value 0, so switches and comparisons cannot tell them apart.
	/// </summary>
	public enum ePlayLevel
	{
		None = -1,
		Normal = 0,
		Boss,
		TimeAttack,
		Huddle,
		Debug,
		StageMode,
		Drive = Normal,
		Arcade = Normal,
	}

	public enum ePlayMode
	{
		NormalPlay = 0,
		MaxCount,
	}

	public enum ePopupState
	{
		Open = 0,
		Close,
		MAXCOUNT,
	}

	/// <summary>
	/// Drive, Boss and Total index _rankData; Max is its length, and None is -1.
	/// </summary>
	public enum eRankType
	{
		None = -1,
		Drive = 0,
		Boss,
		Total,
		Max,
	}

	public enum eScene
	{
		Title = 0,
		Lobby,
		Game,
		MAXCOUNT,
	}

	/// <summary>
	/// Member names are the PlayerPrefs keys for saved section times, so renaming one loses that
	/// section's stored value; the order also fixes the array index.
	/// </summary>
	public enum eSectionBestRapTimeKey
	{
		FirstSectionBestRapTime = 0,
		SecondSectionBestRapTime,
		ThirdSectionBestRapTime,
		FourthSectionBestRapTime,
		FifthSectionBestRapTime,
	}

	/// <summary>
	/// Acceleration shares Accel's value 0.
	/// </summary>
	public enum eTurningType
	{
		Accel = 0,
		Speed,
		Oil,
		MaxCount,
		Acceleration = Accel,
	}

	public enum eTutorialState
	{
		StartPop = 0,
		SkipPop,
		CompletePop,
		NormalPop,
		End,
		MAXCOUNT,
	}

	public enum eWebViewType
	{
		None = 0,
		GAME_MAIN,
		EVENT_MENU,
		ETC,
		TERMSOfSERVICE,
		GAMEGUIDE,
		FAQ,
		INQUIRY,
		PRIVACYPOLICY,
		Max,
	}

	#region Names used by callers
	/// <summary>
	/// Each static alias here returns the same lazily created singleton as Instance.
	/// </summary>
	public static CRSystem instance { get { return Instance; } }
	public static CRSystem g_Instance { get { return Instance; } }
	public static CRSystem inst { get { return Instance; } }
	public static CRSystem eej { get { return Instance; } }
	public static CRSystem GameCore { get { return Instance; } }
	public static CRSystem sRoot { get { return Instance; } }
	public static CRSystem s_dp_Local { get { return Instance; } }
	public static CRSystem GameInfo { get { return Instance; } }
	public static CRSystem UserData { get { return Instance; } }
	public static CRSystem sharedData { get { return Instance; } }
	public static CRSystem PlayInfo { get { return Instance; } }
	public static CRSystem UserItemData { get { return Instance; } }
	public static CRSystem userInfo { get { return Instance; } }
	public static CRSystem LoginState { get { return Instance; } }
	public static CRSystem QualityChecker { get { return Instance; } }
	public static CRSystem TuningData { get { return Instance; } }
	public static CRSystem PlatformManager { get { return Instance; } }
	/// <summary>
	/// Shortcuts to the current inventory and item count objects, read through Instance on each
	/// access so a replaced object is seen.
	/// </summary>
	public static ItemInventory wpmng { get { return Instance.m_Iteminventory; } }
	public static ItemInfo playerdata { get { return Instance.m_itemInfo; } }
	public class Env { public static CRSystem instance { get { return Instance; } } }
	public class EventData { }

	public CRSystem g_data { get { return this; } }
	public Dictionary<long, Driver> drivers { get { return m_drivers; } }
	public Dictionary<long, Driver> driverData { get { return m_drivers; } }
	public int[] driverOrder { get { return _driversData; } }
	/// <summary>
	/// selectedDriver and prevSelectedDriver write the raw index fields without the flag updates
	/// SelectDriver performs.
	/// </summary>
	public long selectedDriver { get { return m_selectDriverIndex; } set { m_selectDriverIndex = value; } }
	public long prevSelectedDriver { get { return m_prevDriverIndex; } set { m_prevDriverIndex = value; } }
	public long tradeOutDriver;
	public long tradeInDriver;
	public long selectedListIndex;
	public bool isFirstOpen;
	public bool isDeselect;

	public ePlayLevel curPlayLevel { get { return currentPlayLevel; } set { currentPlayLevel = value; } }
	public ePlayLevel playLevel { get { return currentPlayLevel; } set { currentPlayLevel = value; } }
	public ePlayLevel m_PlayLevel { get { return currentPlayLevel; } set { currentPlayLevel = value; } }
	public ePlayLevel StageLevel { get { return currentPlayLevel; } set { currentPlayLevel = value; } }
	public ePlayLevel PlayLevel { get { return currentPlayLevel; } set { currentPlayLevel = value; } }
	public ePlayLevel gameLevel { get { return currentPlayLevel; } set { currentPlayLevel = value; } }
	public ePlayLevel m_playLevel { get { return currentPlayLevel; } set { currentPlayLevel = value; } }
	public ePlayLevel m_eGameMode { get { return currentPlayLevel; } set { currentPlayLevel = value; } }
	public ePlayLevel dlo { get { return currentPlayLevel; } set { currentPlayLevel = value; } }
	public static ePlayLevel m_CurrentPlayLvType { get { return Instance.currentPlayLevel; } set { Instance.currentPlayLevel = value; } }
	public ePlayLevel GetCurrentPlayLevel() { return currentPlayLevel; }

	public eLanguageType langTyp { get { return m_eLanguageType; } set { m_eLanguageType = value; } }
	public eLanguageType m_LanguageType { get { return m_eLanguageType; } set { m_eLanguageType = value; } }
	public eLanguageType curLanguage { get { return m_eLanguageType; } set { m_eLanguageType = value; } }
	public string m_nationalType { get { return m_currentCarName; } }
	public eMode m_Mode { get { return m_eMode; } set { m_eMode = value; } }
	public eMode playMode { get { return m_eMode; } set { m_eMode = value; } }
	public eMode mode { get { return m_eMode; } set { m_eMode = value; } }
	public eMode dll { get { return m_eMode; } set { m_eMode = value; } }
	public eScene efg { get { return currentScene; } set { currentScene = value; } }
	public int efc { get { return isSound; } set { isSound = value; } }
	public string carName { get { return m_currentCarName; } set { m_currentCarName = value; } }
	public void UpdateMission(int[] completeMissions, bool boolAddRiding, bool LaterAction) { SetUserAchievement(completeMissions, boolAddRiding, LaterAction); }
	public void ReleaseObject(GameObject go) { DestroyCurrentPopup(go); }
	public eScene m_SceneState { get { return currentScene; } set { currentScene = value; } }
	public eScene m_gameScene { get { return currentScene; } set { currentScene = value; } }
	public eScene m_eCurrentScene { get { return currentScene; } set { currentScene = value; } }
	public eLobbyTabPage curTabPageState { get { return currentPage; } set { currentPage = value; } }
	public eLobbyTabPage m_eCurrentLobbyPage { get { return currentPage; } set { currentPage = value; } }
	public static eLobbyTabPage currentTabPage { get { return Instance.currentPage; } set { Instance.currentPage = value; } }
	public eLobbyTabPage lastLobbyTabPage { get { return currentPage; } set { currentPage = value; } }
	public eLobbyTabPage m_eRequestLobbyPage = eLobbyTabPage.MaxCount;
	public eTutorialState m_TutorialState { get { return m_eTutorialState; } set { m_eTutorialState = value; } }
	public eTutorialState tutorialState { get { return m_eTutorialState; } set { m_eTutorialState = value; } }
	public bool isTutorialClear { get { return isTutorialComplete; } set { isTutorialComplete = value; } }
	public bool isInGameTutorialDone { get { return isTutorialCompleteInGame; } set { isTutorialCompleteInGame = value; } }
	public bool isTutorial;
	public bool isTutorialStarted;
	public bool isIntroTutorialDone { get { return isTutorialStarted; } set { isTutorialStarted = value; } }

	public ItemInventory equipItemInven { get { return m_Iteminventory; } }
	public ItemInventory equipItemContainer { get { return m_Iteminventory; } }
	public ItemInventory equipInventory { get { return m_Iteminventory; } }
	public ItemInventory efe { get { return m_Iteminventory; } }
	public ItemInfo eeq { get { return m_itemInfo; } }
	public ItemInfo Inventory { get { return m_itemInfo; } }
	public ItemInfo itemInfo { get { return m_itemInfo; } set { m_itemInfo = value; } }
	public ItemInfo m_MyItemInfo { get { return m_itemInfo; } set { m_itemInfo = value; } }
	public ItemInfo userItemInfo;
	public ItemInfo itemCountDataSave = new ItemInfo();
	public List<TrialData> dnb { get { return m_TrialDataList; } }
	public List<TrialData> trialCarList { get { return m_TrialDataList; } }
	public List<TrialData> trialData { get { return m_TrialDataList; } }
	public List<TrialData> m_trial_info2 { get { return m_TrialDataList; } }
	public List<TrialData> m_aTrialInfo { get { return m_TrialDataList; } }
	public List<InviteData> inviteList { get { return m_inviteData; } }
	public List<InGameFriendData> ingameFriendList { get { return m_ingameFriendData; } }
	public List<RankData> rankDataList { get { return GetCurrentRankDataList(); } }
	public List<string> purchaseTidList = new List<string>();

	public string ࡅ { get { return m_currentCarName; } set { m_currentCarName = value; } }
	public string rideCarName { get { return m_currentCarName; } set { m_currentCarName = value; } }
	public string m_SelCarName { get { return m_currentCarName; } set { m_currentCarName = value; } }
	public static string m_SelectCarName { get { return Instance.m_currentCarName; } }
	public string eff;
	public string m_TrialCarName;
	public string eev;
	public string m_strFriendRanking_ResetTime;
	public string uuid;

	public bool isNewWeek { get { return newWeek; } set { newWeek = value; } }
	public bool hasNewPresent { get { return newPresent; } set { newPresent = value; } }
	public long initLobbyCount { get { return LobbyInitCount; } set { LobbyInitCount = value; } }
	public long myCarhouseEnterCount { get { return MyCarhouseEnterCount; } set { MyCarhouseEnterCount = value; } }
	public int soundVolume { get { return isSound; } set { isSound = value; } }
	public int soundOption { get { return isSound; } set { isSound = value; } }
	public int bgmFlag { get { return isSound; } set { isSound = value; } }
	public LobbyTabButtonContents ࠈ { get { return lobbyTabButtonContents; } set { lobbyTabButtonContents = value; } }
	public bool ࠁ { get { return m_AwardJustRightNow; } set { m_AwardJustRightNow = value; } }
	public bool m_AwardJustRightNow;

	public bool eex;
	public bool ࡌ;
	public bool ࢎ;
	public bool ࢡ { get { return isTutorialComplete; } set { isTutorialComplete = value; } }
	public bool ࡗ;
	public bool ࢭ;
	public bool dni;
	public int eew;
	public int ࡲ;
	public int efj;
	public bool isGuest;
	public bool AreYouGuest;
	public bool m_IsGuestLogin { get { return isGuest; } set { isGuest = value; } }
	public bool isNotLoggedIn;
	public bool isAuthLogin;
	/// <summary>
	/// Reads and writes HTTP.instance.isLogin directly; no copy is kept here.
	/// </summary>
	public bool isAutenticationUser { get { return HTTP.instance.isLogin; } set { HTTP.instance.isLogin = value; } }
	public bool isBillingInitialized;
	public bool isTouchBlock;
	public bool isRouletteBusy;
	public bool isStopDispatch;
	public bool isLobbyTabLocked;
	public bool isLobbyTabForceChange;
	public bool RefuseBoastMessageFlag { get { return m_bBoastReject; } set { m_bBoastReject = value; } }
	public bool IsFbLogin;
	public bool IsFriendRanking;
	public bool m_bGameServer_InGameFriendInfo;
	public bool bulkManyRequest;
	public bool ExceptRival;
	public bool Start;
	public bool isBuyUser { get { return purchased; } set { purchased = value; } }
	public bool hasDailyTrophyEvent;
	public bool hasChaChaRewardResult;
	public bool isLastWeekRankOpened;
	public bool isInitOfflineData;
	public bool m_ReceiveUserInfo;
	public bool m_IsGuide;
	public bool IsPromotion;
	public bool isGatheringAlphabet { get { return AlphabetEventDataBase.instance.m_IsEventUse; } set { AlphabetEventDataBase.instance.m_IsEventUse = value; } }
	public bool isCheckPointPlay;
	public bool isPlayRaceEvent;
	public bool isPomaAccess;
	public bool IsReadyFree;
	public bool eTrialAfterOperation;
	public bool isRefreshFriendPage;
	public bool isRequestIngameFriend;
	public bool isSetFriendPage;
	public bool m_isIngameFriend;
	public bool bounusTypeD;
	public int m_PrivacyInfo { get { return PlayerDataBase.instance.CanPrivacyPopup ? 1 : 0; } set { PlayerDataBase.instance.CanPrivacyPopup = value == 1; } }
	public int m_ReciveEventCarNo;
	public int myPrevTimeAttackRank;
	/// <summary>
	/// The player's rank in the Total list, or 0 when the player has no entry there.
	/// </summary>
	public int myRank { get { RankData me = GetMyInfo(eRankType.Total); return me != null ? me.rank : 0; } }
	public int gatherAlphabetCount { get { return DROP_ALPHABET_COUNT; } }
	public int gatherCompleteCount;
	public int save_DropCount;
	public int save_DropGold;
	/// <summary>
	/// Counts the players above the stored rank, e.g. rank 4 gives 3; a rank left at 0 gives -1.
	/// </summary>
	public int LastWeekTimeAttackAboveCount { get { return myPrevTimeAttackRank - 1; } }
	public int eventRate;
	public int oilDisCountRate;
	public bool useGameCenter;
	public int DROP_ALPHABET_COUNT = 5;
	public bool[] saveEventAlphabet = new bool[5];
	public string selectedItem;
	public CRSystem myData { get { return this; } }
	public static CRSystem profile { get { return Instance; } }
	public static CRSystem eventRuleControl { get { return Instance; } }
	public static CRSystem serializedUserLogin { get { return Instance; } }
	public static CRSystem slot { get { return Instance; } }
	public List<string> storeTransactionIDs { get { return purchaseTidList; } }
	public bool isFirst { get { return isFirstLaunch; } }
	public eBossMatchGradeType bossMatchGrade;
	public enum eBossMatchGradeType { NOD }
	public enum eFinishType { None }
	public static eFinishType m_ForceFinish;
	public static bool isNeedNoti;
	public static bool isGameCenterLogin { get { return IsGameCenterLogined; } set { IsGameCenterLogined = value; } }
	public static bool istGameCenterLogin { get { return IsGameCenterLogined; } set { IsGameCenterLogined = value; } }
	public static bool isAlreadyGameCenterChecked;
	public static bool isSupportedGameCenter;
	public static bool IsUseGameCenterAbility;
	public static bool isLoginGoogle;
	public static bool isPluginIOSBilling;
	public static bool m_IsHurdleFreeInit;
	public static bool m_IsNewYear;
	public static bool enable;
	public static int m_GoldPlusRate;
	/// <summary>
	/// Reports the static flag SetLoginInfo sets; nothing in this class sets it back to false.
	/// </summary>
	public static bool IsConnectGameServer() { return playerLogin; }
	public static eCarClassType GetCarType(string str) { return GetCarClassType(str); }
	public int m_AlphabetCount { get { return MAX_COLLECTIONALBUMCOUNT; } }
	public Dictionary<int, bool> m_isAchieved { get { return dropEventItem; } }
	public int m_compltedCount;
	public bool m_IsEventUse;
	public int m_SpecialCarCompleteCount;
	public int[] m_letterIndex;
	public int m_PlayOrdinalNumber;
	public void OnInit() { ResetDropAlphabet(); }
	/// <summary>
	/// Keeps the full array but marks only positive values, e.g. [0, 3, 0, 7] sets keys 2 and 6.
	/// </summary>
	public void SetLetterIndex(int[] letterIndex) { m_letterIndex = letterIndex; SetGatherAlphabet(System.Array.FindAll(letterIndex, i => i > 0)); }

	public int doc() { return GetSelectDriverIndex(); }
	public int dod() { return GetSelectDriverServerIndex(); }
	public int GetEquipDBType() { return GetSelectDriverServerIndex(); }
	public int GetEquipSlotIndex() { return GetSelectDriverServerIndex(); }
	public int GetSelectedDriverIndex() { return GetSelectDriverIndex(); }
	/// <summary>
	/// Returns the client index of the first non-random driver flagged selected, in dictionary
	/// order; with none flagged it falls back to GetSelectDriverIndex. It needs InitDriver to have
	/// run, since m_drivers is null before that.
	/// </summary>
	public int GetSelectedDriverType() { foreach (Driver driver in m_drivers.Values) if (driver.isSelect) return (int)DriverDataBase.inst.GetDriverDataFromServerIndex(driver.characterNo).clientIndex; return GetSelectDriverIndex(); }
	public void doe(NetRecive.GameStart data, CarDynamicData carDynamicData) { UpdateServerData(data, carDynamicData); }
	public void ࡖ() { ClearVersusMode(); }
	public int dop(int score) { return GetTotalScore(score); }
	public static int GetNumericGroup(int score) { return Instance.GetTotalScore(score); }
	public int GetConvScore(int score) { return GetTotalScore(score); }
	public bool IsQuality(PlayOption.eQuality quality) { return IsQualitySet(quality); }
	public bool IsOption(PlayOption.eQuality quality) { return IsQualitySet(quality); }
	public void SetQualityPlay(PlayOption.eQuality quality) { SetQuality(quality); }
	public void CommandForceQualitySetting(PlayOption.eQuality quality) { SetQuality(quality); }
	public PlayOption playOption { get { return m_option; } }
	public RankData PlayLevelData(ePlayLevel level) { return GetMyInfo(level); }
	/// <summary>
	/// Levels without a list, TimeAttack and Huddle included, return null here before GetMyInfo's
	/// TimeAttack branch is reached.
	/// </summary>
	public RankData GetTopRecord(ePlayLevel level) { return GetRankDataList(level) != null ? GetMyInfo(level) : null; }
	public RankData GetPlayerRankData(eRankType type) { return GetMyInfo(type); }
	public RankData GetRank(int rank) { foreach (RankData data in GetCurrentRankDataList()) { if (data.rank == rank) return data; } return null; }
	public RankData GetRankData(eRankType type, long accountSeq) { return GetRankInfo(type, accountSeq); }
	public RankData GetRankData(string userId) { foreach (RankData data in GetCurrentRankDataList()) { if (data.userId == userId) return data; } return null; }
	public RankData GetRankDataByAccountSeq(List<RankData> list, long accountSeq) { foreach (RankData data in list) { if (data.accountSeq == accountSeq) return data; } return null; }
	public RankData GetMyRankData(List<RankData> list) { foreach (RankData data in list) { if (data.isMe) return data; } return null; }
	/// <summary>
	/// Huddle is read from the Drive list; other levels go to GetMyInfo unchanged.
	/// </summary>
	public static RankData GetRankDataByLevelType(ePlayLevel level) { return Instance.GetMyInfo(level == ePlayLevel.Huddle ? ePlayLevel.Drive : level); }
	public static RankData GetRankDataByRankType(eRankType type) { return Instance.GetMyInfo(type); }
	public static RankData GetRankDataBySelectScore(eRankType type, long score) { return Instance.GetCompareRank(type, score); }
	public int GetCurrentRankDataCount() { return GetCurrentRankDataListCount(); }
	public InviteData GetInviteData(string userId) { return GetInviteUser(userId); }
	public void CreateTestLastWeekData() { MakeEditorModePrevRankDataList(); }
	public void SetTestLastWeekData() { MakeEditorModePrevRankDataList(); }
	public void CreatePrevWeekRankDatas(NetRecive.PrevRankList info) { SetPrevRankData(info); }
	public void UpdateLoginData(NetRecive.Login login) { SetLoginInfo(login); }
	public void UpdateUserInfo(NetRecive.UserInfo data, bool isOpenBox) { SetUserInfo(data, isOpenBox); }
	public void LobbySetUserInfo(NetRecive.UserInfo data, bool isOpenBox) { SetUserInfo(data, isOpenBox); }
	public void SetUserInfoData(NetRecive.UserInfo data, bool isOpenBox) { SetUserInfo(data, isOpenBox); }
	public void SetGetAuthData(NetRecive.UserInfo data, bool isOpenBox) { SetUserInfo(data, isOpenBox); }
	public void RequestUseInfo_OnProcessOfflineData(NetRecive.UserInfo data, bool isOpenBox) { SetUserInfo(data, isOpenBox); }
	public void DoResponseNetUserInfo(NetRecive.UserInfo data, bool isOpenBox) { SetUserInfo(data, isOpenBox); }
	public void updateUserInfo(NetRecive.UserInfo data) { SetUserInfo(data, false); }
	public void UpdateDriverList(NetRecive.DriverList info) { UpdateDriverData(info); }
	public void UpdateItemList(NetRecive.ItemList info) { UpdateItemData(info); }
	public void UpdateSlotInfo(NetRecive.SlotInfo info) { UpdateDriverSlotInfo(info); }
	public void UpdatePreDriverSlotInfo(NetRecive.SlotInfo info) { UpdateDriverSlotInfo(info); }
	public void SetEquipItemListInfo(NetRecive.EquipItemListInfo info) { UpdateServerEquipItem(info); }
	public void SetEquipItemData(NetRecive.EquipItemListInfo info) { UpdateServerEquipItem(info); }
	public void SetInventoryData(NetRecive.InventoryInfo info) { UpdateInvenCount(info); }
	public void SaveBuyInventoryData(NetRecive.BuyInventory info) { UpdateBuyInvenSpace(info); }
	public void UpdateDummyUserList(NetRecive.DummyUserList data) { SetDummyRankList(data); }
	public void UpdateGameFriendList(NetRecive.GameFriendList info) { SetIngameFriendList(info); }
	public void SetGameServer_GameFriendInfo(NetRecive.GameFriendList info) { SetIngameFriendList(info); }
	public void SavingUnitList(NetRecive.GameFriendList info) { SetIngameFriendList(info); }
	public void SetFriendRanking(NetRecive.RankList info) { SetRankData(info); }
	public void SavingRankList(NetRecive.RankList info) { SetRankData(info); }
	public void RemoveIngameFriend(long accountSeq) { RemoveIngameFriendInfo(accountSeq); }
	public void AddGameObject(GameObject go) { AddPopup(go); }
	/// <summary>
	/// Removes the object from the popup stack and also schedules Object.Destroy, so objects never
	/// pushed are destroyed too.
	/// </summary>
	public void Release(GameObject go) { DestroyCurrentPopup(go); if (go != null) UnityEngine.Object.Destroy(go); }
	public void release_GameObject(GameObject go) { DestroyCurrentPopup(go); }
	public void DoResponseItemList() { CheckSyncShopItem(); }
	public void SetPlayOrdinalNumber() { m_PlayOrdinalNumber++; }
	public int GetTimeAttackSectionTime(int section) { return GetSectionBestRapTime(section); }
	public void SetTimeAttackSectionTime(int section, int time) { SetSectionBestRapTime(section, time); }
	public static eCarClassType ToCarClassType(string str) { return GetCarClassType(str); }
	public static eTurningType ToTurningType(string str) { return GetTurningType(str); }
	public static eCarClassType convert(string str) { return GetCarClassType(str); }
	public static void SetLayerRecursively(GameObject go, string layerName) { SetLayer(go, layerName); }
	public CRSystem myOption { get { return this; } }
	public CRSystem myAccountDynamicData { get { return this; } }
	public string g_UserCarName { get { return m_currentCarName; } set { m_currentCarName = value; } }
	public string g_HaveBestCarName;
	/// <summary>
	/// Builds a new list from the player's obtained flags on each read, or an empty list when there
	/// are none; the max-size property below rebuilds it just to count it.
	/// </summary>
	public List<bool> RecvAlphabetEventList { get { return Player.instance.alphabetObtained == null ? new List<bool>() : new List<bool>(Player.instance.alphabetObtained.Values); } }
	public int RecvAlphabetEventList_MaxSize { get { return RecvAlphabetEventList.Count; } }
	public int RecvAlphabetEventNum { get { return gatherCompleteCount; } set { gatherCompleteCount = value; } }
	public int loginSeq;
	public object m_Messages;
	public object m_EventGoodsCode;
	public int GetLoginSeq() { return loginSeq; }
	public void UpdateMessage(object messages, bool isRead, bool isLimit) { m_Messages = messages; }
	public void SetEventGoodsObject(object code, bool isRead, bool isShow) { m_EventGoodsCode = code; }
	public void PlayLobbyTabChangeEffect(eLobbyTabPage page) { m_eRequestLobbyPage = page; }
	public void OpenBrowser(ResolutionPar.CustomerService_BrowseType type) { Webview((int)type); }
	/// <summary>
	/// Loads the level whose name equals the enum member's name.
	/// </summary>
	public void ChangeScene(SubGame.eSubGame scene) { Application.LoadLevel(scene.ToString()); }
	public void SoundPlaying() { AudioListener.volume = isSound; }
	/// <summary>
	/// Any loaded level other than "Game" counts as the lobby; all popups are destroyed on the
	/// change.
	/// </summary>
	public void SceneChange() { currentScene = Application.loadedLevelName == "Game" ? eScene.Game : eScene.Lobby; DestroyAllPopup(); }
	/// <summary>
	/// Clears rankings, trial cars, invites, the non-deleted friend list, race items and equipment;
	/// last week's ranks, dummies, versus matches, the full friend list and the driver table are
	/// left as they are.
	/// </summary>
	public void ResetServerData() { ClearRankDataAll(); m_TrialDataList.Clear(); m_inviteData.Clear(); m_ingameFriendData.Clear(); RemoveItemList(); m_Iteminventory.ClearData(); }
	#endregion
}
