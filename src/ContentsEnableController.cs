/// <summary>
/// Answers whether a game content or event is currently available for one eContentsType value.
/// IsEanble uses a switch to dispatch to one protected static check per value. Each check reads
/// feature flags on Glocalization.instance.spec, event state on EventDataBase.instance, or both.
/// Where both are read, the spec flag is checked first, and a false flag returns false without
/// touching the event data. The checks keep no state of their own, so a result changes only when
/// those singletons change.
/// </summary>
public class ContentsEnableController
{
	/// <summary>
	/// Values run from 0 to 19. MaxCount is 20, and it is a count rather than a content.
	/// </summary>
	public enum eContentsType
	{
		TimeAttackMode				= 0,	// 時間耐久パワー
		HurdleMode					= 1,	// ハードルレース
		GlobalRanking				= 2,	// グローバルランキング
		TradeCar					= 3,	// トレードカー
		GrandPrix					= 4,	// グランプリ
		SendTire					= 5,	// チケットサポート
		RequestPresent				= 6,	// 欲しいものリスト
		SendPresent					= 7,	// プレゼントをあげる
		FriendInviteEvent			= 8,	// 友達呼び出しイベント
		DummyUserList				= 9,	// ダミーユーザリスト表示
		RivalChaseEvent				= 10,	// バトルレースイベント
		CharacterRewardSell			= 11,	// キャラクター入手限定販売を開始
		loginAttendEvent			= 12,	// ログインシリーズ
		LetterEvent					= 13,	// お手紙イベント
		FriendInvite				= 14,	// 友達を呼ぶ報酬
		MarblePop					= 15,	// Marbleガチャ
		DailyWheel					= 16,	// 前月デイリーガチャ
		FirstApproval				= 17,	// 初接触位置
		GoldPlusEvent				= 18,	// ゴールド増量
		LotteryPointEvent			= 19,	// クリスマスガチャ

		MaxCount
	};

	/// <summary>
	/// bReturn starts as true and is changed only inside a matching case. So MaxCount, or any
	/// integer cast to eContentsType that has no case, returns true. Every content from 0 to 19 has
	/// exactly one case, though the case order is not the enum order.
	/// </summary>
	public static bool IsEanble(eContentsType etype)
	{
		bool bReturn = true;

		switch( etype )
		{
		case eContentsType.TimeAttackMode:			bReturn = _IsEnableTimeAttackMode();	break;
		case eContentsType.HurdleMode:				bReturn = _IsEnableHurdleMode();		break;
		case eContentsType.GlobalRanking:			bReturn = _IsEnableGlobalRanking();		break;
		case eContentsType.TradeCar:				bReturn = _IsEnableTradeCar();			break;
		case eContentsType.GrandPrix:				bReturn = _IsEnableGrandPrix();			break;
		case eContentsType.SendTire:					bReturn = _IsEnableSendTire();						break;
		case eContentsType.RequestPresent:			bReturn = _IsEnableRequestPresent();				break;
		case eContentsType.SendPresent:				bReturn = _IsEnableSendPresent();					break;
		case eContentsType.FriendInviteEvent:		bReturn = _IsEnableInviteFriendEvent();	break;
		case eContentsType.DummyUserList:			bReturn = _IsEnableDummyUserList();	break;
		case eContentsType.RivalChaseEvent:			bReturn = _IsRivalChaseEvent();	break;
		case eContentsType.CharacterRewardSell:			bReturn = _IsCharacterRewardSell();	break;
		case eContentsType.loginAttendEvent:	bReturn = _IsLoginAttendEvent();	break;
		case eContentsType.LetterEvent:	bReturn = _IsLetterEvent();	break;
		case eContentsType.FriendInvite:	bReturn = _IsFriendInvite();	break;
		case eContentsType.MarblePop:	bReturn = _IsMarblePop();	break;
		// DailyWheel is answered by checking the server content named Lottery.
		case eContentsType.DailyWheel:	bReturn = _IsDailyWheelEvent();	break;
		// LotteryPointEvent is answered by _IsXmasWheelEvent, which checks the server content
		// LotteryPointEvent.
		case eContentsType.LotteryPointEvent:	bReturn = _IsXmasWheelEvent();	break;
		case eContentsType.FirstApproval:	bReturn = _IsEnableFirstApproval();	break;
		case eContentsType.GoldPlusEvent:	bReturn = _IsGoldPlusEvent();	break;
		}

		return bReturn;

	}

	/// <summary>
	/// This check and the next two read only the spec flag; no server or event state is consulted.
	/// </summary>
	protected static bool _IsEnableTimeAttackMode()
	{
		return Glocalization.instance.spec.enableTimeAttackMode;		// スペック
	}

	protected static bool _IsEnableHurdleMode()
	{
		return Glocalization.instance.spec.enableHurdleMode;		// スペック
	}

	protected static bool _IsEnableGlobalRanking()
	{
		return Glocalization.instance.spec.enableGlobalRanking;		// スペック
	}
	/// <summary>
	/// Both the spec flag and the trade-car event's active state must be true. When the flag is
	/// off, tradeCarDataBase is never read.
	/// </summary>
	protected static bool _IsEnableTradeCar()
	{
		if( Glocalization.instance.spec.enableTradeCarEvent == false )		// スペック
			return false;

		return EventDataBase.instance.tradeCarDataBase.isEventActive;
	}
	/// <summary>
	/// Uses the same two-stage check as _IsEnableTradeCar, but against grandPrixDataBase.
	/// </summary>
	protected static bool _IsEnableGrandPrix()
	{
		if( Glocalization.instance.spec.enableGrandPrix == false )		// スペック
			return false;

		return EventDataBase.instance.grandPrixDataBase.isEventActive;
	}
	/// <summary>
	/// This check, and the other checks that call serverControlDataBase, have no spec flag.
	/// Availability comes only from IsContentsActive with the matching eContentsName.
	/// </summary>
	protected static bool _IsEnableSendTire()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.SendTire );
	}
	protected static bool _IsEnableRequestPresent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.RequestPresent );
	}
	protected static bool _IsEnableSendPresent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.SendPresent );
	}

	/// <summary>
	/// The result is the spec flag itself; no event state is read.
	/// </summary>
	protected static bool _IsEnableInviteFriendEvent()
	{
		if( Glocalization.instance.spec.enableInviteFriendEvent == false )		// スペック
			return false;

		return true;
	}
	/// <summary>
	/// The result is the spec flag itself, as in _IsEnableInviteFriendEvent.
	/// </summary>
	protected static bool _IsEnableDummyUserList()
	{
		if( Glocalization.instance.spec.enableDummyUser == false )		// スペック
			return false;

		return true;
	}
	protected static bool _IsRivalChaseEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.RivalChaseEvent );
	}
	protected static bool _IsCharacterRewardSell()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.CharacterRewardSell );
	}
	protected static bool _IsLoginAttendEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.loginAttendEvent);
	}
	protected static bool _IsLetterEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.LetterEvent);
	}
	protected static bool _IsDailyWheelEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.Lottery);
	}
	protected static bool _IsXmasWheelEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.LotteryPointEvent);
	}
	protected static bool _IsFriendInvite()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.FriendInvite);
	}
	protected static bool _IsMarblePop()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.MarblePop);
	}
	protected static bool _IsEnableFirstApproval()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.FirstApproval);
	}
	protected static bool _IsGoldPlusEvent()
	{
		return EventDataBase.instance.serverControlDataBase.IsContentsActive(EventServerControlDataBase.eContentsName.GoldPlusEvent);
	}
};
