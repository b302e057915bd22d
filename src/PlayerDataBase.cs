/*
 * Holds the local player's profile as a single instance that is created the first time it is used.
 * SetUserInfo copies a server user-info reply into the backing fields. A few setters (Tire, Gold,
 * Trophy, CashBalance) raise events so listeners can react to the new values. Many alias
 * properties and methods forward to those same members, so a write through any alias fires the
 * same event as the original. Equipment state lives in two two-element arrays indexed by slot
 * type. DisplayTutorial and a few methods set m_DataUpdate, and nothing in this class sets it back
 * to false.
 */
using UnityEngine;

public class PlayerDataBase
{ 
	/// <summary>
	/// Set to true by DisplayTutorial, SetEquipSlot and ApplyCarList; this class never clears it.
	/// </summary>
	public bool m_DataUpdate;
	
	public int Level
	{
		get{ return m_Level; }
		set{ m_Level = value; } 
	}
	
	public int Exp
	{
		get{ return m_Exp; } 
		set{ m_Exp = value; } 
	}
	
	public int Invite_Count
	{
		get{ return m_Invite_Count; } 
		set{ m_Invite_Count = value; } 
	}
	
	public int Tire
	{ 
		get{ return m_Tire; }
		// Raises Event_UpdateTireCount only when the value really changes. Setting 5 when the
		// count is already 5 fires nothing, while Gold and Trophy notify on every assignment.
		set{ if ( m_Tire != value )
				{
					m_Tire = value;
					if ( Event_UpdateTireCount != null )
						Event_UpdateTireCount(m_Tire);
				}
		} 
	}
	
	public float LevelUpPoint
	{ 
		get{ return m_LevelUpPoint; }
		set{ m_LevelUpPoint = value; } 
	}
	
	public long Gold
	{
		get{ return m_Gold;  }
		// Fires on every assignment, even when the value is unchanged, as long as a listener is
		// attached.
		set{ m_Gold = value;  
				if ( Event_ChangedGold != null ) 
					Event_ChangedGold(value); }
	}
	
	public long Trophy
	{
		get{ return m_Trophy;  }
		// Like Gold, this notifies on every set, not only on a change.
		set{ m_Trophy = value;  
				if ( Event_ChangedTrophy != null ) 
					Event_ChangedTrophy(value); }
	}
	
	public bool DisplayTutorial
	{
		get{ return m_DisplayTutorial; }
		// Any write, including the one in SetUserInfo, marks the profile as updated, even if the
		// flag keeps its value.
		set{	m_DisplayTutorial = value;
				m_DataUpdate = true;
		}
	}
	
	public long FB_Soul { get { return m_FB_Soul; } set { m_FB_Soul = value; } }
	
	public long Purchase_gold_21 { get { return m_Purchase_gold_21; } set { m_Purchase_gold_21 = value; } }
	
	public long Present_gold_21 { get { return m_Present_gold_21; } set { m_Present_gold_21 = value; } }
	
	public long Survival_gold_21{ get { return m_Survival_gold_21; } set { m_Survival_gold_21 = value; } }
	
	public long Purchase_gold_14 { get { return m_Purchase_gold_14; } set { m_Purchase_gold_14 = value; } }
	
	public long Present_gold_14 { get { return m_Present_gold_14; } set { m_Present_gold_14 = value; } }
	
	public long Survival_gold_14 { get { return m_Survival_gold_14; } set { m_Survival_gold_14 = value; } }
	
	public long Purchase_gold_7 { get { return m_Purchase_gold_7; } set { m_Purchase_gold_7 = value; } }
	
	public long Present_gold_7 { get { return m_Present_gold_7; } set { m_Present_gold_7 = value; } }
	
	public long Survival_gold_7 { get { return m_Survival_gold_7; } set { m_Survival_gold_7 = value; } }
	
	/// <summary>
	/// The setter for the cash balance is what raises Event_GoldAmt; the goldAmt alias below also
	/// writes here.
	/// </summary>
	public long CashBalance { get { return m_CashBalance; } set { m_CashBalance = value;   
				if ( Event_GoldAmt != null ) 
					Event_GoldAmt(value);} }
	
	public long P_CashBalance { get { return m_P_CashBalance; } set { m_P_CashBalance = value; } }
	
	public long GetTire_Time { get { return m_GetTire_Time; } set { m_GetTire_Time = value; } }
	
	public long Get3BagTire_Time { get { return m_Get3BagTire_Time; } set { m_Get3BagTire_Time = value; } }
	
	public long Use3BagTire_Time { get { return m_Use3BagTire_Time; } set { m_Use3BagTire_Time = value; } }
	
	public long continueLogin { get { return m_continueLogin; } set { m_continueLogin = value; } }
	
	public long ContinueLogin_Time { get { return m_ContinueLogin_Time; } set { m_ContinueLogin_Time = value; } }
	
	public long Boast_Time { get { return m_Boast_Time; } set { m_Boast_Time = value; } }
	
	public long Boast_GetTire_Time { get { return m_Boast_GetTire_Time; } set { m_Boast_GetTire_Time = value; } }
	
	public long loginType_magnet { get { return m_loginType_magnet; } set { m_loginType_magnet = value; } }
	
	public long giftTire_Time { get { return m_giftTire_Time; } set { m_giftTire_Time = value; } }
	
	public int InviteReward_Count { get { return m_InviteReward_Count; } set { m_InviteReward_Count = value; } }
	
	public int Invite_MaxCount { get { return m_Invite_MaxCount; } set { m_Invite_MaxCount = value; } }
	
	public long AlarmDeco_com_loginType_Time { get { return m_AlarmDeco_com_loginType_Time; } set { m_AlarmDeco_com_loginType_Time = value; } }
	
	public long Clear_Time { get { return m_Clear_Time; } set { m_Clear_Time = value; } }
	
	public string UserName { get { return m_UserName; } set { m_UserName = value; } }
	
	public string InviteCode { get { return m_InviteCode; } set { m_InviteCode = value; } }
	
	public string BoastCode { get { return m_BoastCode; } set { m_BoastCode = value; } }
	
	public string BoastContents { get { return m_BoastContents; } set { m_BoastContents = value; } }
	
	public bool costomFlag { get { return m_costomFlag; } set { m_costomFlag = value; } }
	
	public bool AlarmRouletteFlag { get { return m_AlarmRouletteFlag; } set { m_AlarmRouletteFlag = value; } }
	
	public bool AlarmDeco_com_contiLogin3_Flag { get { return m_AlarmDeco_com_contiLogin3_Flag; } set { m_AlarmDeco_com_contiLogin3_Flag = value; } }
	
	public bool AlarmDeco_com_contiLogin120Over_Flag { get { return m_AlarmDeco_com_contiLogin120Over_Flag; } set { m_AlarmDeco_com_contiLogin120Over_Flag = value; } }
	
	public bool AlarmDeco_com_TimeOut_12Over_Flag { get { return m_AlarmDeco_com_TimeOut_12Over_Flag; } set { m_AlarmDeco_com_TimeOut_12Over_Flag = value; } }
	
	public long FB_AddTireTime { get { return m_FB_AddTireTime; } set { m_FB_AddTireTime = value; } }
	
	// Delegate about
	public delegate void EventHandle_UpdateTireCount( int TireCount );
	/// <summary>
	/// Receives the new tire count after a real change.
	/// </summary>
	public event EventHandle_UpdateTireCount Event_UpdateTireCount;
	
	public delegate void EventHandle_ParamLong(long value);
	/// <summary>
	/// Shared by Event_ChangedGold, Event_ChangedTrophy and Event_GoldAmt; each receives the value
	/// just assigned.
	/// </summary>
	public event EventHandle_ParamLong Event_ChangedGold;
	public event EventHandle_ParamLong Event_ChangedTrophy;
	public event EventHandle_ParamLong Event_GoldAmt;
	
	public delegate void EventHandle_ParamBool(bool value);
	
	/// <summary>
	/// Created by the instance getter on first access. IsCreated and the exists/bys aliases test it
	/// without creating it.
	/// </summary>
	protected static PlayerDataBase m_Instance;
	/// <summary>
	/// These are static fields, not constants. MaxTire and TireTimeSec read them on every call.
	/// </summary>
	protected static int DEF_TIRE_MAX = 999;
	protected static int DEF_TIRE_TIME = 6;	
	
	public static bool IsCreated()
	{
		if ( PlayerDataBase.m_Instance == null )
			return false;
		return true;
	}
	
	public static PlayerDataBase instance
	{
		get
		{
			// Lazily creates the single object on first access. Every static alias below (edj,
			// inst, playerData and the rest) returns this same object.
			if ( PlayerDataBase.m_Instance == null )
				PlayerDataBase.m_Instance = new PlayerDataBase();
		
			return PlayerDataBase.m_Instance;
		}
	}
	
	public static int MaxTire
	{
		get { return DEF_TIRE_MAX; }
	}
	
	public static int TireTimeSec
	{
		get { return DEF_TIRE_TIME; }
	}
	
	/// <summary>
	/// Copies the whole server user-info reply field by field. Each assignment goes through its
	/// property, so side effects happen in the order written. Tire's event fires first, and only if
	/// the count changed. Gold, Trophy and CashBalance then notify unconditionally, and
	/// DisplayTutorial sets m_DataUpdate. A listener on the tire event therefore still sees the old
	/// Gold.
	/// </summary>
	public void SetUserInfo( NetRecive.UserInfo userInfo )
	{
		Tire = (int)userInfo.tire;
		LevelUpPoint = userInfo.levelUpPoint;
		Gold = userInfo.gold;
		Trophy = userInfo.trophy;
		Purchase_gold_21 = userInfo.buy_gold_21;
		Present_gold_21 = userInfo.promotion_gold_21;
		Survival_gold_21 = userInfo.reward_gold_21;
		Purchase_gold_14 = userInfo.buy_gold_14;
		Present_gold_14 = userInfo.promotion_gold_14;
		Survival_gold_14 = userInfo.reward_gold_14;
		// The cash balance is filled from freeze_cash, which raises Event_GoldAmt.
		CashBalance = userInfo.freeze_cash;
		Purchase_gold_7 = userInfo.buy_gold_7;
		FB_Soul = userInfo.FB_Soul;
		Present_gold_7 = userInfo.promotion_gold_7;
		Survival_gold_7 = userInfo.reward_gold_7;
		// The best-friends-only balance comes from share_freeze_cash and raises no event.
		P_CashBalance = userInfo.share_freeze_cash;
		FB_AddTireTime = userInfo.FB_time;
		AlarmDeco_com_loginType_Time = userInfo.AlarmDeco_com_loginType_Time;
		GetTire_Time = userInfo.getting_tire_time;
		Get3BagTire_Time = userInfo.getting_three_bag_to_tire_time;
		Use3BagTire_Time = userInfo.use_three_bag_to_tire_time;
		continueLogin = userInfo.continue_login;
		ContinueLogin_Time = userInfo.continue_login_time;
		Boast_Time = userInfo.boast_time;
		Boast_GetTire_Time = userInfo.boast_tire_time;
		loginType_magnet = userInfo.loginType_magnet;
		giftTire_Time = userInfo.giftTire_time;
		InviteReward_Count = userInfo.inviteReward_count;
		costomFlag = userInfo.isCostomUserName;
		Invite_Count = userInfo.invite_count;
		Invite_MaxCount = userInfo.invite_max_count;
		DisplayTutorial = userInfo.displayTutorial;
		AlarmRouletteFlag = userInfo.rouletteMsgFlag;
		AlarmDeco_com_contiLogin3_Flag = userInfo.AlarmDeco_com_contiLogin3_Flag;
		UserName = userInfo.nickname;
		AlarmDeco_com_contiLogin120Over_Flag = userInfo.AlarmDeco_com_contiLogin120Over_Flag;
		AlarmDeco_com_TimeOut_12Over_Flag = userInfo.AlarmDeco_TimeOut_12Over_Flag;
		InviteCode = userInfo.invite_code;
		BoastCode = userInfo.boast_code;
		BoastContents = userInfo.boast_message;
		// Level and exp are cast to int as they are stored.
		Level = (int)userInfo.level;
		Exp =(int)userInfo.exp;
		bCanPresetn = userInfo.canPresent;
		CanPrivacyPopup = userInfo.isProfileDisplayAgreement;
		// Chained assignment: both m_bUpdateGroupList and isExistGlobalRankingGroup receive
		// userInfo.isExistGroup.
		m_bUpdateGroupList = isExistGlobalRankingGroup = userInfo.isExistGroup;
		isGlobalRankingRewardComplete = userInfo.isRewardCompleteFlag;
 	}
	
	/// <summary>
	/// Applies only the two fields of a send-tire reply. SetSendTireData and
	/// UpdateRTRankingMinuteResult both forward here.
	/// </summary>
	public void UpdateGiftTire( NetRecive.SendTire sendTireInfo )
	{
		giftTire_Time = sendTireInfo.recive_gift_tir_time;
		InviteReward_Count = sendTireInfo.send_gift_trio_count;
	}
	
	/// <summary>
	/// Each call adds one to both Clear_Time (read back as totalPlayCount) and FB_Soul; neither
	/// raises an event.
	/// </summary>
	public void PlayCountIncrement( )
	{
		Clear_Time ++;
		FB_Soul ++;
	}
	
	/// <summary>
	/// Resets both entries of the two-element slot array: slot 0 locked, slot 1 unlocked.
	/// ResetSlotState forwards here.
	/// </summary>
	public void InitSlotState()
	{
		m_EquipSlotState[0] = EquipSlotDefines.eSlotState.Lock;
		m_EquipSlotState[1] = EquipSlotDefines.eSlotState.UnLock;
	}
	
	public void InitInven()
	{
		// Empties every equipment slot. ResetEquipItem, ClearAllSlot and ClearEquipSlot all
		// forward here.
		for ( int i = 0 ; i < m_EquipInven.Length ; i++)
			m_EquipInven[i] = null;
	}
	
	public EquipSlotDefines.eSlotState GetSlotState(EquipSlotDefines.eSlotType eType)
	{
		// A slot type whose index is at or past the array length of 2 reads as Lock instead of
		// throwing; for example, index 2 gives Lock.
		if ( m_EquipSlotState.Length <= (int)eType )
			return EquipSlotDefines.eSlotState.Lock;
	
		return m_EquipSlotState[(int)eType];
	}
	
	public void SetSlotState(EquipSlotDefines.eSlotType eType, EquipSlotDefines.eSlotState eValue)
	{
		// There is no length check here, unlike GetSlotState, so a slot type with index 2 or more
		// throws IndexOutOfRangeException.
		m_EquipSlotState[(int)eType] = eValue;
	}
	
	public void SetEquipItem( EquipItemDynamicData data , EquipSlotDefines.eSlotType eType)
	{
		// Stores the item by slot index with no length check; the array holds two entries.
		m_EquipInven[(int)eType] = data;
	}
	
	public EquipItemDynamicData GetEquipItem( EquipSlotDefines.eSlotType eType )
	{
		// Returns null for a slot that is empty or was cleared by InitInven.
		return m_EquipInven[(int)eType];
	}
	
	
	/// <summary>
	/// All of these return the same object and create it if needed.
	/// </summary>
	public static PlayerDataBase edj { get { return instance; } }
	public static PlayerDataBase inst { get { return instance; } }
	public static PlayerDataBase playerData { get { return instance; } }
	public static PlayerDataBase userInfo { get { return instance; } }
	public static PlayerDataBase isStatic { get { return instance; } }
	public static PlayerDataBase driverEquipSlotInfo { get { return instance; } }
	/// <summary>
	/// Both report whether the object exists without creating it.
	/// </summary>
	public static bool exists { get { return IsCreated(); } }
	public static bool bys() { return IsCreated(); }
	public static int maxTireCount { get { return MaxTire; } }
	/// <summary>
	/// These static shortcuts go through instance, so they create the object on first use and raise
	/// the same events as the instance setters.
	/// </summary>
	public static int currentTire { get { return instance.Tire; } set { instance.Tire = value; } }
	public static long zenny { get { return instance.Gold; } set { instance.Gold = value; } }
	public static long starDia { get { return instance.Trophy; } set { instance.Trophy = value; } }
	public static long m_Coin;
	public static long m_BackupCoin;
	/// <summary>
	/// Read from CRSystem on every access; the value is not stored here.
	/// </summary>
	public static int pilotCIdx { get { return CRSystem.Instance.GetSelectDriverIndex(); } }
	/// <summary>
	/// A fixed constant, separate from Invite_MaxCount, which comes from the server.
	/// </summary>
	public const int MAX_INVITE_COUNT_ONCE_A_DAY = 20;

	/// <summary>
	/// Every alias in this group forwards to Gold, so a write through any of them raises
	/// Event_ChangedGold.
	/// </summary>
	public long gold { get { return Gold; } set { Gold = value; } }
	public long ࡩ { get { return Gold; } set { Gold = value; } }
	public long gold_f { get { return Gold; } set { Gold = value; } }
	public long myCredit { get { return Gold; } set { Gold = value; } }
	public long gameMoney { get { return Gold; } set { Gold = value; } }
	public long m_Money { get { return Gold; } set { Gold = value; } }
	/// <summary>
	/// These forward to Trophy, so writes raise Event_ChangedTrophy.
	/// </summary>
	public long trophy { get { return Trophy; } set { Trophy = value; } }
	public long dmGold { get { return Trophy; } set { Trophy = value; } }
	public long edm { get { return Trophy; } set { Trophy = value; } }
	public long myTrophy { get { return Trophy; } set { Trophy = value; } }
	public long trophySelectCar { get { return Trophy; } set { Trophy = value; } }
	/// <summary>
	/// goldAmt reads and writes the cash balance. playerTotalGold and the alias after it are
	/// read-only views of the same value.
	/// </summary>
	public long goldAmt { get { return CashBalance; } set { CashBalance = value; } }
	public long playerTotalGold { get { return CashBalance; } }
	public long ࡄ { get { return CashBalance; } }
	/// <summary>
	/// These forward to Tire, so writes fire the tire event only on a real change; m_tire is
	/// read-only.
	/// </summary>
	public int tireCount { get { return Tire; } set { Tire = value; } }
	public int ࠅ { get { return Tire; } set { Tire = value; } }
	public int oil { get { return Tire; } set { Tire = value; } }
	public int m_tire { get { return Tire; } }
	public int inviteCount { get { return Invite_Count; } set { Invite_Count = value; } }
	public int inviteFriendCount { get { return Invite_Count; } set { Invite_Count = value; } }
	public long totalPlayCount { get { return Clear_Time; } }
	public string nickName { get { return UserName; } set { UserName = value; } }
	public string userName { get { return UserName; } set { UserName = value; } }
	/// <summary>
	/// Filled from canPresent by SetUserInfo. isCanPresented and IsReceiveBoast both read and write
	/// this same flag.
	/// </summary>
	public bool bCanPresetn;
	public bool isCanPresented { get { return bCanPresetn; } set { bCanPresetn = value; } }
	public long playerTotalDistance;
	public long playerTotalCombo;
	public long playerTotalClushCount;
	/// <summary>
	/// Read-only views of the three totals above.
	/// </summary>
	public long edz { get { return playerTotalDistance; } }
	public long edy { get { return playerTotalCombo; } }
	public long edt { get { return playerTotalClushCount; } }
	public int edl;
	/// <summary>
	/// Returns the live equipment array, not a copy, so writes through it change the stored slots.
	/// </summary>
	public EquipItemDynamicData[] equipItems { get { return m_EquipInven; } }
	public float tireRemainTime;
	public bool IsReceiveBoast { get { return bCanPresetn; } set { bCanPresetn = value; } }
	public bool m_bResultRequestPresent;
	public int totalInviteCount;
	public int achievementLastInviteCount;
	public int userTier;
	public int userTierExp;
	public bool m_bUpdateGroupList;
	public string profileImageUrl = string.Empty;
	/// <summary>
	/// Alias for m_strGlobalRanking_ResetTime; both names share one storage.
	/// </summary>
	public string m_NextRewardRefDate { get { return m_strGlobalRanking_ResetTime; } set { m_strGlobalRanking_ResetTime = value; } }
	public string m_strGlobalRanking_ResetTime;
	public bool isExistGlobalRankingGroup;
	public bool isGlobalRankingRewardComplete;
	public bool isGlobalRankingJoined;
	public bool isGlobalRankingRewardReady;
	public bool isGlobalRankingRewardChecked;
	public bool isDormancyReturn;
	public bool CanPrivacyPopup;
	public int rivalWinCount;
	public int sendTireDay;
	public long rubyClanCoin;
	/// <summary>
	/// Also forwards to Gold and raises Event_ChangedGold.
	/// </summary>
	public long logicalCarGauge { get { return Gold; } set { Gold = value; } }
	public long m_Supply;
	public long accountSeq;
	public long serverSeq;
	public long userSeq;
	public long prevAccessTime;
	/// <summary>
	/// Plain statistic fields; SetUserInfo does not fill them, and no setter here raises an event
	/// for them.
	/// </summary>
	public long distMax, distTotal, speedMax, goldMax, comboMax, comboTotal, scoreMax, pointMax, goldUse, playTotal;
	public long crashTotal, maxSpeedCrashDeathTotal, carDestroyTotal, jumpTotal;
	public long item1Use, item2Use, item3Use, item4Use, item5Use, item6Use, item7Use;

	/// <summary>
	/// Forwards to SetUserInfo, so it refreshes every profile field, not only a ticket value.
	/// </summary>
	public void UpdateMyTicket( NetRecive.UserInfo userInfo ) { SetUserInfo(userInfo); }
	public void SetSendTireData( NetRecive.SendTire sendTireInfo ) { UpdateGiftTire(sendTireInfo); }
	public void UpdateRTRankingMinuteResult( NetRecive.SendTire sendTireInfo ) { UpdateGiftTire(sendTireInfo); }
	public EquipItemDynamicData GetEquipItemBySlot( EquipSlotDefines.eSlotType eType ) { return GetEquipItem(eType); }
	public void SetSlotItemData( EquipItemDynamicData data, EquipSlotDefines.eSlotType eType ) { SetEquipItem(data, eType); }
	public void SetCurEquipSlot( EquipSlotDefines.eSlotType eType, EquipSlotDefines.eSlotState eValue ) { SetSlotState(eType, eValue); }
	public EquipSlotDefines.eSlotState GetCurEquipSlot( EquipSlotDefines.eSlotType eType ) { return GetSlotState(eType); }
	/// <summary>
	/// Only marks the profile as updated; it changes neither slot array.
	/// </summary>
	public void SetEquipSlot() { m_DataUpdate = true; }
	public void ResetEquipItem() { InitInven(); }
	public void ClearAllSlot() { InitInven(); }
	public void ClearEquipSlot() { InitInven(); }
	public void ResetSlotState() { InitSlotState(); }
	/// <summary>
	/// Like SetEquipSlot, it only sets m_DataUpdate.
	/// </summary>
	public void ApplyCarList() { m_DataUpdate = true; }
	/// <summary>
	/// Hands shop item syncing to CRSystem; no data in this class changes.
	/// </summary>
	public void ApplyItemList() { CRSystem.Instance.CheckSyncShopItem(); }

	// Member
	public enum LocalPushType
	{
		/// <summary>
		/// The members carry explicit values, and MaxCount is TimeOut plus one.
		/// </summary>
		TireFull = 1000,
	    TimeOut = 2000,
		MaxCount = 2001
	};
	
	private int m_Level;
	private int m_Exp;
	
	private int m_Invite_Count;
	/// <summary>
	/// Public, so writing the field directly bypasses the Tire setter and its change event.
	/// </summary>
	public int m_Tire;
	private bool m_DisplayTutorial;
	
	private long m_FB_Soul;  // FB공유 해한 수
	
	private long m_Purchase_gold_21;                             // 21일 게임머니 구입한 금액
	private long m_Present_gold_21;								// 21일 게임머니 선물받은 금액
	private long m_Survival_gold_21;							// 21일 게임머니 생존보너스 금액
	private long m_Purchase_gold_14;									// 14일 게임머니 구입한 금액
	private long m_Present_gold_14;									// 14일 게임머니 선물받은 금액
	private long m_Survival_gold_14;								// 14일 게임머니 생존보너스 금액
	private long m_Purchase_gold_7;									// 7일 게임머니 구입한 금액
	private long m_Present_gold_7;									// 7일 게임머니 선물받은 금액
	private long m_Survival_gold_7;								// 7일 게임머니 생존보너스 금액
	
	private long m_CashBalance;										// 캐쉬 잔액
	
	private long m_P_CashBalance;									// 캐쉬 잔액( 절친만 )
	
	private long m_GetTire_Time;										// 마지막 타이어 선물
	private long m_Get3BagTire_Time;									// 마지막 타이어 1개 획득
	private long m_Use3BagTire_Time;									// 마지막 타이어 사용시간
	private long m_continueLogin;									// 연속 로그인 횟수
	private long m_ContinueLogin_Time;								// 선물 받을 수 있는 시간
	private long m_Boast_Time;										// 초대메시지 등록 시간
	private long m_Boast_GetTire_Time;								// Boast 타이어 선물 받을 수 있는 시간
	private long m_loginType_magnet;									// 오늘 로그인 했는지 체크할 시간 포인트
	private long m_giftTire_Time;                                    // 친구에게 선물을 할 수 있는 시간
	private int m_InviteReward_Count;                    				// 초대 보상을 받을 수 있는 횟수
	private int m_Invite_MaxCount;
	private long m_AlarmDeco_com_loginType_Time;					// AlarmDeco_com_loginType 체크한 시간
	
	private long m_FB_AddTireTime;									// FB로 들어왔을 경우, 타이어를 보낼 수 있는 시간
	
	private long m_Clear_Time;
	private string m_UserName;
	private string m_InviteCode;
			
	// 초대 메시지
	private string m_BoastCode;
	private string m_BoastContents;
	
	// 이름 변경 플래그
	private bool m_costomFlag;
	
	private bool m_AlarmRouletteFlag;									// 이전 결과를 보지 않았을 경우 초기 광고 화면 때 체크해서 보여주기 위한 변수
	
	// 알림 체크 변수들
	private bool m_AlarmDeco_com_contiLogin3_Flag;					// AlarmDeco_com_contiLogin 계속 3회 체크 플래그
	private bool m_AlarmDeco_com_contiLogin120Over_Flag;				// AlarmDeco_com_contiLogin 계속 120회 체크 플래그
	private bool m_AlarmDeco_com_TimeOut_12Over_Flag;				// AlarmDeco_com_TimeOut_12Over 체크 플래그
	
	/// <summary>
	/// Both arrays are fixed at two entries. New slot states start at the enum's zero value and
	/// items start as null until InitSlotState or SetEquipItem runs.
	/// </summary>
	public EquipSlotDefines.eSlotState[] m_EquipSlotState = new EquipSlotDefines.eSlotState[2];
	public EquipItemDynamicData[] m_EquipInven = new EquipItemDynamicData[2];
	
	/// <summary>
	/// Written through Gold, Trophy and LevelUpPoint; the two long fields are the storage behind
	/// the many Gold and Trophy aliases above.
	/// </summary>
	private long m_Gold;
	private long m_Trophy;
	private float m_LevelUpPoint;
}
