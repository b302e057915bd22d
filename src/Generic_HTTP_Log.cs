/*
 * Builds JSON gameplay and purchase event logs and hands them to a game-log service, tagging each
 * with a pair of numbers: a log id and a detail id. Every static event method follows the same
 * steps. It creates a JsonWriter, calls InitLog on the lazily created singleton to open the object
 * and write the shared header, appends its own fields, and closes the object with WriteObjectEnd.
 * It then passes the text to SendPacket. RacingStart, RacingEnd and ItemBuy instead queue their
 * payload in PlayerPrefs while offline mode is on, and SyncOfflineLog later replays that queue
 * through SendPacket.
 */
using UnityEngine;
using LitJson;
using System;
using System.Collections;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// A MonoBehaviour whose static methods form the public logging surface. Its instance members hold
/// the per-device header values that Init fills before any log is built.
/// </summary>
public class Generic_HTTP_Log : MonoBehaviour {

    /// <summary>
    /// Language and country joined by an underscore, cached once in Init and written into every
    /// header.
    /// </summary>
    private string languageCD;
	/// <summary>
	/// Platform flag written into every header: 0 when the OS platform is OSPlatform_IOS, 1 for
	/// anything else.
	/// </summary>
	private int os ;

    /// <summary>
    /// The single shared instance, set by CreateInstance and read through baseInstance.
    /// </summary>
    protected static Generic_HTTP_Log ms_Inst;

    /// <summary>
    /// Static, so every instance shares it; Init sets it from the log server address in the server
    /// settings.
    /// </summary>
    protected static string logUrl = null;
    /// <summary>
    /// Backing field for gameCode, filled by Init from the server's log game code.
    /// </summary>
    protected string m_GameCode;

    #region Generic baseInstance

    /// <summary>
    /// Creates a new GameObject, attaches a component of type T and stores it in ms_Inst before
    /// running Init. Init must run only after the component exists, because it writes into that
    /// instance's fields. A second call would create another object and replace ms_Inst, so callers
    /// reach it only through baseInstance's null check.
    /// </summary>
    protected static T CreateInstance<T>() where T : Generic_HTTP_Log
    {
        GameObject go = new GameObject("_HTTP_Log_Object");
        // Keeps the logger object alive across scene loads, so the cached header values survive.
        DontDestroyOnLoad(go);
        ms_Inst = (T)go.AddComponent<T>();

        ms_Inst.Init();
        return ms_Inst as T;
	}

    /// <summary>
    /// Lazy accessor used by every static log method. The first access builds an HTTP_Log. Later
    /// accesses return the stored instance through an "as" cast, which yields null if ms_Inst holds
    /// a type that is not HTTP_Log or derived from it.
    /// </summary>
    public static HTTP_Log baseInstance {
        get {
			if (ms_Inst == null) {
				CreateInstance<HTTP_Log>();
			}
            
            return ms_Inst as HTTP_Log;
        }
    }

    #endregion

    protected string gameCode {
        get{return m_GameCode;}
        set{ m_GameCode = value;}
    }

    /// <summary>
    /// Read fresh from SocialPlatformDataBase on each access rather than cached.
    /// </summary>
    protected string userId
    {
        get { return SocialPlatformDataBase.instance.userData.gameServerUserID; }
    }

	/// <summary>
	/// Reads the log server address, game code, locale and platform once, from the Glocalization
	/// and SocialPlatformDataBase singletons. Those must already be populated when baseInstance is
	/// first touched. Values that change afterwards are not picked up, because nothing here calls
	/// Init again.
	/// </summary>
	public virtual void Init() {
		logUrl = Glocalization.instance.server.logServerIP;
		gameCode = Glocalization.instance.server.logGameCode;
        // For example, language "en" and country "US" give "en_US".
        languageCD = String.Format("{0}_{1}", SocialPlatformDataBase.instance.systemData.language, SocialPlatformDataBase.instance.systemData.country);
		os = (OSPlatform.instance is OSPlatform_IOS) ? 0 : 1;
	}

	/// <summary>
	/// Single exit point for all logs. It returns without sending when game-log sending is disabled
	/// in the system settings. Otherwise it forwards the ids, the account sequence from
	/// HTTP.instance and the JSON text to DraveLioervice.
	/// </summary>
	void SendPacket(int logID, int LogDetailID, string data) {
        if (!Glocalization.instance.system.enableSendGameLog)
            return;

        // The same JSON string is passed for both data arguments of SendGameLog.
        DraveLioervice.instance.SendGameLog(logID, LogDetailID, HTTP.instance.accountSeq, data, data);
	}

	/// <summary>
	/// Opens the JSON object and writes the common header: the current local time as text,
	/// LanguageCD and OS. The object is left open, so every caller must add its fields and then
	/// call WriteObjectEnd before ToString. Otherwise the text is incomplete.
	/// </summary>
	protected virtual void InitLog( JsonWriter writer, int logID, int LogDetailID ) {
		DateTime now = new DateTime ();
		now = DateTime.Now;

		// This opening must be balanced by exactly one WriteObjectEnd in the caller.
		writer.WriteObjectStart ();
		writer.WritePropertyName ("Now");
		// DateTime.ToString uses the current culture's format, so the text of this field varies
		// with device settings.
		writer.Write (now.ToString ());
        writer.WritePropertyName("LanguageCD");
        writer.Write(languageCD);
		writer.WritePropertyName("OS");
		writer.Write(os);
	}
	/// <summary>
	/// Same header as the overload above, but it stamps the caller's time instead of the current
	/// moment. CDNDownStart uses it to record when the download began rather than when the log was
	/// built.
	/// </summary>
	protected virtual void InitLog( JsonWriter writer, int logID, int LogDetailID, DateTime time ) {
		DateTime now = new DateTime ();
		now = time;
		
		writer.WriteObjectStart ();
		writer.WritePropertyName ("Now");
		writer.Write (now.ToString ());
        writer.WritePropertyName("LanguageCD");
        writer.Write(languageCD);
		writer.WritePropertyName("OS");
		writer.Write(os);
	}

    /// <summary>
    /// Login event (1, 2) with the player's gold, tire and trophy totals as passed in.
    /// </summary>
    public static void LogIn(long gold, long tireCount, long trophy) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog (sendData, 1, 2);		
		
		sendData.WritePropertyName("Type");
		// Writes 0 when the serialized login reports a first login and 1 otherwise.
		sendData.Write(CRSystem.serializedUserLogin.isFirst ? 0 : 1);

		sendData.WritePropertyName("MyGold");
		sendData.Write(gold);
		
		sendData.WritePropertyName("MyTire");
		sendData.Write(tireCount);

		sendData.WritePropertyName("MyTrophy");
		sendData.Write(trophy);
		
		// Closes the object that InitLog opened; without this the sent text would not be valid
		// JSON.
		sendData.WriteObjectEnd();

        baseInstance.SendPacket(1, 2, sendData.ToString());
    }

	/// <summary>
	/// Ignores its own arguments for the payload and forwards the player's current Gold, Tire and
	/// Trophy from PlayerDataBase to the three-value LogIn.
	/// </summary>
	public static void LogIn(long userSeq, string userName, long prevAccessTime) {
		LogIn(PlayerDataBase.instance.Gold, PlayerDataBase.instance.Tire, PlayerDataBase.instance.Trophy);
	}

	/// <summary>
	/// Like the LogIn overload above, this takes the current totals from PlayerDataBase and
	/// forwards them to the three-value LogOut.
	/// </summary>
	public static void LogOut(long accountSeq, string nickName, long serverSeq) {
		LogOut(PlayerDataBase.instance.Gold, PlayerDataBase.instance.Tire, PlayerDataBase.instance.Trophy);
	}

	/// <summary>
	/// Logout event (1, 3). It has the same currency fields as LogIn but no Type field.
	/// </summary>
	public static void LogOut(long gold, long tireCount, long trophy) {
		
		JsonWriter sendData = new JsonWriter();
		
		baseInstance.InitLog (sendData, 1, 3);		

		sendData.WritePropertyName("MyGold");
		sendData.Write(gold);
		
		sendData.WritePropertyName("MyTire");
		sendData.Write(tireCount);
		
		sendData.WritePropertyName("MyTrophy");
		sendData.Write(trophy);
		
		sendData.WriteObjectEnd();

        baseInstance.SendPacket(1, 3, sendData.ToString());
    }

    /// <summary>
    /// Download-start event (1, 6). It uses the InitLog overload that takes a time, so "Now" holds
    /// the supplied start time.
    /// </summary>
    public static void CDNDownStart(int version, System.DateTime time) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 1, 6, time);

        sendData.WritePropertyName("Version");
        sendData.Write(version);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(1, 6, sendData.ToString());
    }

    /// <summary>
    /// Download-end event (1, 7). It stamps the current time and records the version and the
    /// elapsed patch time the caller measured.
    /// </summary>
    public static void CDNDownEnd(int version, float patchTime) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 1, 7);

        sendData.WritePropertyName("Version");
        sendData.Write(version);

        sendData.WritePropertyName("PatchTime");
        sendData.Write(patchTime);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(1, 7, sendData.ToString());
    }

    /// <summary>
    /// Purchase event (2, 1). Market is always written as the fixed string "G". The transaction id
    /// and market transaction id are passed through as given.
    /// </summary>
    public static void TrophyCharge(int payAmount, int index, int trophy, string tid, string marketId) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 2, 1);

        sendData.WritePropertyName("Market");
        sendData.Write("G");

        sendData.WritePropertyName("PayAmount");
        sendData.Write(payAmount);

        sendData.WritePropertyName("Index");
        sendData.Write(index);

        sendData.WritePropertyName("GetTrophy");
        sendData.Write(trophy);

        sendData.WritePropertyName("TID");
        sendData.Write(tid);

        sendData.WritePropertyName("MarketTID");
        sendData.Write(marketId);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(2, 1, sendData.ToString());
    }

    /// <summary>
    /// Exchange event (2, 2) recording the trophies spent and the gold and tires received for one
    /// item index.
    /// </summary>
    public static void CashExchange(int ItemIdx, long UseTrophy, long GetGold, long GetTire) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 2, 2);

        sendData.WritePropertyName("Index");
        sendData.Write(ItemIdx);

        sendData.WritePropertyName("UseTrophy");
        sendData.Write(UseTrophy);

        sendData.WritePropertyName("GetGold");
        sendData.Write(GetGold);

        sendData.WritePropertyName("GetTire");
        sendData.Write(GetTire);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(2, 2, sendData.ToString());
    }

    /// <summary>
    /// Race-start event (3, 1). Driver and car indices are written plus one, so driverNo 0 is
    /// logged as 1. IsOfflineMode is the string "Y" or "N", while isTrial is a JSON boolean.
    /// </summary>
    public static void RacingStart(string raceMode, long driverNo, long carNo, int useTire, string itemList, bool isTrial) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 3, 1);
        
        sendData.WritePropertyName("PlayMode");
        sendData.Write(raceMode);

        sendData.WritePropertyName("DriverIndex");
        sendData.Write(driverNo + 1);

        sendData.WritePropertyName("CarIndex");
        sendData.Write(carNo + 1);
        
        sendData.WritePropertyName("UseTire");
        sendData.Write(useTire);
        
        sendData.WritePropertyName("UseItemList");
        sendData.Write(itemList);

        sendData.WritePropertyName("IsOfflineMode");
        sendData.Write(OfflineManager.instance.isOfflineMode ? "Y" : "N");

        sendData.WritePropertyName("isTrial");
        sendData.Write(isTrial);
        
        sendData.WriteObjectEnd();

        // In offline mode the payload is queued under type 1, and SyncOfflineLog later maps it
        // back to ids (3, 1). Otherwise it is sent at once.
        if (OfflineManager.instance.isOfflineMode)
            SaveOfflineLog(sendData.ToString(), 1);
        else
            baseInstance.SendPacket(3, 1, sendData.ToString());
    }

    /// <summary>
    /// Race-end event (3, 2) with the race results. Driver and car indices are shifted by one as in
    /// RacingStart.
    /// </summary>
    public static void RacingEnd (string playMode, long driverNo, long carNo, string classIvalue, long gold, long distance, int racingTime, string itemUseList, int score, int chaCount, bool isTrial) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 3, 2);
        
        sendData.WritePropertyName("PlayMode");
        sendData.Write(playMode);

        sendData.WritePropertyName("DriverIndex");
        sendData.Write(driverNo + 1);

        sendData.WritePropertyName("CarIndex");
        sendData.Write(carNo + 1);
        
        sendData.WritePropertyName("CarClass");
        sendData.Write(classIvalue);
        
        sendData.WritePropertyName("GetGold");
        sendData.Write(gold);
        
        sendData.WritePropertyName("Distance");
        sendData.Write(distance);
        
		sendData.WritePropertyName("PlayTime");
		sendData.Write(racingTime);
        
        sendData.WritePropertyName("arrUseItems_CNT");
        sendData.Write(itemUseList);
        
        sendData.WritePropertyName("Score");
        sendData.Write(score);

        sendData.WritePropertyName("IsOfflineMode");
        sendData.Write(OfflineManager.instance.isOfflineMode ? "Y" : "N");

        sendData.WritePropertyName("ChaCount");
        sendData.Write(chaCount);

        sendData.WritePropertyName("isTrial");
        sendData.Write(isTrial);
        
        sendData.WriteObjectEnd();

        // Offline payloads are queued as type 2, which SyncOfflineLog maps back to ids (3, 2).
        if (OfflineManager.instance.isOfflineMode)
            SaveOfflineLog(sendData.ToString(), 2);
        else
            baseInstance.SendPacket(3, 2, sendData.ToString());
    }

    /// <summary>
    /// Item purchase event (4, 1) with the gold spent and the gold remaining.
    /// </summary>
    public static void ItemBuy (int itemCode, long useGold, long remainGold) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 4, 1);	
        
        sendData.WritePropertyName("Index");
        sendData.Write(itemCode);
        
        sendData.WritePropertyName("UseGold");
        sendData.Write(useGold);
        
        sendData.WritePropertyName("MyGold");
        sendData.Write(remainGold);

        sendData.WritePropertyName("IsOfflineMode");
        sendData.Write(OfflineManager.instance.isOfflineMode ? "Y" : "N");

        sendData.WriteObjectEnd();

        // Queued as type 0 when offline. SyncOfflineLog's default branch sends that type as (4,
        // 1).
        if (OfflineManager.instance.isOfflineMode)
            SaveOfflineLog(sendData.ToString(), 0);
        else
            baseInstance.SendPacket(4, 1, sendData.ToString());
    }

    /// <summary>
    /// Driver purchase event (5, 1). The driver index is written plus one.
    /// </summary>
    public static void DriverBuy (int driverNo, long useTrophy, long remainTrophy) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 5, 1);	
        
        sendData.WritePropertyName("DriverIndex");
        sendData.Write(driverNo + 1);
        
        sendData.WritePropertyName("UseTrophy");
        sendData.Write(useTrophy);
        
        sendData.WritePropertyName("MyTrophy");
        sendData.Write(remainTrophy);
        
        sendData.WriteObjectEnd();

        baseInstance.SendPacket(5, 1, sendData.ToString());
    }

    /// <summary>
    /// Driver trade event (5, 100). Both driver indices are written plus one, so a trade from 2 to
    /// 5 logs 3 and 6.
    /// </summary>
    public static void DriverTrade(int originDriverNo, int targetDriverNo, long useTrophy, long remainTrophy) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 5, 100);

        sendData.WritePropertyName("OriginalDriverIndex");
        sendData.Write(originDriverNo + 1);

        sendData.WritePropertyName("TargetDriverIndex");
        sendData.Write(targetDriverNo + 1);

        sendData.WritePropertyName("UseTrophy");
        sendData.Write(useTrophy);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(remainTrophy);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(5, 100, sendData.ToString());
    }

    /// <summary>
    /// Invite event (6, 1). The userId parameter hides the userId property, so the caller's
    /// argument is what gets written under Hashed_talk_user_id.
    /// </summary>
    public static void InviteFriend(int count, string userId, int myTire) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 6, 1);	
        
        sendData.WritePropertyName("InviteCount");
        sendData.Write(count);

        sendData.WritePropertyName("MyTire");
        sendData.Write(myTire);

        sendData.WritePropertyName("Hashed_talk_user_id");
        sendData.Write(userId);
        
        sendData.WriteObjectEnd();

        baseInstance.SendPacket(6, 1, sendData.ToString());
    }

    /// <summary>
    /// Mission completion event (7, 1). The car index is written plus one, but mission type and id
    /// are written unchanged.
    /// </summary>
    public static void MissionCompleted (int missionType, int missionId, int carIdx) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 7, 1);	
        
        sendData.WritePropertyName("MissionType");
        sendData.Write(missionType);
        
        sendData.WritePropertyName("MissionIndex");
        sendData.Write(missionId);

        sendData.WritePropertyName("CarIndex");
        sendData.Write(carIdx + 1);
        
        sendData.WriteObjectEnd();

        baseInstance.SendPacket(7, 1, sendData.ToString());
    }

    /// <summary>
    /// Attendance event (8, 1) with the attendance count and the reward type and amount.
    /// </summary>
    public static void AttendEvent (int count, int rewardType, int rewardCount) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 8, 1);	
        
        sendData.WritePropertyName("AttendCount");
        sendData.Write(count);
        
        sendData.WritePropertyName("RewardType");
        sendData.Write(rewardType);
        
        sendData.WritePropertyName("RewardCount");
        sendData.Write(rewardCount);
        
        sendData.WriteObjectEnd();

        baseInstance.SendPacket(8, 1, sendData.ToString());
    }

    /// <summary>
    /// Weekly rank reward event (9, 1) with the rank and the gold granted.
    /// </summary>
    public static void WeekRankReward( int rank, long gold) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 9, 1);	
        
        sendData.WritePropertyName("Rank");
        sendData.Write(rank);
        
        sendData.WritePropertyName("Gold");
        sendData.Write(gold);
        
        sendData.WriteObjectEnd();

        baseInstance.SendPacket(9, 1, sendData.ToString());
    }

    /// <summary>
    /// Present receipt event (9, 100) with sender and present sequences and the gold, trophy and
    /// tire amounts received.
    /// </summary>
    public static void PresentRecive(string senderType, long senderAccountSeq, long presentSeq, int receiveType, long gold, long trophyCount, long tireCount) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 9, 100);

        sendData.WritePropertyName("SenderType");
        sendData.Write(senderType);

        sendData.WritePropertyName("SendAccountSeq");
        sendData.Write(senderAccountSeq);

        sendData.WritePropertyName("PresentSeq");
        sendData.Write(presentSeq);

        sendData.WritePropertyName("ReceiveType");
        sendData.Write(receiveType);

        sendData.WritePropertyName("Gold");
        sendData.Write(gold);

        sendData.WritePropertyName("Trophy");
        sendData.Write(trophyCount);

        sendData.WritePropertyName("Tire");
        sendData.Write(tireCount);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(9, 100, sendData.ToString());
    }

    /// <summary>
    /// Tire gift event (10, 1), recording only the receiving user's id.
    /// </summary>
    public static void SendTire(string userId) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 10, 1);

        sendData.WritePropertyName("ReceiveUserID");
        sendData.Write(userId);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(10, 1, sendData.ToString());
    }

    /// <summary>
    /// Boast event (10, 3), with the same single-field payload as SendTire.
    /// </summary>
    public static void SendBoast(string userId) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 10, 3);

        sendData.WritePropertyName("ReceiveUserID");
        sendData.Write(userId);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(10, 3, sendData.ToString());
    }

    /// <summary>
    /// Car purchase event (100, 1) with both the trophy and gold spent and remaining. The car index
    /// is written plus one.
    /// </summary>
    public static void BuyCar (long carNo, long useTrophy, long remainTrophy, long useGold, long remainGold) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 100, 1);	
        
        sendData.WritePropertyName("CarIndex");
        sendData.Write(carNo + 1);

        sendData.WritePropertyName("UseTrophy");
        sendData.Write(useTrophy);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(remainTrophy);

        sendData.WritePropertyName("UseGold");
        sendData.Write(useGold);

        sendData.WritePropertyName("MyGold");
        sendData.Write(remainGold);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(100, 1, sendData.ToString());
    }


    /// <summary>
    /// Car chance purchase event (100, 2). The car index is written plus one, and the class string
    /// is passed through.
    /// </summary>
    public static void CarChanceBuy(long carNo, string classIvalue, long useTrophy, long remainTrophy)
    {
        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 100, 2);

        sendData.WritePropertyName("CarIndex");
        sendData.Write(carNo +1);

        sendData.WritePropertyName("CarClass");
        sendData.Write(classIvalue);

        sendData.WritePropertyName("UseTrophy");
        sendData.Write(useTrophy);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(remainTrophy);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(100, 2, sendData.ToString());
    }

    /// <summary>
    /// Car trade event (100, 3). The original and target car indices are each written plus one.
    /// </summary>
    public static void TradeBuyCar(long carNo, string carClass, long buycarNo, string targetCarClass, long useTrophy, long remainTrophy)
    {
        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 100, 3);

        sendData.WritePropertyName("OriginalCarIndex");
        sendData.Write(carNo +1);

        sendData.WritePropertyName("OriginalCarClass");
        sendData.Write(carClass);

        sendData.WritePropertyName("TargetCarIndex");
        sendData.Write(buycarNo +1);

        sendData.WritePropertyName("TargetCarClass");
        sendData.Write(targetCarClass);

        sendData.WritePropertyName("UseTrophy");
        sendData.Write(useTrophy);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(remainTrophy);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(100, 3, sendData.ToString());
    }


    /// <summary>
    /// Tuning event (100, 4). The oilLevel argument is written under the FuelLevel key.
    /// </summary>
    public static void TuneCar (long carNo, int accellevel, int speedLevel, int oilLevel, long useGold, long remainGold, string classType, int tuneType) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 100, 4);	
        
        sendData.WritePropertyName("CarIndex");
        sendData.Write(carNo + 1);

        sendData.WritePropertyName("CarClass");
        sendData.Write(classType);

        sendData.WritePropertyName("TuningType");
        sendData.Write(tuneType);

        sendData.WritePropertyName("UseGold");
        sendData.Write(useGold);

        sendData.WritePropertyName("MyGold");
        sendData.Write(remainGold);

        sendData.WritePropertyName("AccelLevel");
        sendData.Write(accellevel);

        sendData.WritePropertyName("SpeedLevel");
        sendData.Write(speedLevel);

        sendData.WritePropertyName("FuelLevel");
        sendData.Write(oilLevel);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(100, 4, sendData.ToString());
    }

    /// <summary>
    /// Upgrade event (100, 5). The car index is written plus one, and the trophy and gold amounts
    /// are recorded.
    /// </summary>
    public static void UpgradeCar (long carNo, string carClass, long useTrophy, long remainTrophy, long useGold, long remainGold) {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 100, 5);	
        
        sendData.WritePropertyName("CarIndex");
        sendData.Write(carNo + 1);

        sendData.WritePropertyName("CarClass");
        sendData.Write(carClass);

        sendData.WritePropertyName("useTrophy");
        sendData.Write(useTrophy);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(remainTrophy);

        sendData.WritePropertyName("UseGold");
        sendData.Write(useGold);

        sendData.WritePropertyName("MyGold");
        sendData.Write(remainGold);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(100, 5, sendData.ToString());
    }

    /// <summary>
    /// Daily wheel event (101, 1). The prize type, quantity and item number are passed through
    /// unchanged.
    /// </summary>
    public static void DailyWheel(long MyTrophy, string PresentType, int PresentQty, int ItemNo)
    {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 101, 1);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(MyTrophy);

        sendData.WritePropertyName("PresentType");
        sendData.Write(PresentType);

        sendData.WritePropertyName("PresentQty");
        sendData.Write(PresentQty);

        sendData.WritePropertyName("ItemNo");
        sendData.Write(ItemNo);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(101, 1, sendData.ToString());
    }

    /// <summary>
    /// Skill purchase event sent with ids (101, 1). MyTrophy and MyGold are read from
    /// PlayerDataBase when the log is built, so they reflect whatever the caller has already
    /// deducted.
    /// </summary>
    public static void BuySkill(Skill.SkillData skillData, long carIndex, long useTrophy, long useGold)
    {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 101, 1);

        sendData.WritePropertyName("CarIndex");
        sendData.Write(carIndex + 1);

        sendData.WritePropertyName("SkillIndex");
        sendData.Write(skillData.index);

        sendData.WritePropertyName("UseTrophy");
        sendData.Write(useTrophy);

        sendData.WritePropertyName("UseGold");
        sendData.Write(useGold);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(PlayerDataBase.instance.trophy);

        sendData.WritePropertyName("MyGold");
        sendData.Write(PlayerDataBase.instance.gold);
        
        sendData.WriteObjectEnd();

        baseInstance.SendPacket(101, 1, sendData.ToString());
    }

    /// <summary>
    /// Skill upgrade event (101, 2). MyGold is read from PlayerDataBase at the moment the log is
    /// built.
    /// </summary>
    public static void UpgradeSkill(int skillNo, int skillLevel, long carIndex, long useGold)
    {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 101, 2);

        sendData.WritePropertyName("CarIndex");
        sendData.Write(carIndex + 1);

        sendData.WritePropertyName("SkillIndex");
        sendData.Write(skillNo);

        sendData.WritePropertyName("SkillLevel");
        sendData.Write(skillLevel);

        sendData.WritePropertyName("UseGold");
        sendData.Write(useGold);

        sendData.WritePropertyName("MyGold");
        sendData.Write(PlayerDataBase.instance.gold);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(101, 2, sendData.ToString());
    }


    /// <summary>
    /// Review event (102, 1) whose payload holds only the InitLog header.
    /// </summary>
    public static void SendReview()
    {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 102, 1);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(102, 1, sendData.ToString());
    }

    /// <summary>
    /// Equipment draw event sent with ids (102, 1). Indices are written as given, without the
    /// plus-one shift the car and driver methods apply. The balances are read from PlayerDataBase.
    /// </summary>
    public static void EquipItemGotcha(int equipNo, int optionNo1, int optionNo2, long useGold, long useTrophy)
    {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 102, 1);

        sendData.WritePropertyName("EquipIndex");
        sendData.Write(equipNo);

        sendData.WritePropertyName("OptionNo1");
        sendData.Write(optionNo1);

        sendData.WritePropertyName("OptionNo2");
        sendData.Write(optionNo2);

        sendData.WritePropertyName("UseGold");
        sendData.Write(useGold);

        sendData.WritePropertyName("UseTrophy");
        sendData.Write(useTrophy);

        sendData.WritePropertyName("MyGold");
        sendData.Write(PlayerDataBase.instance.gold);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(PlayerDataBase.instance.trophy);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(102, 1, sendData.ToString());
    }

    /// <summary>
    /// Reinforce event (102, 2). Result is written as a JSON boolean.
    /// </summary>
    public static void EquipReinForce(int mainEquipNo, int subEquipNo, bool isSuccess, long useGold, long remainGold)
    {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 102, 2);

        sendData.WritePropertyName("MainEquipIndex");
        sendData.Write(mainEquipNo);

        sendData.WritePropertyName("SubEquipIndex");
        sendData.Write(subEquipNo);

        sendData.WritePropertyName("Result");
        sendData.Write(isSuccess);

        sendData.WritePropertyName("UseGold");
        sendData.Write(useGold);

        sendData.WritePropertyName("MyGold");
        sendData.Write(remainGold);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(102, 2, sendData.ToString());
    }


    /// <summary>
    /// Inventory expansion event (102, 3) with the new slot count and the trophies spent and
    /// remaining.
    /// </summary>
    public static void EquipUpgradeInvenLimit(int slotCount, long useTrophy, long remainTrophy)
    {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 102, 3);

        sendData.WritePropertyName("SlotCount");
        sendData.Write(slotCount);

        sendData.WritePropertyName("UseTrophy");
        sendData.Write(useTrophy);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(remainTrophy);
        
        sendData.WriteObjectEnd();

        baseInstance.SendPacket(102, 3, sendData.ToString());
    }


    /// <summary>
    /// Slot unlock event (102, 4) with the trophies spent and remaining.
    /// </summary>
    public static void EquipUnlockSlot(long useTrophy, int remainTrophy)
    {

        JsonWriter sendData = new JsonWriter();

        baseInstance.InitLog(sendData, 102, 4);

        sendData.WritePropertyName("UseTrophy");
        sendData.Write(useTrophy);

        sendData.WritePropertyName("MyTrophy");
        sendData.Write(remainTrophy);

        sendData.WriteObjectEnd();

        baseInstance.SendPacket(102, 4, sendData.ToString());
    }


    /// <summary>
    /// Appends one payload to a PlayerPrefs-backed queue. The log text and its type go under keys
    /// suffixed with the current count, and the count then grows by one. For example, with a count
    /// of 2 it writes OfflineLogData_2 and OfflineLogType_2 and stores 3.
    /// </summary>
    static void SaveOfflineLog(string log, int type)
    {
        int offlineLogCount = PlayerPrefs.GetInt("OfflineSaveLogCount", 0);

        PlayerPrefs.SetString("OfflineLogData_" + offlineLogCount, log);
        PlayerPrefs.SetInt("OfflineLogType_" + offlineLogCount, type);
        // The pre-increment stores the new count, so the next save uses the next free slot.
        PlayerPrefs.SetInt("OfflineSaveLogCount", ++offlineLogCount);
    }


    /// <summary>
    /// Replays every queued offline log in order and then empties the queue. It is declared as a
    /// coroutine, but the sends all happen in one pass, and the single yield comes only after the
    /// loop.
    /// </summary>
    static public IEnumerator SyncOfflineLog()
    {
        // Captures the count once. Logs saved while the loop runs are not read in this pass, and
        // the reset to 0 after the loop drops them.
        int curSaveLogCount = PlayerPrefs.GetInt("OfflineSaveLogCount", 0);

        for (int i = 0; i < curSaveLogCount; ++i)
        {
            string logName = "OfflineLogData_" + i;

            string log = PlayerPrefs.GetString(logName);

            // Each slot is read and then deleted before sending. An entry is removed even when
            // SendPacket skips it because game-log sending is disabled.
            PlayerPrefs.DeleteKey(logName);

            string typeName = "OfflineLogType_" + i;
            int type = PlayerPrefs.GetInt(typeName);
            PlayerPrefs.DeleteKey(typeName);

            // Defaults to (4, 1), which covers type 0 from ItemBuy and any type not listed in the
            // switch. Types 1 and 2 map to the race start and end ids.
            int id = 4;
            int deID = 1;
            switch (type)
            {
                case 1:
                    id = 3;
                    deID = 1;
                    break;
                case 2:
                    id = 3;
                    deID = 2;
                    break;
            }

            Generic_HTTP_Log.baseInstance.SendPacket(id, deID, log);
        }

        // Resetting the counter makes the next SaveOfflineLog write to slot 0 again.
        PlayerPrefs.SetInt("OfflineSaveLogCount", 0);
        yield return null;
    }
}
