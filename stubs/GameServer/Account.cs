// Stand-in for the game server: one account's record, made on its first login.
namespace GameServer;

public class OwnedCar
{
	public long Seq;
	public int CarNo;
	public string Class;
	public int Accel, Speed, Oil;
}

public class OwnedSkill
{
	public int CarNo, SkillNo, Level = 1, Type;
	public bool Equipped;
}

public class Equip
{
	public string Key;
	public int ItemNo, Option1, Option2, Reinforce;
	public int Driver = -1, Slot = -1;
}

public class Gift
{
	public long Seq, Sender;
	public string Type;
	public long Qty;
	public int ItemNo;
}

public class Account
{
	public long Seq, Token;
	public string Cn, NickName = "", PictureUrl = "";
	public long Gold = 5000, Trophy = 30, Tires = 5;
	public DateTime TireTime = DateTime.UtcNow;
	public List<OwnedCar> Cars = new List<OwnedCar>();
	public long SelectedCarSeq, NextCarSeq = 1;
	public List<int> Drivers = new List<int> { 0 };
	public int SelectedDriver;
	public int RandomDriver = -1;
	public bool RandomSelected;
	public Dictionary<int, int> Items = new Dictionary<int, int>();
	public List<OwnedSkill> Skills = new List<OwnedSkill>();
	public List<Equip> Equips = new List<Equip>();
	public int InventorySpace = 10, NextEquipKey = 1;
	public HashSet<string> OpenSlots = new HashSet<string>();
	public List<Gift> Gifts = new List<Gift>();
	public long NextGiftSeq = 1;
	public List<long> Friends = new List<long>(), FriendRequests = new List<long>();
	public HashSet<long> TireSentTo = new HashSet<long>();
	public List<string> Invited = new List<string>();
	public bool CanPresent = true, BoastReject, Privacy, Withdrawn, TutorialDone, DormancyRewarded;
	public long BestScore, BossScore, TimeAttackScore, PrevScore, PrevTimeAttackScore, TotalDistance, PlayCount;
	public long LastSyncKey;
	public DateTime LastAttend;
	public int AttendDay, XmasPoint = 5, RouletteCount, LadderPoint = 100, LetterAlbums;
	public List<int> Letters = new List<int>();
	public Dictionary<int, int> BossPoints = new Dictionary<int, int>();
	public HashSet<int> ClaimedAchievements = new HashSet<int>(), RetriedAchievements = new HashSet<int>();
	public int ToolBoxRetry, ToolBoxDraw, RaceSeq, HiddenBossPoint;
	public System.Text.Json.Nodes.JsonObject LastFinish;
	public List<System.Text.Json.Nodes.JsonObject> Finishes = new List<System.Text.Json.Nodes.JsonObject>();
	public bool LadderRewarded;
	public List<int> LadderWins = new List<int>();
	public long ToolBoxRebuyGold = Server.ToolBoxRebuyPrice;
	public List<string> Confirmed = new List<string>();
}
