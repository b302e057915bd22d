/*
 * Reads the user-info reply. Almost every scalar comes from a nested info object that is fetched
 * from jsonData on each access, while the missions, records and Achievements arrays sit at the top
 * level. Every info-based getter checks that info exists and otherwise returns a fixed fallback,
 * and that fallback differs by field: 0, -1, 1, false or an empty string. Several getters shift
 * the server value down by one. A long list of alternate names and string-keyed getters at the end
 * forwards to the same reads.
 */
using UnityEngine;

namespace NetRecive
{
	public class UserInfo : NetReciveData
	{

/// <summary>
/// Member names are read as JSON keys through ToString, so renaming one changes the key that is
/// read, and MaxCount is never used as a key. The getters near the end of the class use string
/// literals instead of this enum.
/// </summary>
public enum eType
	{
		info,
		tireCnt,
		tireRemainSecs,
		canPresent,
		gold,
		trophyCnt,
		characterNo,
		randomCharacterNo,
		carNo,
		carSeq,
		carClass,
		carAccel, 
		carSpeed ,
		carFuleCost,
		maxDistance,
		maxPoint,
		maxCombo ,
		maxGold ,
		maxScore ,
		maxSpeed,
		goldAmt ,
		goldUse ,
		playCount ,
		crashCount,
		jumpCount ,
		item1Use ,
		item2Use ,
		item3Use ,
		item4Use ,
		item5Use ,
		item6Use ,
		item7Use, 
		totalDistance ,
		totalCombo ,
		maxSpeedCrashCount ,
		totalCarDestroyCount,
		
		friendInviteCnt ,
		dormancyTireSendCnt ,
		dormancyScore ,
		isDormancyRewardPopup ,
		
		isRewardFlag,
		newWeekStart,
		nickName,
		pictureUrl,
		isRewardCompleteFlag,
		isExistGroup ,
		rivalWinCount,
		isProfileDisplayAgreement,
		totalRankRewardInit ,
		friendInviteAcceptCnt ,
		carClassUpgradeCnt,
		carTuneCnt ,
		LastSyncKeyValue,
		
		missions ,
			

		records,
		Achievements,
		missionType,
		cdnNo,
		missionSeq,
		targetValue,
		
		isCompleteTutorial,
	
		
		MaxCount,
		
	
	}
		public UserInfo () : base ()
		{
		}
		
		/// <summary>
		/// Fetched again on every access. Each getter below reads it once for the null test and
		/// again for the value, so a missing info object makes each of them return its fallback
		/// instead of dereferencing null.
		/// </summary>
		public JSONObject info {
			get{
				return jsonData.GetJSONObject(eType.info.ToString());
			}
		}
		
		#region Tirecount
		
		/// <summary>
		/// Read as long, with 0 when info is missing.
		/// </summary>
		public long tireCount {
			get{
				if(info != null){
					return info.GetLong(eType.tireCnt.ToString());
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// Falls back to -1 rather than 0, so a missing info object gives a different result from a
		/// stored zero.
		/// </summary>
		public int tireRemainSecs {
			get{
				if(info != null){
					return info.GetInt(eType.tireRemainSecs.ToString());
				}
				
				return -1;
			}
		}
		
		public bool canPresent {
			get{
				if(info != null){
					return info.GetBoolean(eType.canPresent.ToString());
				}
				
				return false;
			}
		}
		
		public bool isProfileDisplayAgreement {
			get{
				if(info != null){
					return info.GetBoolean(eType.isProfileDisplayAgreement.ToString());
				}
				
				return false;
			}
		}
		
		#endregion
		
		#region money
		
		public long gold {
			get{
				if(info != null){
					return info.GetLong(eType.gold.ToString());
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// Reads the trophyCnt key as int and falls back to -1, unlike gold, which falls back to 0.
		/// </summary>
		public int trophyuCnt {
			get{
				if(info != null){
					return info.GetInt(eType.trophyCnt.ToString());
				}
				
				return -1;
			}
		}
		
		#endregion
		
		#region Character
		
		/// <summary>
		/// Reads the randomCharacterNo key, not characterNo, and returns it unshifted. It gives -1
		/// when info is missing.
		/// </summary>
		public int selectCharacterNo {
			get{
				if(info != null){
					return info.GetInt(eType.randomCharacterNo.ToString());
				}
				
				return -1;
			}
		}
		
		/// <summary>
		/// Subtracts one from the server value, so 1 becomes index 0. A stored 0 becomes -1, the
		/// same as the missing-info fallback.
		/// </summary>
		public int characterNo {
			get{
				if(info != null){
					return info.GetInt(eType.characterNo.ToString()) - 1;
				}
				
				return -1;
			}
		}
		
		#endregion
		
		#region Car
		
		/// <summary>
		/// Also shifted down by one, but the missing-info fallback is 0, which is the same result a
		/// server value of 1 gives.
		/// </summary>
		public int carNo {
			get{
				if(info != null){
					return info.GetInt(eType.carNo.ToString()) - 1;
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// Read with GetInt and widened to long, so the value is limited to the int range even
		/// though the property is long.
		/// </summary>
		public long carSeq {
			get{
				if(info != null){
					return info.GetInt(eType.carSeq.ToString());
				}
				
				return 0;
			}
		}
		
		public string carClass {
			get{
				if(info != null){
					return info.GetString(eType.carClass.ToString());
				}
				
				return string.Empty;
			}
		}
		
		/// <summary>
		/// carAccel, carSpeed and carFuleCost each subtract one and fall back to 0. For example, a
		/// server carSpeed of 4 gives 3.
		/// </summary>
		public int carAccel {
			get{
				if(info != null){
					return info.GetInt(eType.carAccel.ToString()) - 1;
				}
				
				return 0;
			}
		}
		
		public int carSpeed {
			get{
				if(info != null){
					return info.GetInt(eType.carSpeed.ToString()) - 1;
				}
				
				return 0;
			}
		}
		
		public int carFuleCost {
			get{
				if(info != null){
					return info.GetInt(eType.carFuleCost.ToString()) - 1;
				}
				
				return 0;
			}
		}
		
		#endregion
		
		
		#region rankScore
		
		/// <summary>
		/// The max and statistic values from here on are plain long reads that fall back to 0.
		/// </summary>
		public long maxDistance {
			get{
				if(info != null){
					return info.GetLong(eType.maxDistance.ToString());
				}
				
				return 0;
			}
		}

		public long maxPoint {
			get{
				if(info != null){
					return info.GetLong(eType.maxPoint.ToString());
				}
			
				return 0;
			}
		}
		
		public long maxCombo {
			get{
				if(info != null){
					return info.GetLong(eType.maxCombo.ToString());
				}
				
				return 0;
			}
		}	
		
		public long maxGold {
			get{
				if(info != null){
					return info.GetLong(eType.maxGold.ToString());
				}
				
				return 0;
			}
		}
		
		public long maxScore {
			get{
				if(info != null){
					return info.GetLong(eType.maxScore.ToString());
				}
				
				return 0;
			}
		}
		
		public long maxSpeed {
			get{
				if(info != null){
					return info.GetLong(eType.maxSpeed.ToString());
				}
				
				return 0;
			}
		}

		
		#endregion

		#region statistic of user info
		
		/// <summary>
		/// goldAmt and goldUse are separate keys from gold above, and each is read as long.
		/// </summary>
		public long goldAmt {
			get{
				if(info != null){
					return info.GetLong(eType.goldAmt.ToString());
				}
				
				return 0;
			}
		}
		
		public long goldUse {
			get{
				if(info != null){
					return info.GetLong(eType.goldUse.ToString());
				}
				
				return 0;
			}
		}
		
		public long playCount {
			get{
				if(info != null){
					return info.GetLong(eType.playCount.ToString());
				}
				
				return 0;
			}
		}
		
		public long crashCount {
			get{
				if(info != null){
					return info.GetLong(eType.crashCount.ToString());
				}
				
				return 0;
			}
		}
		
		public long jumpCount {
			get{
				if(info != null){
					return info.GetLong(eType.jumpCount.ToString());
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// item1Use through item7Use each read their own key. An eighth would need both an eType
		/// member and a getter.
		/// </summary>
		public long item1Use {
			get{
				if(info != null){
					return info.GetLong(eType.item1Use.ToString());
				}
				
				return 0;
			}
		}
		
		public long item2Use {
			get{
				if(info != null){
					return info.GetLong(eType.item2Use.ToString());
				}
				
				return 0;
			}
		}
		
		public long item3Use {
			get{
				if(info != null){
					return info.GetLong(eType.item3Use.ToString());
				}
				
				return 0;
			}
		}
		
		public long item4Use {
			get{
				if(info != null){
					return info.GetLong(eType.item4Use.ToString());
				}
				
				return 0;
			}
		}		
		
		public long item5Use {
			get{
				if(info != null){
					return info.GetLong(eType.item5Use.ToString());
				}
				
				return 0;
			}
		}

		public long item6Use {
			get{
				if(info != null){
					return info.GetLong(eType.item6Use.ToString());
				}
				
				return 0;
			}
		}
		public long item7Use {
			get{
				if(info != null){
					return info.GetLong(eType.item7Use.ToString());
				}
				
				return 0;
			}
		}
		public long totalDistance {
			get{
				if(info != null){
					return info.GetLong(eType.totalDistance.ToString());
				}
				
				return 0;
			}
		}
		
		public long totalCombo {
			get{
				if(info != null){
					return info.GetLong(eType.totalCombo.ToString());
				}
				
				return 0;
			}
		}
		
		public long maxSpeedCrashCount {
			get{
				if(info != null){
					return info.GetLong(eType.maxSpeedCrashCount.ToString());
				}
				
				return 0;
			}
		}
		
		public long totalCarDestroyCount {
			get{
				if(info != null){
					return info.GetLong(eType.totalCarDestroyCount.ToString());
				}
				
				return 0;
			}
		}
		
		public long dormancyTireSendCnt {
			get{
				if(info != null){
					return info.GetLong(eType.dormancyTireSendCnt.ToString());
				}
				
				return 0;
			}
		}
		
		#endregion
		
		/// <summary>
		/// The counts from here on are read as int rather than long and fall back to 0.
		/// </summary>
		public int friendInviteCnt {
			get{
				if(info != null){
					return info.GetInt(eType.friendInviteCnt.ToString());
				}
				
				return 0;
			}
		}
		
		public int rivalWinCount {
			get{
				if(info != null){
					return info.GetInt(eType.rivalWinCount.ToString());
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// Falls back to -1 rather than 0 when info is missing.
		/// </summary>
		public int dormancyScore {
			get{
				if(info != null){
					return info.GetInt(eType.dormancyScore.ToString());
				}
				
				return -1;
			}
		}
		
		public bool isDormancyRewardPopup {
			get{
				if(info != null){
					return info.GetBoolean(eType.isDormancyRewardPopup.ToString());
				}
				
				return false;
			}
		}
		
		public bool isRewardFlag {
			get{
				if(info != null){
					return info.GetBoolean(eType.isRewardFlag.ToString());
				}
				
				return false;
			}
		}
		
		/// <summary>
		/// totalRankRewardInit and newWeekStart are returned as raw strings, with no parsing. They
		/// are empty when info is missing.
		/// </summary>
		public string totalRankRewardInit {
			get{
				if(info != null){
					return info.GetString(eType.totalRankRewardInit.ToString());
				}
				
				return string.Empty;
			}
		}
		
		public string newWeekStart {
			get{
				if(info != null){
					return info.GetString(eType.newWeekStart.ToString());
				}
				
				return string.Empty;
			}
		}
		
		public string nickName {
			get{
				if(info != null){
					return info.GetString(eType.nickName.ToString());
				}
				
				return string.Empty;
			}
		}
		
		public string pictureUrl {
			get{
				if(info != null){
					return info.GetString(eType.pictureUrl.ToString());
				}
				
				return string.Empty;
			}
		}
		
		/// <summary>
		/// The boolean flags in this group fall back to false when info is missing.
		/// </summary>
		public bool isRewardCompleteFlag {
			get{
				if(info != null){
					return info.GetBoolean(eType.isRewardCompleteFlag.ToString());
				}
				
				return false;
			}
		}
		
		public bool isExistGroup {
			get{
				if(info != null){
					return info.GetBoolean(eType.isExistGroup.ToString());
				}
				
				return false;
			}
		}
		
		public int friendInviteAcceptCnt {
			get{
				if(info != null){
					return info.GetInt(eType.friendInviteAcceptCnt.ToString());
				}
				
				return 0;
			}
		}
		
		public int carClassUpgradeCnt {
			get{
				if(info != null){
					return info.GetInt(eType.carClassUpgradeCnt.ToString());
				}
				
				return 0;
			}
		}
		
		public int carTuneCnt {
			get{
				if(info != null){
					return info.GetInt(eType.carTuneCnt.ToString());
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// Falls back to 1. No other info getter here has that fallback.
		/// </summary>
		public int LastSyncKeyValue {
			get{
				if(info != null){
					return info.GetInt(eType.LastSyncKeyValue.ToString());
				}
				
				return 1;
			}
		}
		
		/// <summary>
		/// Read from the top level of jsonData, not from info, and fetched again on each access.
		/// missionSeq_Cnt returns 0 when the array is absent.
		/// </summary>
		public int[] missions {
			get{
				return jsonData.GetIntArray(eType.missions.ToString());
			}
		}
		
		public int missionSeq_Cnt
		{
			get 
			{
				if(missions != null)
				{
					return missions.Length;
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// Like missions, a top-level int array. records_Cout returns 0 when it is absent.
		/// </summary>
		public int[] records {
			get{
				return jsonData.GetIntArray(eType.records.ToString());
			}
		}
		
		public int records_Cout {
			get{
				if(records == null)
				{
					return 0;
				}
				return records.Length;
			}
		}
		
		/// <summary>
		/// Top-level array of achievement objects. missionType, cdnNo, missionSeq and targetValue
		/// each read one key from the element at the index, once TestIndex passes.
		/// </summary>
		public JSONObject[] Achievements {
			get{
				return jsonData.GetJSONArray(eType.Achievements.ToString());
			}
		}
		
		/// <summary>
		/// Example: with two achievements, index 1 reads the second element. Index 2 fails
		/// TestIndex and returns an empty string here, or -1 from the int readers.
		/// </summary>
		public string missionType(int index)
		{
			if(!TestIndex(index)) return string.Empty;
			
			return Achievements [index].GetString(eType.missionType.ToString());
		}
		
		public int cdnNo(int index)
		{
			if(!TestIndex(index)) return -1;
			
			return Achievements [index].GetInt(eType.cdnNo.ToString());
		}
		
		public int missionSeq(int index)
		{
			if(!TestIndex(index)) return -1;
			
			return Achievements [index].GetInt(eType.missionSeq.ToString());
		}
		
		public int targetValue(int index)
		{	
			if(!TestIndex(index)) return -1;
			
			return Achievements [index].GetInt(eType.targetValue.ToString());
		}
		
		/// <summary>
		/// Returns 0 when the array is absent, so loops bounded by it do not run.
		/// </summary>
		public int Achievements_Count
		{
			get 
			{
				if(Achievements == null)
				{
					return 0;
				}
				return Achievements.Length;
			}
		}
		
		/// <summary>
		/// Rejects an index at or past Length and logs a warning. The calling reader then returns
		/// its fallback.
		/// </summary>
		protected bool TestIndex(int argIndex)
		{
			if(Achievements.Length <= argIndex)
			{
				Debug.LogWarning("invalid index");
				return false;
			}
			return true;	
		}

		/// <summary>
		/// Unlike the achievement data, this flag comes from info and is false when info is
		/// missing.
		/// </summary>
		public bool isCompleteTutorial
		{
			get {
				if(info != null)
				{
					return info.GetBoolean(eType.isCompleteTutorial.ToString());
				}
				
				return false;
			}
		}

		/// <summary>
		/// These alternate names forward unchanged to the getters above, so they keep those keys,
		/// offsets and fallbacks. Some share one source; for example, trialDriver and selectNum
		/// both return selectCharacterNo.
		/// </summary>
		public long tire { get { return tireCount; } }
		public int trophy { get { return trophyuCnt; } }
		public string nickname { get { return nickName; } }
		public int invite_count { get { return friendInviteCnt; } }
		public int syncKey { get { return LastSyncKeyValue; } }
		public bool dormancyTicket { get { return isDormancyRewardPopup; } }
		public int trialDriver { get { return selectCharacterNo; } }
		public int selectNum { get { return selectCharacterNo; } }
		public int currentDriverIndex { get { return characterNo; } }
		public int selectMasterNum { get { return characterNo; } }
		public int currentCarIndex { get { return carNo; } }
		public long currentCarSeq { get { return carSeq; } }
		public int currentAccel { get { return carAccel; } }
		public int currentSpeed { get { return carSpeed; } }
		public int currentOil { get { return carFuleCost; } }
		public string currentCarClass { get { return carClass; } }
		/// <summary>
		/// lengthChangeCarInfo and changeCarInfo return the missions data, and NewGameCenterRating
		/// and GameCenterRating further down return the records data.
		/// </summary>
		public int lengthChangeCarInfo { get { return missionSeq_Cnt; } }
		public int[] changeCarInfo { get { return missions; } }
		public int lengthChangeAchievementInfo { get { return Achievements_Count; } }
		public int GetChangeAchievementIDX(int index) { return missionSeq(index); }
		public string GetChangeAchievementType(int index) { return missionType(index); }
		public int GetChangeAchievementCdnNO(int index) { return cdnNo(index); }
		public int GetChangeAchievementStatus(int index) { return targetValue(index); }
		public int NewGameCenterRating { get { return records_Cout; } }
		public int[] GameCenterRating { get { return records; } }

		/// <summary>
		/// Shared fallbacks for the string-keyed getters below: 0 for numbers, false for flags and
		/// an empty string for text when info is missing. The &amp;&amp; in _infoBool skips the
		/// read when info is null.
		/// </summary>
		long _infoLong(string key) { return info != null ? info.GetLong(key) : 0; }
		int _infoInt(string key) { return info != null ? info.GetInt(key) : 0; }
		bool _infoBool(string key) { return info != null && info.GetBoolean(key); }
		string _infoString(string key) { return info != null ? info.GetString(key) : string.Empty; }

		/// <summary>
		/// Read as double and narrowed to float, so any precision beyond float is lost. It is 0
		/// when info is missing.
		/// </summary>
		public float levelUpPoint { get { return info != null ? (float)info.GetDouble("levelUpPoint") : 0; } }
		public int level { get { return _infoInt("level"); } }
		public int exp { get { return _infoInt("exp"); } }
		/// <summary>
		/// The keys from here on are string literals rather than eType members, so each must match
		/// the server key exactly, including case.
		/// </summary>
		public long buy_gold_21 { get { return _infoLong("buy_gold_21"); } }
		public long promotion_gold_21 { get { return _infoLong("promotion_gold_21"); } }
		public long reward_gold_21 { get { return _infoLong("reward_gold_21"); } }
		public long buy_gold_14 { get { return _infoLong("buy_gold_14"); } }
		public long promotion_gold_14 { get { return _infoLong("promotion_gold_14"); } }
		public long reward_gold_14 { get { return _infoLong("reward_gold_14"); } }
		public long buy_gold_7 { get { return _infoLong("buy_gold_7"); } }
		public long promotion_gold_7 { get { return _infoLong("promotion_gold_7"); } }
		public long reward_gold_7 { get { return _infoLong("reward_gold_7"); } }
		public long freeze_cash { get { return _infoLong("freeze_cash"); } }
		public long share_freeze_cash { get { return _infoLong("share_freeze_cash"); } }
		public long FB_Soul { get { return _infoLong("FB_Soul"); } }
		public long FB_time { get { return _infoLong("FB_time"); } }
		public long AlarmDeco_com_loginType_Time { get { return _infoLong("AlarmDeco_com_loginType_Time"); } }
		public long getting_tire_time { get { return _infoLong("getting_tire_time"); } }
		public long getting_three_bag_to_tire_time { get { return _infoLong("getting_three_bag_to_tire_time"); } }
		public long use_three_bag_to_tire_time { get { return _infoLong("use_three_bag_to_tire_time"); } }
		public long continue_login { get { return _infoLong("continue_login"); } }
		public long continue_login_time { get { return _infoLong("continue_login_time"); } }
		public long boast_time { get { return _infoLong("boast_time"); } }
		public long boast_tire_time { get { return _infoLong("boast_tire_time"); } }
		public long loginType_magnet { get { return _infoLong("loginType_magnet"); } }
		public long giftTire_time { get { return _infoLong("giftTire_time"); } }
		/// <summary>
		/// The ints here fall back to 0, unlike the -1 that several eType-based getters use.
		/// </summary>
		public int inviteReward_count { get { return _infoInt("inviteReward_count"); } }
		public int invite_max_count { get { return _infoInt("invite_max_count"); } }
		public bool isCostomUserName { get { return _infoBool("isCostomUserName"); } }
		public bool displayTutorial { get { return _infoBool("displayTutorial"); } }
		public bool rouletteMsgFlag { get { return _infoBool("rouletteMsgFlag"); } }
		public bool AlarmDeco_com_contiLogin3_Flag { get { return _infoBool("AlarmDeco_com_contiLogin3_Flag"); } }
		public bool AlarmDeco_com_contiLogin120Over_Flag { get { return _infoBool("AlarmDeco_com_contiLogin120Over_Flag"); } }
		public bool AlarmDeco_TimeOut_12Over_Flag { get { return _infoBool("AlarmDeco_TimeOut_12Over_Flag"); } }
		public string invite_code { get { return _infoString("invite_code"); } }
		public string boast_code { get { return _infoString("boast_code"); } }
		public string boast_message { get { return _infoString("boast_message"); } }
	}
}
