/*
 * Holds one lazily created registry of per-event data holders and refreshes them from a server
 * control packet. The instance getter creates the object and calls Init. Init allocates all
 * fifteen holders and then passes the registry to EventDataBaseBuilder.Build. Reset repeats Init,
 * so a reference a caller kept to an old holder no longer matches what the registry returns.
 * UpdateServerData writes server values into the gotya sale costs, five holders' active flags, the
 * server control table and the shared tuning rates, then schedules a local push.
 */
using System;
using UnityEngine;

public class EventDataBase
{
	////////////////////////////////////////////////////////////
	public static EventDataBase instance
	{
		get
		{
			// ms_Instance is assigned before Init runs, so code reached from Init that reads
			// instance gets this same object rather than creating a second one.
			if(ms_Instance == null)
			{
				ms_Instance = new EventDataBase();
				ms_Instance.Init();
			}
			return ms_Instance;
		}
	}

	private static EventDataBase ms_Instance = null;

	/// <summary>
	/// Lets callers check whether the registry exists without the side effect of the instance
	/// getter, which would create and build it.
	/// </summary>
	public static bool IsMakeInstance()
	{
		if (ms_Instance == null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Overwrites fields in place and does not recreate holders, so anything this packet does not
	/// carry keeps its previous value.
	/// </summary>
	public void UpdateServerData(NetRecive.ServerEventControl serverData)
	{
		m_EventCarGotyaSaleDataBase.trophyCost = serverData.gotyaTrophyCost;
		m_EventCarGotyaSaleDataBase.retryTrophyCost = serverData.gotyaRetryTrophyCost;
		// 차량 능력 교환
		m_EventTradeCarDataBase.isEventActive = serverData.isTradeCarEvent;
		// 뽑기 트로피
		m_EventPointGotyaDataBase.isEventActive = serverData.isPointGotyaEvent;
		// 트로피 증정 이벤트
		m_EventTrophyBonusDataBase.isEventActive = serverData.isTrophyBonusEvent;
		// 골드 증정 이벤트
		m_EventGoldBonusDataBase.isEventActive = serverData.isGoldBonusEvent;
		// 티켓 증정 이벤트
		m_EventTireBonusDataBase.isEventActive = serverData.isTireBonusEvent;

		// Build replaces the content table and may turn that holder's own active flag off when the
		// list is null, empty or names no known content.
		m_EventServerControlDataBase.Build(serverData);

		CRSystem.TuningData.oilDisCountRate = serverData.oilDisCountRate;
		CRSystem.TuningData.eventRate = serverData.eventRate;

		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("serverData.pushTime =" + serverData.pushTime);
		}
		string msg = Localization.instance.Get("Localpush_Timeout");
		// pushTime is treated as hours and converted to milliseconds; for example 3 becomes 3 * 60
		// * 60 * 1000 = 10,800,000, passed with 2000 as the first argument and the localized
		// timeout text.
		DraveLioervice.instance.SetLocalPush(2000, Convert.ToInt32(serverData.pushTime) * 60 * 60 * 1000, msg);
	}

	////////////////////////////////////////////////////////////
	public EventCarSaleDataBase carSaleDataBase { get { return m_EventCarSaleDataBase; } }
	public EventCarClassUpDataBase carClassUpDataBase { get { return m_EventCarClassUpDataBase; } }
	public EventTireGiftDataBase tireGiftDataBase { get { return m_EventTireGiftDataBase; } }
	public EventCarGotyaSaleDataBase carGotyaSaleDataBase { get { return m_EventCarGotyaSaleDataBase; } }
	public EventTradeCarDataBase tradeCarDataBase { get { return m_EventTradeCarDataBase; } }
	public EventPointGotyaDataBase pointGotyaDataBase { get { return m_EventPointGotyaDataBase; } }
	public EventGrandPrixDataBase grandPrixDataBase { get { return m_EventGrandPrixDataBase; } }
	public EventServerControlDataBase serverControlDataBase { get { return m_EventServerControlDataBase; } }
	public EventFriendDataBase eventFriendDataBase { get { return m_EventFriendDataBase; } }
	public EventDummyUserDataBase eventDummyUserDataBase { get { return m_EventDummyUserDataBase; } }
	public EventRivalChaseDataBase eventRivalChaseDataBase { get { return m_EventRivalChaseDataBase; } }
	public EventThanksgivingDayDataBase eventThanksgivingDayDataBase { get { return m_EventThankgivingDataBase; } }
	public EventTrophyBonusDataBase eventTrophyBonusDataBase { get { return m_EventTrophyBonusDataBase; } }
	public EventGoldBonusDataBase eventGoldBonusDataBase { get { return m_EventGoldBonusDataBase; } }
	public EventTireBonusDataBase eventTireBonusDataBase { get { return m_EventTireBonusDataBase; } }

	////////////////////////////////////////////////////////////

	protected EventCarSaleDataBase m_EventCarSaleDataBase;
	protected EventCarClassUpDataBase m_EventCarClassUpDataBase;
	protected EventTireGiftDataBase m_EventTireGiftDataBase;
	protected EventCarGotyaSaleDataBase m_EventCarGotyaSaleDataBase;
	protected EventTradeCarDataBase m_EventTradeCarDataBase;
	protected EventPointGotyaDataBase m_EventPointGotyaDataBase;
	protected EventGrandPrixDataBase m_EventGrandPrixDataBase;
	protected EventServerControlDataBase m_EventServerControlDataBase;
	protected EventFriendDataBase m_EventFriendDataBase;
	protected EventDummyUserDataBase m_EventDummyUserDataBase;
	protected EventRivalChaseDataBase m_EventRivalChaseDataBase;
	protected EventThanksgivingDayDataBase m_EventThankgivingDataBase;
	protected EventTrophyBonusDataBase m_EventTrophyBonusDataBase;
	protected EventGoldBonusDataBase m_EventGoldBonusDataBase;
	protected EventTireBonusDataBase m_EventTireBonusDataBase;

	////////////////////////////////////////////////////////////
	public void Reset()
	{
		Init();
	}

	////////////////////////////////////////////////////////////
	protected void Init()
	{
		m_EventCarSaleDataBase = new EventCarSaleDataBase();
		m_EventCarClassUpDataBase = new EventCarClassUpDataBase();
		m_EventTireGiftDataBase = new EventTireGiftDataBase();
		m_EventCarGotyaSaleDataBase = new EventCarGotyaSaleDataBase();
		m_EventTradeCarDataBase = new EventTradeCarDataBase();
		m_EventPointGotyaDataBase = new EventPointGotyaDataBase();
		m_EventGrandPrixDataBase = new EventGrandPrixDataBase();
		m_EventServerControlDataBase = new EventServerControlDataBase();
		m_EventFriendDataBase = new EventFriendDataBase();
		m_EventDummyUserDataBase = new EventDummyUserDataBase();
		m_EventRivalChaseDataBase = new EventRivalChaseDataBase();
		m_EventThankgivingDataBase = new EventThanksgivingDayDataBase();
		m_EventTrophyBonusDataBase = new EventTrophyBonusDataBase();
		m_EventGoldBonusDataBase = new EventGoldBonusDataBase();
		m_EventTireBonusDataBase = new EventTireBonusDataBase();

		EventDataBaseBuilder.Build(this);
	}

	////////////////////////////////////////////////////////////

}
