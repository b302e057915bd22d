/*
 * Holds the player car's gameplay state on top of Car: boost, turbo, fever, oil, drift, touch,
 * drop, shortcut and mission counters. Nearly all of it sits in FloatCrypto, IntCrypto or
 * BoolCrypto wrappers behind properties. Many of those properties write each value twice, once
 * plainly and once into a paired Break field. Each read compares the two copies, and if they
 * disagree it resets the value to a fixed fallback through the setter before returning it.
 * InitObfData puts the state back to its starting values and, when the letter event applies, loads
 * gathered-letter flags from CRSystem.instance.saveEventAlphabet into gatheringAlphabetArray.
 * CompletedDropAlphabet copies those flags back and folds drop_Count into the saved totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extends Car. The only Car member used here is the static defaultOil, which InitObfData uses as
/// the starting oil_Value instead of 0.
/// </summary>
public class Obf_Player : Car
{
	protected const int SUPER_NEW = 4;

	public PlayerCarData carData;

	public int carIndex;

	public int carLevel;

	protected float driftAngle;

	protected float driftSpeed;

	/// <summary>
	/// Unlike most counters below, coinCount and gemCount are plain ints with no wrapper and no
	/// second copy. InitObfData assigns both directly to 0.
	/// </summary>
	public int coinCount;

	public int gemCount;

	/// <summary>
	/// Maps a letter index, starting at 0, to whether that letter has been gathered. It stays null
	/// unless InitObfData takes its letter-event branch. maxAlphabetCount,
	/// GetgatheringAlphabetString and CompletedDropAlphabet treat null as no letters.
	/// SetGatheringAlphabet and ResetDropAlphabet need it to exist.
	/// </summary>
	public Dictionary<int, bool> gatheringAlphabetArray;

	/// <summary>
	/// Plain int. CompletedDropAlphabet copies it to save_DropCount, adds it to save_DropGold and
	/// then zeroes it. InitObfData zeroes it only inside the letter-event branch.
	/// </summary>
	public int drop_Count;

	/// <summary>
	/// Private backing store for penaltyTime. Its only writer in this class is that property's
	/// setter, which clamps the value to 0 or above.
	/// </summary>
	private float m_penaltyTime;

	public string carName = "AVEO";

	public int housingType = -1;

	public CRSystem.eCarClassType carClass = CRSystem.eCarClassType.C;

	protected readonly int turbo_MaximumValue = 30;

	public readonly int NPC_TouchMaximumCount = 5;

	/// <summary>
	/// Wrapped values are read with Get and written with Set. A field like this one, with no Break
	/// partner, is exposed through a property that simply forwards to Get and Set, with no
	/// cross-check and no reset on read.
	/// </summary>
	private FloatCrypto m_boost_Gauge = new FloatCrypto();

	private FloatCrypto m_boost_Time = new FloatCrypto();

	private FloatCrypto m_boost_StartTime = new FloatCrypto();

	private FloatCrypto m_turbo_Gauge = new FloatCrypto();

	private FloatCrypto m_turbo_Time = new FloatCrypto();

	private FloatCrypto m_turbo_StartTime = new FloatCrypto();

	private FloatCrypto m_brake_TurnValue = new FloatCrypto();

	/// <summary>
	/// Each field ending in Break is the second copy of the field with the same name minus that
	/// suffix. The property setter writes the value into both. The getter compares what each
	/// returns, so a change that reaches only one of the pair is caught on the next read.
	/// </summary>
	private FloatCrypto m_fever_ValueBreak = new FloatCrypto(0f);

	private FloatCrypto m_fever_Value = new FloatCrypto(0f);

	private FloatCrypto m_fever_GaugeValueBreak = new FloatCrypto(0f);

	private FloatCrypto m_fever_GaugeValue = new FloatCrypto(0f);

	private FloatCrypto m_powerPushRemainDistanceBreak = new FloatCrypto();

	private FloatCrypto m_powerPushRemainDistance = new FloatCrypto();

	private FloatCrypto m_oil_ValueBreak = new FloatCrypto(0f);

	private FloatCrypto m_oil_Value = new FloatCrypto(0f);

	private IntCrypto m_windowCount = new IntCrypto(0);

	private IntCrypto m_windowCountBreak = new IntCrypto(0);

	private IntCrypto m_expSaveBreak = new IntCrypto(0);

	private IntCrypto m_expSave = new IntCrypto(0);

	private BoolCrypto m_windowDialEffectPlayBreak = new BoolCrypto(false);

	private BoolCrypto m_windowDialEffectPlay = new BoolCrypto(false);

	private BoolCrypto m_feverEffectPlayBreak = new BoolCrypto(false);

	private BoolCrypto m_feverEffectPlay = new BoolCrypto(false);

	private BoolCrypto m_drift_ActiveBreak = new BoolCrypto(false);

	private BoolCrypto m_drift_Active = new BoolCrypto(false);

	private BoolCrypto m_resultReadyBreak = new BoolCrypto(false);

	private BoolCrypto m_resultReady = new BoolCrypto(false);

	private IntCrypto m_NPC_OtherTouchCountBreak = new IntCrypto(0);

	private IntCrypto m_NPC_OtherTouchCount = new IntCrypto(0);

	private IntCrypto m_drop_Gold_CountBreak = new IntCrypto(0);

	private IntCrypto m_drop_Gold_Count = new IntCrypto(0);

	private IntCrypto m_drop_Silver_CountBreak = new IntCrypto(0);

	private IntCrypto m_drop_Silver_Count = new IntCrypto(0);

	private IntCrypto m_drop_Cash_CountBreak = new IntCrypto(0);

	private IntCrypto m_drop_Cash_Count = new IntCrypto(0);

	private IntCrypto m_GrandPrix_RemainderPoint = new IntCrypto(0);

	private IntCrypto m_midNight_LeftCount = new IntCrypto(0);

	private IntCrypto m_midNight_RightCount = new IntCrypto(0);

	private IntCrypto m_midNight_MaxCount = new IntCrypto(0);

	private IntCrypto m_midNight_LeftMaxCount = new IntCrypto(0);

	private IntCrypto m_midNight_RightMaxCount = new IntCrypto(0);

	private IntCrypto m_blindSpotTouch_Count = new IntCrypto(0);

	private IntCrypto m_touchCheck_Tick = new IntCrypto(0);

	private IntCrypto m_touchCheckTile_Tick = new IntCrypto(0);

	private IntCrypto m_enemyTouch_Count = new IntCrypto(0);

	private IntCrypto m_doubleBoostCountBreak = new IntCrypto(0);

	private IntCrypto m_doubleBoostCount = new IntCrypto(0);

	private FloatCrypto m_powerPushInvincible_TimeBreak = new FloatCrypto(0f);

	private FloatCrypto m_powerPushInvincible_Time = new FloatCrypto(0f);

	private FloatCrypto m_AttachTornadoMovePowerBreak = new FloatCrypto(0f);

	private FloatCrypto m_AttachTornadoMovePower = new FloatCrypto(0f);

	private FloatCrypto m_TornadoMovePowerValueBreak = new FloatCrypto(0f);

	private FloatCrypto m_TornadoMovePowerValue = new FloatCrypto(0f);

	private FloatCrypto m_shortcutRemainDistanceBreak = new FloatCrypto(0f);

	private FloatCrypto m_shortcutRemainDistance = new FloatCrypto(0f);

	private BoolCrypto m_attachTornado_fBreak = new BoolCrypto(false);

	private BoolCrypto m_attachTornado_f = new BoolCrypto(false);

	private FloatCrypto m_shortcutGoalDistanceBreak = new FloatCrypto(0f);

	private FloatCrypto m_shortcutGoalDistance = new FloatCrypto(0f);

	/// <summary>
	/// Here the plain field is declared before its Break partner. The pairing comes only from the
	/// matching names used in the powerPush_TurnValue property, not from declaration order.
	/// </summary>
	private IntCrypto m_powerPush_TurnValue = new IntCrypto(0);

	private IntCrypto m_powerPush_TurnValueBreak = new IntCrypto(0);

	private BoolCrypto m_miniRace_MegaAvailBreak = new BoolCrypto(false);

	private BoolCrypto m_miniRace_MegaAvail = new BoolCrypto(false);

	private BoolCrypto m_test_BoolBreak = new BoolCrypto(false);

	private BoolCrypto m_test_Bool = new BoolCrypto(false);

	/// <summary>
	/// recoverable starts true in both copies, and InitObfData also sets it true. Its getter,
	/// however, falls back to false on a mismatch.
	/// </summary>
	private BoolCrypto m_recoverableBreak = new BoolCrypto(true);

	private BoolCrypto m_recoverable = new BoolCrypto(true);

	private IntCrypto m_totalDriftCountBreak = new IntCrypto(0);

	private IntCrypto m_totalDriftCount = new IntCrypto(0);

	private IntCrypto m_totalDriftScoreBreak = new IntCrypto(0);

	private IntCrypto m_totalDriftScore = new IntCrypto(0);

	private FloatCrypto m_driftPurposeTurnBreak = new FloatCrypto(0f);

	private FloatCrypto m_driftPurposeTurn = new FloatCrypto(0f);

	private IntCrypto m_current_TurnBreak = new IntCrypto(0);

	private IntCrypto m_current_Turn = new IntCrypto(0);

	private IntCrypto m_current_TurnDirectionBreak = new IntCrypto(0);

	private IntCrypto m_current_TurnDirection = new IntCrypto(0);

	private BoolCrypto m_findDriftBreak = new BoolCrypto(false);

	private BoolCrypto m_findDrift = new BoolCrypto(false);

	/// <summary>
	/// Created with the parameterless constructor rather than an explicit 0f, and InitObfData never
	/// assigns driftGoalTurn. Its starting value is therefore whatever FloatCrypto() yields, in
	/// both copies alike.
	/// </summary>
	private FloatCrypto m_driftGoalTurnBreak = new FloatCrypto();

	private FloatCrypto m_driftGoalTurn = new FloatCrypto();

	/// <summary>
	/// driftGoalDir starts at -1 in both copies, matching what InitObfData assigns. The getter's
	/// mismatch fallback is 0, not -1.
	/// </summary>
	private IntCrypto m_driftGoalDirBreak = new IntCrypto(-1);

	private IntCrypto m_driftGoalDir = new IntCrypto(-1);

	private IntCrypto m_driftDirectionBreak = new IntCrypto(0);

	private IntCrypto m_driftDirection = new IntCrypto(0);

	private IntCrypto m_driftDistanceBreak = new IntCrypto(0);

	private IntCrypto m_driftDistance = new IntCrypto(0);

	/// <summary>
	/// driftMissionFinished has no Break partner, so its property forwards without any cross-check.
	/// </summary>
	private BoolCrypto m_driftMissionFinished = new BoolCrypto(false);

	private IntCrypto m_detectDriftCountBreak = new IntCrypto(0);

	private IntCrypto m_detectDriftCount = new IntCrypto(0);

	private IntCrypto m_detectDriftScoreBreak = new IntCrypto(0);

	private IntCrypto m_detectDriftScore = new IntCrypto(0);

	private IntCrypto m_bigDriftCountBreak = new IntCrypto(0);

	private IntCrypto m_bigDriftCount = new IntCrypto(0);

	private FloatCrypto m_detectNextDriftStartBreak = new FloatCrypto(0f);

	private FloatCrypto m_detectNextDriftStart = new FloatCrypto(0f);

	private BoolCrypto m_isDriftCountBreak = new BoolCrypto(false);

	private BoolCrypto m_isDriftCount = new BoolCrypto(false);

	private IntCrypto m_perfectTurnTotalBreak = new IntCrypto(0);

	private IntCrypto m_perfectTurnTotal = new IntCrypto(0);

	private IntCrypto m_perfectTurnBeforeBreak = new IntCrypto(0);

	private IntCrypto m_perfectTurnBefore = new IntCrypto(0);

	private IntCrypto m_wayPoint_TurnValueBreak = new IntCrypto(0);

	private IntCrypto m_wayPoint_TurnValue = new IntCrypto(0);

	private IntCrypto m_wayPoint_BeforeTurnValueBreak = new IntCrypto(0);

	private IntCrypto m_wayPoint_BeforeTurnValue = new IntCrypto(0);

	private IntCrypto m_powerPushCountBreak = new IntCrypto(0);

	private IntCrypto m_powerPushCount = new IntCrypto(0);

	private IntCrypto m_hitOiledCountBreak = new IntCrypto(0);

	private IntCrypto m_hitOiledCount = new IntCrypto(0);

	private FloatCrypto m_touchTilt_CheckTimeBreak = new FloatCrypto(0f);

	private FloatCrypto m_touchTilt_CheckTime = new FloatCrypto(0f);

	private IntCrypto m_Harmonica_BonusTurnBreak = new IntCrypto(0);

	private IntCrypto m_Harmonica_BonusTurn = new IntCrypto(0);

	private BoolCrypto m_isPowerPushEffectPlayBreak = new BoolCrypto(false);

	private BoolCrypto m_isPowerPushEffectPlay = new BoolCrypto(false);

	private IntCrypto m_miniRace_BronzeCountBreak = new IntCrypto(0);

	private IntCrypto m_miniRace_BronzeCount = new IntCrypto(0);

	private BoolCrypto m_enemyTouchEnableBreak = new BoolCrypto(false);

	private BoolCrypto m_enemyTouchEnable = new BoolCrypto(false);

	private IntCrypto m_midCountBreak = new IntCrypto(0);

	private IntCrypto m_midCount = new IntCrypto(0);

	private BoolCrypto m_isWayPointFinishedBreak = new BoolCrypto(false);

	private BoolCrypto m_isWayPointFinished = new BoolCrypto(false);

	private BoolCrypto m_extraRecoverableBreak = new BoolCrypto(false);

	private BoolCrypto m_extraRecoverable = new BoolCrypto(false);

	private BoolCrypto m_getStartCoinBonusBreak = new BoolCrypto(false);

	private BoolCrypto m_getStartCoinBonus = new BoolCrypto(false);

	private IntCrypto m_midCountMaxBreak = new IntCrypto(0);

	private IntCrypto m_midCountMax = new IntCrypto(0);

	private IntCrypto m_touchBoost_CountBreak = new IntCrypto(0);

	private IntCrypto m_touchBoost_Count = new IntCrypto(0);

	/// <summary>
	/// Plain forwarding property with no second copy, so a read never replaces the value.
	/// InitObfData does not assign it, so it keeps whatever value it had when InitObfData runs.
	/// </summary>
	public float boost_Gauge
	{
		get
		{
			return m_boost_Gauge.Get();
		}
		set
		{
			m_boost_Gauge.Set(value);
		}
	}

	/// <summary>
	/// Like boost_Gauge, boost_Time and brake_TurnValue are not assigned by InitObfData. The other
	/// turbo and boost start-time properties are reset to 0 there.
	/// </summary>
	protected float boost_Time
	{
		get
		{
			return m_boost_Time.Get();
		}
		set
		{
			m_boost_Time.Set(value);
		}
	}

	public float boost_StartTime
	{
		get
		{
			return m_boost_StartTime.Get();
		}
		set
		{
			m_boost_StartTime.Set(value);
		}
	}

	protected float turbo_Gauge
	{
		get
		{
			return m_turbo_Gauge.Get();
		}
		set
		{
			m_turbo_Gauge.Set(value);
		}
	}

	protected float turbo_Time
	{
		get
		{
			return m_turbo_Time.Get();
		}
		set
		{
			m_turbo_Time.Set(value);
		}
	}

	public float turbo_StartTime
	{
		get
		{
			return m_turbo_StartTime.Get();
		}
		set
		{
			m_turbo_StartTime.Set(value);
		}
	}

	protected float brake_TurnValue
	{
		get
		{
			return m_brake_TurnValue.Get();
		}
		set
		{
			m_brake_TurnValue.Set(value);
		}
	}

	/// <summary>
	/// First of the two-copy properties. Every write stores the value in m_fever_Value and
	/// m_fever_ValueBreak. Every read checks that both still return the same number before
	/// answering.
	/// </summary>
	protected float fever_Value
	{
		get
		{
			// When the copies disagree, the fallback 0 is assigned through this property's own
			// setter. That rewrites both copies, so the pair agree again and later reads return 0
			// until the next write.
			if (m_fever_Value.Get() != m_fever_ValueBreak.Get())
			{
				fever_Value = 0f;
			}
			return m_fever_Value.Get();
		}
		set
		{
			m_fever_Value.Set(value);
			// Besides the value, the Break copy receives a second argument: the local DateTime.Now
			// tick count plus a CustomRandom.Range(0, 1000) result, which varies with time and the
			// random draw. The getter compares only what Get returns from each copy.
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_fever_ValueBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Same two-copy scheme and 0 fallback as fever_Value. This one is public, so outside callers
	/// also go through the setter and keep both copies in step.
	/// </summary>
	public float fever_GaugeValue
	{
		get
		{
			if (m_fever_GaugeValue.Get() != m_fever_GaugeValueBreak.Get())
			{
				fever_GaugeValue = 0f;
			}
			return m_fever_GaugeValue.Get();
		}
		set
		{
			m_fever_GaugeValue.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_fever_GaugeValueBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy distance, falling back to 0 on a mismatch. InitObfData zeroes it.
	/// </summary>
	public float powerPushRemainDistance
	{
		get
		{
			if (m_powerPushRemainDistance.Get() != m_powerPushRemainDistanceBreak.Get())
			{
				powerPushRemainDistance = 0f;
			}
			return m_powerPushRemainDistance.Get();
		}
		set
		{
			m_powerPushRemainDistance.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_powerPushRemainDistanceBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// On a mismatch the fallback is 0, not the Car.defaultOil value that InitObfData starts it at.
	/// </summary>
	public float oil_Value
	{
		get
		{
			if (m_oil_Value.Get() != m_oil_ValueBreak.Get())
			{
				oil_Value = 0f;
			}
			return m_oil_Value.Get();
		}
		set
		{
			m_oil_Value.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_oil_ValueBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy int. A mismatch resets both copies to 0.
	/// </summary>
	public int windowCount
	{
		get
		{
			if (m_windowCount.Get() != m_windowCountBreak.Get())
			{
				windowCount = 0;
			}
			return m_windowCount.Get();
		}
		set
		{
			m_windowCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_windowCountBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy int that InitObfData zeroes. A mismatch also resets it to 0.
	/// </summary>
	public int expSave
	{
		get
		{
			if (m_expSave.Get() != m_expSaveBreak.Get())
			{
				expSave = 0;
			}
			return m_expSave.Get();
		}
		set
		{
			m_expSave.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_expSaveBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// The mismatch fallback here is true, not false, so a disagreeing pair switches this flag on.
	/// The same holds for feverEffectPlay, isDriftCount, isPowerPushEffectPlay, enemyTouchEnable,
	/// isWayPointFinished, extraRecoverable and getStartCoinBonus.
	/// </summary>
	protected bool windowDialEffectPlay
	{
		get
		{
			if (m_windowDialEffectPlay.Get() != m_windowDialEffectPlayBreak.Get())
			{
				windowDialEffectPlay = true;
			}
			return m_windowDialEffectPlay.Get();
		}
		set
		{
			m_windowDialEffectPlay.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_windowDialEffectPlayBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to true on a mismatch, although InitObfData starts it false.
	/// </summary>
	protected bool feverEffectPlay
	{
		get
		{
			if (m_feverEffectPlay.Get() != m_feverEffectPlayBreak.Get())
			{
				feverEffectPlay = true;
			}
			return m_feverEffectPlay.Get();
		}
		set
		{
			m_feverEffectPlay.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_feverEffectPlayBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to false on a mismatch, the same value InitObfData gives it.
	/// </summary>
	protected bool drift_Active
	{
		get
		{
			if (m_drift_Active.Get() != m_drift_ActiveBreak.Get())
			{
				drift_Active = false;
			}
			return m_drift_Active.Get();
		}
		set
		{
			m_drift_Active.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_drift_ActiveBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Public two-copy flag. A mismatch turns it false.
	/// </summary>
	public bool resultReady
	{
		get
		{
			if (m_resultReady.Get() != m_resultReadyBreak.Get())
			{
				resultReady = false;
			}
			return m_resultReady.Get();
		}
		set
		{
			m_resultReady.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_resultReadyBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy counter with fallback 0. It is public, so other classes can increment it through
	/// the setter, which keeps both copies equal.
	/// </summary>
	public int NPC_OtherTouchCount
	{
		get
		{
			if (m_NPC_OtherTouchCount.Get() != m_NPC_OtherTouchCountBreak.Get())
			{
				NPC_OtherTouchCount = 0;
			}
			return m_NPC_OtherTouchCount.Get();
		}
		set
		{
			m_NPC_OtherTouchCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_NPC_OtherTouchCountBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Protected, unlike the silver and cash counts that follow. All three fall back to 0 and are
	/// zeroed in InitObfData.
	/// </summary>
	protected int drop_Gold_Count
	{
		get
		{
			if (m_drop_Gold_Count.Get() != m_drop_Gold_CountBreak.Get())
			{
				drop_Gold_Count = 0;
			}
			return m_drop_Gold_Count.Get();
		}
		set
		{
			m_drop_Gold_Count.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_drop_Gold_CountBreak.Set(value, ticks);
		}
	}

	public int drop_Silver_Count
	{
		get
		{
			if (m_drop_Silver_Count.Get() != m_drop_Silver_CountBreak.Get())
			{
				drop_Silver_Count = 0;
			}
			return m_drop_Silver_Count.Get();
		}
		set
		{
			m_drop_Silver_Count.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_drop_Silver_CountBreak.Set(value, ticks);
		}
	}

	public int drop_Cash_Count
	{
		get
		{
			if (m_drop_Cash_Count.Get() != m_drop_Cash_CountBreak.Get())
			{
				drop_Cash_Count = 0;
			}
			return m_drop_Cash_Count.Get();
		}
		set
		{
			m_drop_Cash_Count.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_drop_Cash_CountBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// This property and the midNight, blindSpot, touchCheck and enemyTouch properties after it are
	/// plain forwarders with no second copy. InitObfData zeroes all of them.
	/// </summary>
	public int GrandPrix_RemainderPoint
	{
		get
		{
			return m_GrandPrix_RemainderPoint.Get();
		}
		set
		{
			m_GrandPrix_RemainderPoint.Set(value);
		}
	}

	protected int midNight_LeftCount
	{
		get
		{
			return m_midNight_LeftCount.Get();
		}
		set
		{
			m_midNight_LeftCount.Set(value);
		}
	}

	protected int midNight_RightCount
	{
		get
		{
			return m_midNight_RightCount.Get();
		}
		set
		{
			m_midNight_RightCount.Set(value);
		}
	}

	public int midNight_MaxCount
	{
		get
		{
			return m_midNight_MaxCount.Get();
		}
		set
		{
			m_midNight_MaxCount.Set(value);
		}
	}

	public int midNight_LeftMaxCount
	{
		get
		{
			return m_midNight_LeftMaxCount.Get();
		}
		set
		{
			m_midNight_LeftMaxCount.Set(value);
		}
	}

	protected int midNight_RightMaxCount
	{
		get
		{
			return m_midNight_RightMaxCount.Get();
		}
		set
		{
			m_midNight_RightMaxCount.Set(value);
		}
	}

	protected int blindSpotTouch_Count
	{
		get
		{
			return m_blindSpotTouch_Count.Get();
		}
		set
		{
			m_blindSpotTouch_Count.Set(value);
		}
	}

	protected int touchCheck_Tick
	{
		get
		{
			return m_touchCheck_Tick.Get();
		}
		set
		{
			m_touchCheck_Tick.Set(value);
		}
	}

	public int touchCheckTile_Tick
	{
		get
		{
			return m_touchCheckTile_Tick.Get();
		}
		set
		{
			m_touchCheckTile_Tick.Set(value);
		}
	}

	protected int enemyTouch_Count
	{
		get
		{
			return m_enemyTouch_Count.Get();
		}
		set
		{
			m_enemyTouch_Count.Set(value);
		}
	}

	/// <summary>
	/// Two-copy properties resume here. doubleBoostCount falls back to 0.
	/// </summary>
	public int doubleBoostCount
	{
		get
		{
			if (m_doubleBoostCount.Get() != m_doubleBoostCountBreak.Get())
			{
				doubleBoostCount = 0;
			}
			return m_doubleBoostCount.Get();
		}
		set
		{
			m_doubleBoostCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_doubleBoostCountBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy float with fallback 0. InitObfData zeroes it.
	/// </summary>
	public float powerPushInvincible_Time
	{
		get
		{
			if (m_powerPushInvincible_Time.Get() != m_powerPushInvincible_TimeBreak.Get())
			{
				powerPushInvincible_Time = 0f;
			}
			return m_powerPushInvincible_Time.Get();
		}
		set
		{
			m_powerPushInvincible_Time.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_powerPushInvincible_TimeBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// InitObfData zeroes AttachTornadoMovePower but never assigns TornadoMovePowerValue below. The
	/// latter keeps its value across calls to InitObfData.
	/// </summary>
	public float AttachTornadoMovePower
	{
		get
		{
			if (m_AttachTornadoMovePower.Get() != m_AttachTornadoMovePowerBreak.Get())
			{
				AttachTornadoMovePower = 0f;
			}
			return m_AttachTornadoMovePower.Get();
		}
		set
		{
			m_AttachTornadoMovePower.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_AttachTornadoMovePowerBreak.Set(value, ticks);
		}
	}

	public float TornadoMovePowerValue
	{
		get
		{
			if (m_TornadoMovePowerValue.Get() != m_TornadoMovePowerValueBreak.Get())
			{
				TornadoMovePowerValue = 0f;
			}
			return m_TornadoMovePowerValue.Get();
		}
		set
		{
			m_TornadoMovePowerValue.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_TornadoMovePowerValueBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Remaining and goal shortcut distances both use the two-copy scheme with fallback 0, and
	/// InitObfData zeroes both.
	/// </summary>
	public float shortcutRemainDistance
	{
		get
		{
			if (m_shortcutRemainDistance.Get() != m_shortcutRemainDistanceBreak.Get())
			{
				shortcutRemainDistance = 0f;
			}
			return m_shortcutRemainDistance.Get();
		}
		set
		{
			m_shortcutRemainDistance.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_shortcutRemainDistanceBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Protected flag, falling back to false on a mismatch.
	/// </summary>
	protected bool attachTornado_f
	{
		get
		{
			if (m_attachTornado_f.Get() != m_attachTornado_fBreak.Get())
			{
				attachTornado_f = false;
			}
			return m_attachTornado_f.Get();
		}
		set
		{
			m_attachTornado_f.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_attachTornado_fBreak.Set(value, ticks);
		}
	}

	public float shortcutGoalDistance
	{
		get
		{
			if (m_shortcutGoalDistance.Get() != m_shortcutGoalDistanceBreak.Get())
			{
				shortcutGoalDistance = 0f;
			}
			return m_shortcutGoalDistance.Get();
		}
		set
		{
			m_shortcutGoalDistance.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_shortcutGoalDistanceBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy int, zeroed by InitObfData and reset to 0 on a mismatch.
	/// </summary>
	public int powerPush_TurnValue
	{
		get
		{
			if (m_powerPush_TurnValue.Get() != m_powerPush_TurnValueBreak.Get())
			{
				powerPush_TurnValue = 0;
			}
			return m_powerPush_TurnValue.Get();
		}
		set
		{
			m_powerPush_TurnValue.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_powerPush_TurnValueBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to false on a mismatch.
	/// </summary>
	public bool miniRace_MegaAvail
	{
		get
		{
			if (m_miniRace_MegaAvail.Get() != m_miniRace_MegaAvailBreak.Get())
			{
				miniRace_MegaAvail = false;
			}
			return m_miniRace_MegaAvail.Get();
		}
		set
		{
			m_miniRace_MegaAvail.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_miniRace_MegaAvailBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to false on a mismatch, and InitObfData sets it false.
	/// </summary>
	public bool test_Bool
	{
		get
		{
			if (m_test_Bool.Get() != m_test_BoolBreak.Get())
			{
				test_Bool = false;
			}
			return m_test_Bool.Get();
		}
		set
		{
			m_test_Bool.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_test_BoolBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// The mismatch fallback is false, the opposite of its initial and InitObfData value of true.
	/// </summary>
	public bool recoverable
	{
		get
		{
			if (m_recoverable.Get() != m_recoverableBreak.Get())
			{
				recoverable = false;
			}
			return m_recoverable.Get();
		}
		set
		{
			m_recoverable.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_recoverableBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// totalDriftCount and totalDriftScore are both zeroed by InitObfData and fall back to 0.
	/// </summary>
	public int totalDriftCount
	{
		get
		{
			if (m_totalDriftCount.Get() != m_totalDriftCountBreak.Get())
			{
				totalDriftCount = 0;
			}
			return m_totalDriftCount.Get();
		}
		set
		{
			m_totalDriftCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_totalDriftCountBreak.Set(value, ticks);
		}
	}

	public int totalDriftScore
	{
		get
		{
			if (m_totalDriftScore.Get() != m_totalDriftScoreBreak.Get())
			{
				totalDriftScore = 0;
			}
			return m_totalDriftScore.Get();
		}
		set
		{
			m_totalDriftScore.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_totalDriftScoreBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// InitObfData does not assign driftPurposeTurn, so only a mismatch read or an explicit write
	/// changes it.
	/// </summary>
	public float driftPurposeTurn
	{
		get
		{
			if (m_driftPurposeTurn.Get() != m_driftPurposeTurnBreak.Get())
			{
				driftPurposeTurn = 0f;
			}
			return m_driftPurposeTurn.Get();
		}
		set
		{
			m_driftPurposeTurn.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_driftPurposeTurnBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// current_Turn is zeroed by InitObfData, but current_TurnDirection below is not.
	/// </summary>
	public int current_Turn
	{
		get
		{
			if (m_current_Turn.Get() != m_current_TurnBreak.Get())
			{
				current_Turn = 0;
			}
			return m_current_Turn.Get();
		}
		set
		{
			m_current_Turn.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_current_TurnBreak.Set(value, ticks);
		}
	}

	public int current_TurnDirection
	{
		get
		{
			if (m_current_TurnDirection.Get() != m_current_TurnDirectionBreak.Get())
			{
				current_TurnDirection = 0;
			}
			return m_current_TurnDirection.Get();
		}
		set
		{
			m_current_TurnDirection.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_current_TurnDirectionBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to false. InitObfData sets it false.
	/// </summary>
	public bool findDrift
	{
		get
		{
			if (m_findDrift.Get() != m_findDriftBreak.Get())
			{
				findDrift = false;
			}
			return m_findDrift.Get();
		}
		set
		{
			m_findDrift.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_findDriftBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Not assigned by InitObfData. A mismatch sets it to 0.
	/// </summary>
	public float driftGoalTurn
	{
		get
		{
			if (m_driftGoalTurn.Get() != m_driftGoalTurnBreak.Get())
			{
				driftGoalTurn = 0f;
			}
			return m_driftGoalTurn.Get();
		}
		set
		{
			m_driftGoalTurn.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_driftGoalTurnBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// A mismatch gives 0 here, while InitObfData gives -1. Code reading this value can therefore
	/// see either 0 or -1 as a starting state.
	/// </summary>
	public int driftGoalDir
	{
		get
		{
			if (m_driftGoalDir.Get() != m_driftGoalDirBreak.Get())
			{
				driftGoalDir = 0;
			}
			return m_driftGoalDir.Get();
		}
		set
		{
			m_driftGoalDir.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_driftGoalDirBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Neither driftDirection nor driftDistance below is assigned by InitObfData. Both fall back to
	/// 0.
	/// </summary>
	public int driftDirection
	{
		get
		{
			if (m_driftDirection.Get() != m_driftDirectionBreak.Get())
			{
				driftDirection = 0;
			}
			return m_driftDirection.Get();
		}
		set
		{
			m_driftDirection.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_driftDirectionBreak.Set(value, ticks);
		}
	}

	public int driftDistance
	{
		get
		{
			if (m_driftDistance.Get() != m_driftDistanceBreak.Get())
			{
				driftDistance = 0;
			}
			return m_driftDistance.Get();
		}
		set
		{
			m_driftDistance.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_driftDistanceBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Plain forwarder with no cross-check, and not assigned by InitObfData.
	/// </summary>
	public bool driftMissionFinished
	{
		get
		{
			return m_driftMissionFinished.Get();
		}
		set
		{
			m_driftMissionFinished.Set(value);
		}
	}

	/// <summary>
	/// InitObfData zeroes detectDriftScore but not this count or bigDriftCount. Both keep their
	/// values across calls to InitObfData.
	/// </summary>
	public int detectDriftCount
	{
		get
		{
			if (m_detectDriftCount.Get() != m_detectDriftCountBreak.Get())
			{
				detectDriftCount = 0;
			}
			return m_detectDriftCount.Get();
		}
		set
		{
			m_detectDriftCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_detectDriftCountBreak.Set(value, ticks);
		}
	}

	public int detectDriftScore
	{
		get
		{
			if (m_detectDriftScore.Get() != m_detectDriftScoreBreak.Get())
			{
				detectDriftScore = 0;
			}
			return m_detectDriftScore.Get();
		}
		set
		{
			m_detectDriftScore.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_detectDriftScoreBreak.Set(value, ticks);
		}
	}

	public int bigDriftCount
	{
		get
		{
			if (m_bigDriftCount.Get() != m_bigDriftCountBreak.Get())
			{
				bigDriftCount = 0;
			}
			return m_bigDriftCount.Get();
		}
		set
		{
			m_bigDriftCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_bigDriftCountBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy float, zeroed by InitObfData and reset to 0 on a mismatch.
	/// </summary>
	public float detectNextDriftStart
	{
		get
		{
			if (m_detectNextDriftStart.Get() != m_detectNextDriftStartBreak.Get())
			{
				detectNextDriftStart = 0f;
			}
			return m_detectNextDriftStart.Get();
		}
		set
		{
			m_detectNextDriftStart.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_detectNextDriftStartBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to true on a mismatch, while InitObfData sets it false.
	/// </summary>
	protected bool isDriftCount
	{
		get
		{
			if (m_isDriftCount.Get() != m_isDriftCountBreak.Get())
			{
				isDriftCount = true;
			}
			return m_isDriftCount.Get();
		}
		set
		{
			m_isDriftCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_isDriftCountBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// perfectTurnTotal and perfectTurnBefore both use fallback 0 and are zeroed by InitObfData.
	/// </summary>
	public int perfectTurnTotal
	{
		get
		{
			if (m_perfectTurnTotal.Get() != m_perfectTurnTotalBreak.Get())
			{
				perfectTurnTotal = 0;
			}
			return m_perfectTurnTotal.Get();
		}
		set
		{
			m_perfectTurnTotal.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_perfectTurnTotalBreak.Set(value, ticks);
		}
	}

	public int perfectTurnBefore
	{
		get
		{
			if (m_perfectTurnBefore.Get() != m_perfectTurnBeforeBreak.Get())
			{
				perfectTurnBefore = 0;
			}
			return m_perfectTurnBefore.Get();
		}
		set
		{
			m_perfectTurnBefore.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_perfectTurnBeforeBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// The two waypoint turn values share the same scheme with fallback 0.
	/// </summary>
	public int wayPoint_TurnValue
	{
		get
		{
			if (m_wayPoint_TurnValue.Get() != m_wayPoint_TurnValueBreak.Get())
			{
				wayPoint_TurnValue = 0;
			}
			return m_wayPoint_TurnValue.Get();
		}
		set
		{
			m_wayPoint_TurnValue.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_wayPoint_TurnValueBreak.Set(value, ticks);
		}
	}

	public int wayPoint_BeforeTurnValue
	{
		get
		{
			if (m_wayPoint_BeforeTurnValue.Get() != m_wayPoint_BeforeTurnValueBreak.Get())
			{
				wayPoint_BeforeTurnValue = 0;
			}
			return m_wayPoint_BeforeTurnValue.Get();
		}
		set
		{
			m_wayPoint_BeforeTurnValue.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_wayPoint_BeforeTurnValueBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// powerPushCount and hitOiledCount fall back to 0.
	/// </summary>
	public int powerPushCount
	{
		get
		{
			if (m_powerPushCount.Get() != m_powerPushCountBreak.Get())
			{
				powerPushCount = 0;
			}
			return m_powerPushCount.Get();
		}
		set
		{
			m_powerPushCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_powerPushCountBreak.Set(value, ticks);
		}
	}

	public int hitOiledCount
	{
		get
		{
			if (m_hitOiledCount.Get() != m_hitOiledCountBreak.Get())
			{
				hitOiledCount = 0;
			}
			return m_hitOiledCount.Get();
		}
		set
		{
			m_hitOiledCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_hitOiledCountBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Protected two-copy float. It is zeroed by InitObfData and on a mismatch.
	/// </summary>
	protected float touchTilt_CheckTime
	{
		get
		{
			if (m_touchTilt_CheckTime.Get() != m_touchTilt_CheckTimeBreak.Get())
			{
				touchTilt_CheckTime = 0f;
			}
			return m_touchTilt_CheckTime.Get();
		}
		set
		{
			m_touchTilt_CheckTime.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_touchTilt_CheckTimeBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy int, falling back to 0.
	/// </summary>
	public int Harmonica_BonusTurn
	{
		get
		{
			if (m_Harmonica_BonusTurn.Get() != m_Harmonica_BonusTurnBreak.Get())
			{
				Harmonica_BonusTurn = 0;
			}
			return m_Harmonica_BonusTurn.Get();
		}
		set
		{
			m_Harmonica_BonusTurn.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_Harmonica_BonusTurnBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to true on a mismatch. InitObfData sets it false.
	/// </summary>
	protected bool isPowerPushEffectPlay
	{
		get
		{
			if (m_isPowerPushEffectPlay.Get() != m_isPowerPushEffectPlayBreak.Get())
			{
				isPowerPushEffectPlay = true;
			}
			return m_isPowerPushEffectPlay.Get();
		}
		set
		{
			m_isPowerPushEffectPlay.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_isPowerPushEffectPlayBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy counter with fallback 0.
	/// </summary>
	public int miniRace_BronzeCount
	{
		get
		{
			if (m_miniRace_BronzeCount.Get() != m_miniRace_BronzeCountBreak.Get())
			{
				miniRace_BronzeCount = 0;
			}
			return m_miniRace_BronzeCount.Get();
		}
		set
		{
			m_miniRace_BronzeCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_miniRace_BronzeCountBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// InitObfData sets this false, but a mismatch read turns it true.
	/// </summary>
	protected bool enemyTouchEnable
	{
		get
		{
			if (m_enemyTouchEnable.Get() != m_enemyTouchEnableBreak.Get())
			{
				enemyTouchEnable = true;
			}
			return m_enemyTouchEnable.Get();
		}
		set
		{
			m_enemyTouchEnable.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_enemyTouchEnableBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Zeroed by InitObfData, while midCountMax further down is not.
	/// </summary>
	public int midCount
	{
		get
		{
			if (m_midCount.Get() != m_midCountBreak.Get())
			{
				midCount = 0;
			}
			return m_midCount.Get();
		}
		set
		{
			m_midCount.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_midCountBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to true, while InitObfData starts it false.
	/// </summary>
	protected bool isWayPointFinished
	{
		get
		{
			if (m_isWayPointFinished.Get() != m_isWayPointFinishedBreak.Get())
			{
				isWayPointFinished = true;
			}
			return m_isWayPointFinished.Get();
		}
		set
		{
			m_isWayPointFinished.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_isWayPointFinishedBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to true on a mismatch. InitObfData starts it false.
	/// </summary>
	public bool extraRecoverable
	{
		get
		{
			if (m_extraRecoverable.Get() != m_extraRecoverableBreak.Get())
			{
				extraRecoverable = true;
			}
			return m_extraRecoverable.Get();
		}
		set
		{
			m_extraRecoverable.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_extraRecoverableBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Falls back to true on a mismatch. InitObfData starts it false.
	/// </summary>
	public bool getStartCoinBonus
	{
		get
		{
			if (m_getStartCoinBonus.Get() != m_getStartCoinBonusBreak.Get())
			{
				getStartCoinBonus = true;
			}
			return m_getStartCoinBonus.Get();
		}
		set
		{
			m_getStartCoinBonus.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_getStartCoinBonusBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Number of entries in gatheringAlphabetArray, or 0 when it is null. This lets
	/// GetgatheringAlphabetString return an empty string before any letters exist.
	/// </summary>
	public int maxAlphabetCount
	{
		get
		{
			if (gatheringAlphabetArray == null)
			{
				return 0;
			}
			return gatheringAlphabetArray.Count;
		}
	}

	/// <summary>
	/// Marks one letter as gathered. A key that is not already present is added by the dictionary
	/// indexer. Needs gatheringAlphabetArray to have been created by InitObfData.
	/// </summary>
	public void SetGatheringAlphabet(int Index)
	{
		gatheringAlphabetArray[Index] = true;
	}

	/// <summary>
	/// Sets the entries under keys 0 through Count - 1 to false without removing any. With keys 0
	/// to n-1, as InitObfData fills them, every entry becomes false and Count stays n.
	/// </summary>
	public void ResetDropAlphabet()
	{
		for (int i = 0; i < gatheringAlphabetArray.Count; i++)
		{
			gatheringAlphabetArray[i] = false;
		}
	}

	/// <summary>
	/// Writes the gathered letters and drop count into CRSystem's saved state. A null dictionary
	/// means the letter event was not set up, so nothing is saved.
	/// </summary>
	public void CompletedDropAlphabet()
	{
		if (gatheringAlphabetArray == null)
		{
			return;
		}
		// Copies flags for keys 0 through DROP_ALPHABET_COUNT - 1 back into saveEventAlphabet, the
		// reverse of the copy in InitObfData.
		for (int i = 0; i < CRSystem.instance.DROP_ALPHABET_COUNT; i++)
		{
			CRSystem.instance.saveEventAlphabet[i] = gatheringAlphabetArray[i];
		}
		// save_DropCount is overwritten while save_DropGold accumulates. For example, drop_Count 3
		// with save_DropGold 10 leaves save_DropCount 3, save_DropGold 13 and drop_Count 0.
		CRSystem.instance.save_DropCount = drop_Count;
		CRSystem.instance.save_DropGold += drop_Count;
		drop_Count = 0;
		// The reset comes after the copy above. Clearing first would save every letter as false.
		ResetDropAlphabet();
	}

	/// <summary>
	/// Builds a comma-separated list of gathered letters, numbered from 1. For example, true at
	/// keys 0 and 2 among four gives "1,3". No letters, or a null dictionary, gives an empty
	/// string.
	/// </summary>
	public string GetgatheringAlphabetString()
	{
		string text = string.Empty;
		for (int i = 0; i < maxAlphabetCount; i++)
		{
			if (gatheringAlphabetArray[i])
			{
				// The first match is written without a leading comma, and each later match is
				// appended after one.
				if (text.Length <= 0)
				{
					text = (i + 1).ToString();
				}
				else
				{
					text = text + "," + (i + 1).ToString();
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Restores the starting state. Because each value is written through its property, both copies
	/// of every two-copy value are rewritten and agree afterwards.
	/// </summary>
	protected void InitObfData()
	{
		turbo_StartTime = 0f;
		boost_StartTime = 0f;
		turbo_Gauge = 0f;
		turbo_Time = 0f;
		powerPushRemainDistance = 0f;
		fever_GaugeValue = 0f;
		fever_Value = 0f;
		// Oil starts at Car.defaultOil rather than 0, unlike the other values here.
		oil_Value = Car.defaultOil;
		// driftAngle is a plain field set directly.
		driftAngle = 0f;
		windowCount = 0;
		expSave = 0;
		windowDialEffectPlay = false;
		feverEffectPlay = false;
		drift_Active = false;
		resultReady = false;
		coinCount = 0;
		gemCount = 0;
		NPC_OtherTouchCount = 0;
		drop_Gold_Count = 0;
		drop_Silver_Count = 0;
		drop_Cash_Count = 0;
		GrandPrix_RemainderPoint = 0;
		midNight_LeftCount = 0;
		midNight_RightCount = 0;
		midNight_MaxCount = 0;
		midNight_LeftMaxCount = 0;
		midNight_RightMaxCount = 0;
		blindSpotTouch_Count = 0;
		touchCheck_Tick = 0;
		touchCheckTile_Tick = 0;
		enemyTouch_Count = 0;
		doubleBoostCount = 0;
		test_Bool = false;
		miniRace_MegaAvail = false;
		// recoverable is the only Boolean here that starts true.
		recoverable = true;
		totalDriftCount = 0;
		totalDriftScore = 0;
		findDrift = false;
		// driftGoalDir starts at -1, while the other counters start at 0.
		driftGoalDir = -1;
		current_Turn = 0;
		detectDriftScore = 0;
		detectNextDriftStart = 0f;
		isDriftCount = false;
		powerPushInvincible_Time = 0f;
		AttachTornadoMovePower = 0f;
		shortcutRemainDistance = 0f;
		attachTornado_f = false;
		shortcutGoalDistance = 0f;
		powerPush_TurnValue = 0;
		perfectTurnTotal = 0;
		perfectTurnBefore = 0;
		wayPoint_TurnValue = 0;
		wayPoint_BeforeTurnValue = 0;
		powerPushCount = 0;
		hitOiledCount = 0;
		isPowerPushEffectPlay = false;
		isWayPointFinished = false;
		enemyTouchEnable = false;
		extraRecoverable = false;
		getStartCoinBonus = false;
		Harmonica_BonusTurn = 0;
		midCount = 0;
		miniRace_BronzeCount = 0;
		touchTilt_CheckTime = 0f;
		touchBoost_Count = 0;
		// The letter-event setup runs only when the LetterEvent content is enabled, the play is
		// not a checkpoint play, a race event is being played, and offline mode is off. Otherwise
		// gatheringAlphabetArray is left as it was, possibly null.
		if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.LetterEvent) && !CRSystem.instance.isCheckPointPlay && CRSystem.instance.isPlayRaceEvent && !OfflineManager.instance.isOfflineMode)
		{
			// A first call creates the dictionary. Later calls clear the existing entries before
			// reloading.
			if (gatheringAlphabetArray == null)
			{
				gatheringAlphabetArray = new Dictionary<int, bool>();
			}
			else
			{
				ResetDropAlphabet();
			}
			// Loads keys 0 through DROP_ALPHABET_COUNT - 1 from the saved flags. This gives the
			// dictionary the contiguous keys that ResetDropAlphabet and GetgatheringAlphabetString
			// index by.
			for (int i = 0; i < CRSystem.instance.DROP_ALPHABET_COUNT; i++)
			{
				gatheringAlphabetArray[i] = CRSystem.instance.saveEventAlphabet[i];
			}
			// Both the saved and the live drop count restart at 0. save_DropGold is left as it is.
			CRSystem.instance.save_DropCount = 0;
			drop_Count = 0;
		}
	}

	/// <summary>
	/// Plain float with no wrapper. Not assigned by InitObfData.
	/// </summary>
	public float penaltyTime
	{
		get
		{
			return m_penaltyTime;
		}
		set
		{
			// Negative inputs clamp to 0: -2 stores 0, while 3.5 stores 3.5.
			m_penaltyTime = Mathf.Max(value, 0f);
		}
	}

	/// <summary>
	/// Two-copy int with fallback 0. InitObfData does not assign it.
	/// </summary>
	public int midCountMax
	{
		get
		{
			if (m_midCountMax.Get() != m_midCountMaxBreak.Get())
			{
				midCountMax = 0;
			}
			return m_midCountMax.Get();
		}
		set
		{
			m_midCountMax.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_midCountMaxBreak.Set(value, ticks);
		}
	}

	/// <summary>
	/// Two-copy counter, zeroed as the last property assignment in InitObfData, before the
	/// letter-event branch.
	/// </summary>
	public int touchBoost_Count
	{
		get
		{
			if (m_touchBoost_Count.Get() != m_touchBoost_CountBreak.Get())
			{
				touchBoost_Count = 0;
			}
			return m_touchBoost_Count.Get();
		}
		set
		{
			m_touchBoost_Count.Set(value);
			long ticks = DateTime.Now.Ticks;
			int addValue = CustomRandom.Range(0, 1000);
			ticks += addValue;
			m_touchBoost_CountBreak.Set(value, ticks);
		}
	}
}
