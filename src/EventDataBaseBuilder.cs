using UnityEngine;


public class EventDataBaseBuilder
{
    public EventDataBaseBuilder()
    {
        // NOP
    }

    /// <summary>
    /// Each sub-builder fills one independent catalogue, so the order only matters if one catalogue
    /// reads another.
    /// </summary>
    public static void Build(EventDataBase dataBase)
    {
        _BuildEventCarSaleDataBase(dataBase);
        _BuildEventClassUpDataBase(dataBase);
        _BuildEventTireGiftDataBase(dataBase);
        _BuildEventCarGotyaSaleDataBase(dataBase);
        _BuildEventTradeCarDataBase(dataBase);
        _BuildEventGrandPrixDataBase(dataBase);
        _BuildEventServerControlDataBase(dataBase);
        _BuildEventRivalChaseDataBase(dataBase);
        _BuildEventThanksgivingDayDataBase(dataBase);
    }

    protected static void _BuildEventCarSaleDataBase(EventDataBase dataBase)
    {
        // The sales are added even with the event off, so the data is ready when the flag is
        // turned on.
        dataBase.carSaleDataBase.isEventActive = false;
    	EventCarSaleData tmpData = null;

    	tmpData = new EventCarSaleData();
    	// Values are passed through to Init; their meaning is set in EventCarSaleData.
    	tmpData.Init(20, 80, 33);
    	dataBase.carSaleDataBase.AddData(tmpData);

    	tmpData = new EventCarSaleData();
    	tmpData.Init(22, 80, 33);
    	dataBase.carSaleDataBase.AddData(tmpData);
    }

    protected static void _BuildEventCarGotyaSaleDataBase(EventDataBase dataBase)
    {
        dataBase.carGotyaSaleDataBase.isEventActive = true;
        // Values are passed through to Set, with the event on.
        dataBase.carGotyaSaleDataBase.Set(15, 10);
    }

    protected static void _BuildEventClassUpDataBase(EventDataBase dataBase)
    {
        dataBase.carClassUpDataBase.isEventActive = false;
    }

    protected static void _BuildEventTireGiftDataBase(EventDataBase dataBase)
    {
        dataBase.tireGiftDataBase.eventCarID = 35;
    }

    protected static void _BuildEventTradeCarDataBase(EventDataBase dataBase)
    {
        dataBase.tradeCarDataBase.isEventActive = true;
    }

    protected static void _BuildEventGrandPrixDataBase(EventDataBase dataBase)
    {
        dataBase.grandPrixDataBase.isEventActive = true;
        dataBase.grandPrixDataBase.carIndex = 8;
    }

    protected static void _BuildEventServerControlDataBase(EventDataBase dataBase)
    {
        // NOP
    }

    protected static void _BuildEventRivalChaseDataBase(EventDataBase dataBase)
    {
        EventRivalChaseData tmpData = null;

        tmpData = new EventRivalChaseData();
        // Tiers are indexed 0 to 4 with ascending thresholds; the boxed reward must match the
        // prize type, an int amount for both Gold and Trophy.
        tmpData.Init(0, 50, EventRivalChaseDefines.eRivalPrizeType.Gold, (object)10000);
        tmpData.rewardTextID = "EventReward0";
        // Text IDs share names with the Thanksgiving tiers, so editing one key changes both
        // events.
        dataBase.eventRivalChaseDataBase.AddData(tmpData);

        tmpData = new EventRivalChaseData();
        tmpData.Init(1, 100, EventRivalChaseDefines.eRivalPrizeType.Gold, (object)20000);
        tmpData.rewardTextID = "EventReward1";
        dataBase.eventRivalChaseDataBase.AddData(tmpData);

        tmpData = new EventRivalChaseData();
        tmpData.Init(2, 200, EventRivalChaseDefines.eRivalPrizeType.Gold, (object)30000);
        tmpData.rewardTextID = "EventReward2";
        dataBase.eventRivalChaseDataBase.AddData(tmpData);
   
        tmpData = new EventRivalChaseData();
        tmpData.Init(3, 300, EventRivalChaseDefines.eRivalPrizeType.Trophy, (object)30);
        tmpData.rewardTextID = "EventReward3";
        dataBase.eventRivalChaseDataBase.AddData(tmpData);

        tmpData = new EventRivalChaseData();
        tmpData.Init(4, 500, EventRivalChaseDefines.eRivalPrizeType.Trophy, (object)50);
        tmpData.rewardTextID = "EventReward4";
        dataBase.eventRivalChaseDataBase.AddData(tmpData);
    }

    protected static void _BuildEventThanksgivingDayDataBase(EventDataBase dataBase)
    {
        EventThanksgivingDayData tmpData = null;

        tmpData = new EventThanksgivingDayData();
        // Each tier gives an item package whose boxed id runs 1 to 5 with the tier.
        tmpData.Init(0, 100, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, (object)1);
        tmpData.rewardTextID = "EventReward0";
        dataBase.eventThanksgivingDayDataBase.AddData(tmpData);

        tmpData = new EventThanksgivingDayData();
        tmpData.Init(1, 200, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, (object)2);
        tmpData.rewardTextID = "EventReward1";
        dataBase.eventThanksgivingDayDataBase.AddData(tmpData);

        tmpData = new EventThanksgivingDayData();
        tmpData.Init(2, 300, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, (object)3);
        tmpData.rewardTextID = "EventReward2";
        dataBase.eventThanksgivingDayDataBase.AddData(tmpData);

        tmpData = new EventThanksgivingDayData();
        tmpData.Init(3, 400, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, (object)4);
        tmpData.rewardTextID = "EventReward3";
        dataBase.eventThanksgivingDayDataBase.AddData(tmpData);

        tmpData = new EventThanksgivingDayData();
        tmpData.Init(4, 500, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, (object)5);
        tmpData.rewardTextID = "EventReward4";
        dataBase.eventThanksgivingDayDataBase.AddData(tmpData);
    }
}
