/*
 * Defines popup conditions. Each subclass answers Check() from player, system or PlayerPrefs
 * state, and Complate() records that the popup was shown so it is not repeated. Conditions that
 * take parameters are set up through an Init method before use. Several keep one-shot flags in
 * PlayerPrefs, and Init resets those flags when a new day, a new week or a dormancy return is
 * detected. ConditionGroup joins conditions with AND: it checks each one in order and calls
 * Complate on all of them only when every one passes. Some Check calls change state themselves, so
 * their order inside a group matters.
 */
using UnityEngine;

namespace NotifyPopupCondition
{
	//===================================================================
	//	Base
	//===================================================================
	public class ConditionBase
	{
		public ConditionBase()
		{
		}

		/// <summary>
		/// The default passes; subclasses override it to gate a popup.
		/// </summary>
		virtual public bool Check()
		{
			return true;
		}
		
		/// <summary>
		/// ConditionBase calls this only after every condition in the group passed. The base does
		/// nothing, so conditions without stored state need no override.
		/// </summary>
		virtual public void Complate()
		{
		}
	}

	//===================================================================
	//	ALWAYS
	//===================================================================
	public class Always : ConditionBase
	{
		public Always()
		{
		}

		override public bool Check()
		{
			return true;
		}
	}

	//===================================================================
	//	ONEDAY
	//===================================================================
	public class OneDay : ConditionBase
	{
		/// <summary>
		/// PlayerPrefs key that holds 0 while the popup is still allowed today and 1 once it was
		/// shown.
		/// </summary>
		protected string	m_keyName;

		public OneDay()
		{
		}

		/// <summary>
		/// Sets the key that Check and Complate use. isNewDay is computed once per
		/// NotifyPopupDatabase instance, so each Init made while it is true writes 0 and re-enables
		/// the popup.
		/// </summary>
		public void Init( string KeyName )
		{
			m_keyName = KeyName;

			if( NotifyPopupDatabase.instance.isNewDay )
			{
				PlayerPrefs.SetInt( m_keyName , 0 );
			}
		}

		override public bool Check()
		{
			// A missing key reads as 0, so a key that was never written counts as not yet shown.
			int tCheck = PlayerPrefs.GetInt( m_keyName , 0 );
			
			if( tCheck == 0 )
			{
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Blocks the popup until a later new-day reset in Init.
		/// </summary>
		override public void Complate()
		{
			PlayerPrefs.SetInt( m_keyName , 1 );
		}
	}

	//===================================================================
	//	PlayCount
	//===================================================================
	public class PlayCount : ConditionBase
	{
		protected int	m_PlayCount;

		public PlayCount()
		{
		}

		public void Init( int playCount )
		{
			m_PlayCount = playCount;
		}

		override public bool Check()
		{
			// Passes once the Player play count reaches the threshold. For example, Init(3) passes
			// at 3 or more and fails at 2.
			if( Player.instance.playCount >= m_PlayCount )
			{
				return true;
			}

			return false;
		}
	}
	
	//===================================================================
	//	TotalPlayCount
	//===================================================================
	public class TotalPlayCount : ConditionBase
	{
		protected int	m_PlayCount;

		public TotalPlayCount()
		{
		}

		public void Init( int playCount )
		{
			m_PlayCount = playCount;
		}

		override public bool Check()
		{
			// The same threshold test as PlayCount, but against the total play count kept by
			// PlayerDataBase.
			if( PlayerDataBase.instance.totalPlayCount >= m_PlayCount )
			{
				return true;
			}

			return false;
		}
	}

	//===================================================================
	//	LobbyFirstEnter
	//===================================================================
	public class LobbyFirstEnter : ConditionBase
	{
		public LobbyFirstEnter()
		{
		}

		override public bool Check()
		{
			// This condition never passes, so any group that contains it never passes either.
			return false;
		}
	}

	//===================================================================
	//	MyCarhouseFirstEnter
	//===================================================================
	public class MyCarhouseFirstEnter : ConditionBase
	{
		public MyCarhouseFirstEnter()
		{
		}

		override public bool Check()
		{
			// An exact match: it passes only when the enter count equals 1, not on later visits.
			if( CRSystem.instance.myCarhouseEnterCount == 1 )
			{
				return true;
			}

			return false;
		}
	}

	//===================================================================
	//	未課金ユーザー
	//===================================================================
	public class NoneBuyUser : ConditionBase
	{
		public NoneBuyUser()
		{
		}

		/// <summary>
		/// Passes for users whose isBuyUser flag is false. BuyUser below is its exact complement,
		/// so exactly one of the two passes.
		/// </summary>
		override public bool Check()
		{
			if( CRSystem.instance.isBuyUser == false )
			{
				return true;
			}

			return false;
		}
	}

	//===================================================================
	//	課金ユーザー
	//===================================================================
	public class BuyUser : ConditionBase
	{
		public BuyUser()
		{
		}

		override public bool Check()
		{
			if( CRSystem.instance.isBuyUser )
			{
				return true;
			}

			return false;
		}
	}

	//====================================================================
	//	前週グローバルランキング報酬結果
	//====================================================================
    public class GlobalRankingRewardComplete : ConditionBase
    {
        public GlobalRankingRewardComplete()
        {
        }

        override public bool Check()
        {
			// The feature switch is tested first. With global ranking disabled the popup never
			// shows, whatever the player's ranking flags say.
			if( Glocalization.instance.spec.enableGlobalRanking == false )
			{
				return false;
			}

            // All three flags must hold: the player joined, the reward is ready, and the reward
            // has not been checked yet.
            if (PlayerDataBase.instance.isGlobalRankingJoined && PlayerDataBase.instance.isGlobalRankingRewardReady && !PlayerDataBase.instance.isGlobalRankingRewardChecked)
            {
                return true;
            }

            return false;
        }
    }

	//===================================================================
	//	先週のランキングポップアップを一度も見ていないか
	//===================================================================
	public class LastWeekRank : ConditionBase
	{
		/// <summary>
		/// KeyName holds 1 once the popup was shown this week. ClearKeyName guards the weekly reset
		/// so that it runs once per new week. TimeAttackKey is the flag that LastWeekTimeAttack
		/// reads and consumes.
		/// </summary>
		protected string KeyName = "OpenedNewWeekPop";
		protected string ClearKeyName = "ClearOpenedNewWeekPop";
		protected string TimeAttackKey = "IsOpenNewWeekTimeAttack";

		public LastWeekRank()
		{
		}

		public void Init()
		{
			// Outside a new week the guard is cleared, so the next new week can reset again. In a
			// new week, the first Init finds the guard at 0, clears the shown flag and sets the
			// guard; later Inits in that week leave the shown flag alone. Every Init during a new
			// week also arms the time attack flag.
			if (CRSystem.instance.isNewWeek == false)
				PlayerPrefs.SetInt(ClearKeyName, 0);
			else
			{
				int flg =  PlayerPrefs.GetInt (ClearKeyName, 0);
				if (flg == 0)
				{
					PlayerPrefs.SetInt (KeyName, 0);
					PlayerPrefs.SetInt (ClearKeyName, 1);
				}
				PlayerPrefs.SetInt (TimeAttackKey, 1);
			}
		}

		override public bool Check()
		{
			// Fails outside a new week, when CRSystem reports the popup as already opened, or when
			// the shown flag is set.
			if (CRSystem.instance.isNewWeek == false)
				return false;

			if (CRSystem.instance.isLastWeekRankOpened == true)
				return false;

			int tCheck = PlayerPrefs.GetInt( KeyName, 0 );
			
			if( tCheck != 0 )
				return false;
			
			return true;
		}
		
		override public void Complate()
		{
			PlayerPrefs.SetInt( KeyName , 1 );
		}
	}

	//===================================================================
	//	先週のTimeAttackランキング結果
	//===================================================================
	public class LastWeekTimeAttack : ConditionBase
	{
		/// <summary>
		/// The same PlayerPrefs key that LastWeekRank.Init sets to 1.
		/// </summary>
		protected string KeyName = "IsOpenNewWeekTimeAttack";

		public LastWeekTimeAttack()
		{
		}

		override public bool Check()
		{
			int tCheck = PlayerPrefs.GetInt( KeyName, 0 );

			if( tCheck == 1 ) // タイムアタックの表示次第有効にさせる
			{
				// Check consumes the flag. The first call that sees 1 resets it to 0, so it passes
				// once per arming even if the surrounding group then fails and Complate never
				// runs.
				PlayerPrefs.SetInt( KeyName, 0 );
				return true;
			}

			return false;
		}
	}

	//===================================================================
	//	指定の招待数以下か
	//===================================================================
	public class InviteCountLess : ConditionBase
	{
		protected int	m_InviteCount;

		public InviteCountLess()
		{
			
		}

		public void Init( int inviteCount )
		{
			m_InviteCount = inviteCount;
		}

		override public bool Check()
		{
			// The test is strictly less than. For example, Init(5) passes at 4 invites and fails
			// at 5.
			if( PlayerDataBase.instance.inviteCount < m_InviteCount )
			{
				return true;
			}

			return false;
		}
	}

	//===================================================================
	//	休眠復帰フラグ
	//===================================================================
	public class DormancyUserEnter : ConditionBase
	{
		/// <summary>
		/// PlayerPrefs key: 0 means the return popup is pending, and 1 means it was shown.
		/// </summary>
		protected string	m_KeyName;

		public DormancyUserEnter()
		{
		}

		public void Init( string keyName )
		{
			m_KeyName	= keyName;

			// A dormancy return re-arms the popup by writing 0.
			if( PlayerDataBase.instance.isDormancyReturn == true )
			{
				PlayerPrefs.SetInt( m_KeyName , 0 );
			}
		}

		override public bool Check()
		{
			// The default here is 1, so a key that Init never wrote counts as already shown and
			// Check fails.
			int tCheck = PlayerPrefs.GetInt( m_KeyName , 1 );

			if( tCheck != 0 )
			{
				return	false;
			}
			return	true;
		}
		
		override public void Complate()
		{
			PlayerPrefs.SetInt( m_KeyName , 1 );
		}
	}

	//====================================================================
	//	新規プレゼントがあるかを確認
	//====================================================================
	public class NewPresent : ConditionBase
	{
		public NewPresent()
		{
		}

		override public bool Check()
		{
			if( CRSystem.instance.hasNewPresent )
			{
				return true;
			}

			return false;
		}
		
		override public void Complate()
		{
			// Clears the system flag, so the popup is not repeated until hasNewPresent is set
			// again.
			CRSystem.instance.hasNewPresent = false;
		}
	}

	//====================================================================
	//	デイリートロフィーチャレンジがあるか
	//====================================================================
	public class DailyTrophyEvent : ConditionBase
	{
		public DailyTrophyEvent()
		{
		}

		override public bool Check()
		{
			if( CRSystem.instance.hasDailyTrophyEvent )
			{
				return true;
			}

			return false;
		}
		
		override public void Complate()
		{
			// Follows the same consume-on-complete pattern as NewPresent.
			CRSystem.instance.hasDailyTrophyEvent = false;
		}
	}

	//===================================================================
	//	確立
	//===================================================================
	public class Rate : ConditionBase
	{
		/// <summary>
		/// The pass chance in percent, compared against a roll from CustomRandom.Range(1, 100).
		/// </summary>
		protected int	m_Rate;

		public Rate()
		{
		}

		public void Init( int rate )
		{
			m_Rate = rate;
		}

		override public bool Check()
		{
			// A new roll is made on every Check call.
			int tCheck = CustomRandom.Range( 1 , 100 );

			if( Glocalization.instance.spec.isDebugLog )
			{
				Debug.Log( "Rate Condition : " + tCheck );
			}

			// Passes when the roll does not exceed the rate. With rate 30, a roll of 25 passes and
			// a roll of 31 fails.
			if( m_Rate >= tCheck )
			{
				return true;
			}

			return false;
		}
		
		override public void Complate()
		{
		}
	}
	
	//===================================================================
	//	指定ドライバー所持している
	//===================================================================
	public class HasDriver : ConditionBase
	{
		protected int	m_DriverIndex;

		public HasDriver()
		{
		}

		public void Init( int driverIndex )
		{
			m_DriverIndex = driverIndex;
		}

		override public bool Check()
		{
			// m_DriverIndex indexes driverData directly, so Init needs an index that exists in
			// that collection.
			if( CRSystem.instance.driverData[m_DriverIndex].haveDriver == false )
			{
				return false;
			}

			return true;
		}
	}
	
	//===================================================================
	//	指定ドライバー所持していない
	//===================================================================
	public class DontHasDriver : ConditionBase
	{
		protected int	m_DriverIndex;

		public DontHasDriver()
		{
		}

		public void Init( int driverIndex )
		{
			m_DriverIndex = driverIndex;
		}

		override public bool Check()
		{
			// The inverse of HasDriver: it passes only while the driver is not owned.
			if( CRSystem.instance.driverData[m_DriverIndex].haveDriver )
			{
				return false;
			}

			return true;
		}
	}
	
	
	//===================================================================
	//	パチンコ演出結果あり
	//===================================================================
	public class ChaChaRewardResult : ConditionBase
	{
		public ChaChaRewardResult()
		{
		}

		override public bool Check()
		{
			if( CRSystem.instance.hasChaChaRewardResult == false )
			{
				return	false;
			}

			return true;
		}
		
		void ReciveFail( string errorCode )
		{
			// Shows a single OK popup with the Common_Fail text and the given error code.
			PopUp.Create( PopUp.eStyle.Ok, null, string.Empty, string.Empty, "Common_Fail", errorCode );
		}
	}

	
	//===================================================================
	//	ログボ演出チェック
	//===================================================================
	public class LobbyIntroTutorialCheck : ConditionBase
	{
		public LobbyIntroTutorialCheck()
		{
		}

		override public bool Check()
		{
			// Passes only while the tutorial is not cleared and its intro part is not done yet.
			if( CRSystem.instance.isTutorialClear == false )
			{
				if( CRSystem.instance.isIntroTutorialDone == false )
				{
					return	true;
				}
			}

			return false;
		}
		
		void ReciveFail( string errorCode )
		{
			PopUp.Create( PopUp.eStyle.Ok, null, string.Empty, string.Empty, "Common_Fail", errorCode );
		}
	}

	
	//===================================================================
	//	チュートリアルチェック
	//===================================================================
	public class LobbyTutorialCheck : ConditionBase
    {
        public LobbyTutorialCheck()
        {
        }

		override public bool Check()
		{
			// The complement of LobbyIntroTutorialCheck within an uncleared tutorial: it passes
			// once the intro part is done, so at most one of the two passes.
			if( CRSystem.instance.isTutorialClear == false )
			{
				if( CRSystem.instance.isIntroTutorialDone == true )
				{
					return	true;
				}
			}
			
			return false;
		}
		
		void ReciveFail( string errorCode )
		{
			PopUp.Create( PopUp.eStyle.Ok, null, string.Empty, string.Empty, "Common_Fail", errorCode );
		}
	}

    //===================================================================
    //	現在所持中のクラスが一致してるか
    //===================================================================
    public class CarClassCondition : ConditionBase
    {
        protected CRSystem.eCarClassType m_CarClassType;

        public CarClassCondition()
        {
        }

        public void init(CRSystem.eCarClassType carClass)
        {
            // Stores the class that the player's current car class must equal.
            m_CarClassType = carClass;
        }

        public override bool Check()
        {
            if (Player.instance.playerCarClassType == m_CarClassType)
            {
                return true;
            }

            return false;
        }
    }

	//===================================================================
	//	隠されたドライバー購入チャンス
	//===================================================================
	public class HiddenDriverBuyChance : ConditionBase
	{
		/// <summary>
		/// Arming flag. Check looks at the sub-conditions only while it is set, and clears it on
		/// every armed call.
		/// </summary>
		protected bool				m_IsActiveCondition;

		protected PlayCount			m_PlayCountCon	= new PlayCount();
		protected Rate				m_RateCon		= new Rate();
		protected DontHasDriver		m_DontHasDriverCon		= new DontHasDriver();
		
		public HiddenDriverBuyChance()
		{
		}

		/// <summary>
		/// Configures the three sub-conditions: the play count threshold, the percent chance, and
		/// the driver that must not be owned.
		/// </summary>
		public void Init( int driverIndex , int FirstChancePlayCount , int chanceRate )
		{
			m_PlayCountCon.Init( FirstChancePlayCount );
			m_RateCon.Init( chanceRate );
			m_DontHasDriverCon.Init( driverIndex );
		}

		public bool isActiveCondition
		{
			get
			{
				return m_IsActiveCondition;
			}
			set
			{
				m_IsActiveCondition = value;
			}
		}

		override public bool Check()
		{
			if( m_IsActiveCondition == false )
			{
				return	false;
			}

			// The flag is cleared before the sub-checks, so one arming gives exactly one
			// evaluation, whether or not it passes.
			m_IsActiveCondition = false;

			if( m_PlayCountCon.Check() == false )
			{
				return	false;
			}

			if( m_DontHasDriverCon.Check() == false )
			{
				return	false;
			}

			// The random roll comes last, so it is made only when the play count and ownership
			// tests have passed.
			if( m_RateCon.Check() )
			{
				return	true;
			}

			return false;
		}
		
		override public void Complate()
		{
			// Forwards to PlayCount, which keeps the base Complate.
			m_PlayCountCon.Complate();
		}
	}

	//====================================================================
	//	ログインイベントの有無
	//====================================================================
	public class AttendEvent : ConditionBase
	{
		public AttendEvent()
		{
		}

		override public bool Check()
		{
            // Passes when the login attend event content is enabled and the stored attend result
            // code is 0.
            if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.loginAttendEvent) 
                && AttendDataBase.instance.m_AttendResultCode == 0)
            {
				return true;
			}

			return false;
		}
	}
	
	//===================================================================
	//	複数条件グループ
	//===================================================================
	public class ConditionGroup
	{
		/// <summary>
		/// Holds conditions in the order they were added; Check walks them in that order.
		/// </summary>
		protected System.Collections.ArrayList m_ConditionArray = new System.Collections.ArrayList();
		
		public ConditionGroup()
		{
		}

		public void AddCondition( ConditionBase condition )
		{
			m_ConditionArray.Add( condition );
		}

		public  T GetCondition<T>() where T : ConditionBase
		{
			// Returns the first condition of type T or of a subclass of T, or null if there is
			// none.
			foreach( ConditionBase tCon in m_ConditionArray )
			{
				if( tCon is T )
				{
					return tCon as T;
				}
			}
			
			return null;
		}

		public bool Check()
		{
			// An AND with short-circuit: the first failure returns false, and later conditions are
			// not checked at all. An empty group passes.
			foreach( ConditionBase tCon in m_ConditionArray )
			{
				if( tCon.Check() == false )
				{
					return false;
				}			
			}
			
			// Complate runs only after every Check passed, so a failed group records nothing. Side
			// effects that earlier Check calls already made still remain.
			foreach( ConditionBase tCon2 in m_ConditionArray )
			{
				tCon2.Complate();
			}
			
			return true;
		}
	}
}
