/*
 * Popup that buys a random character as soon as it opens. Create instantiates the prefab, stores
 * the DriverUnit and ResultHandle, and Init starts the BuyRandomDriver request. On success, the
 * server's driver index seeds DriverDataBase.randomDriverdata, the gold total is replaced and the
 * main UI is initialized. OnExit reports Ok, and DriverUnit.OnRandomPopFinished then sends the
 * equip request.
 */
using UnityEngine;
using System.Collections;
using ClientCommon;

public class RandomDriverPopup : PopupBase
{   
    
    public static RandomDriverPopup ms_Instance = null;
    public static DriverUnit        m_driverunit;

    public UIRandomDriver           m_MainUI;
    public DriverUnit               m_driverUnit;

    public static RandomDriverPopup Create(PopupStd.ResultHandle resultHandle, DriverUnit driverUnit)
    {
        ms_Instance = new RandomDriverPopup();
        
        GameObject tmpObject = ms_Instance.SetPopupWithPosition("UI/Prefabs/RandomDriverPopup", new Vector3(0, 0, -150));
        
        ms_Instance = tmpObject.GetComponent<RandomDriverPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.m_driverUnit    = driverUnit;
        ms_Instance.Init();
        
        return ms_Instance;
    }
    
    private void Init()
    {
        StartCoroutine( InitCoroutine( false ));
    }
    
    /// <summary>
    /// isRetry is passed through to the server query. A failed request only releases the overlay
    /// and leaves the main UI uninitialized.
    /// </summary>
    public IEnumerator InitCoroutine(bool isRetry)
    {
        Loading.Create("BuyRandomDriver");
        
        NetQuery.BuyRandomDriver query = new NetQuery.BuyRandomDriver();
        query.SetRetry(isRetry);

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));

        if (dispatcherResult.isSuccess == true)
        {
            NetRecive.BuyRandomDriver packet = dispatcherResult.GetReciveData<NetRecive.BuyRandomDriver>();
                      
            _SendLog(packet, isRetry);
            _UIUpdate(packet);
        }

        Loading.ReleaseObject();        
    }
    protected void _UIUpdate(NetRecive.BuyRandomDriver packet)
    {
        long randomIndex = packet.driverIndex;
        DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(randomIndex);
        // An unknown index hits Debug.DebugBreak and returns before any state changes.
        if(driverData == null)
        {
            Debug.DebugBreak();
            return;
        }
        // Must be set here, because SendPacketSelectRandomDriver reads this driverData when OnExit
        // leads to equipping.
        DriverDataBase.inst.randomDriverdata.Init(driverData);
        PlayerDataBase.instance.gold = packet.gold;
        
        m_MainUI.m_driverPop = this;
        m_MainUI.Init(ms_Instance.m_driverUnit, packet);
    }    
    
    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;
        
        ms_Instance.DestroyObj( ms_Instance.gameObject );
        ms_Instance = null;
    }    
    
    public void OnExit()
    {        
        SendResult( PopupResult.eResultType.Ok, null );
        ReleaseObject();        
    }
	

    private void _SendLog(NetRecive.BuyRandomDriver packet,  bool _retry)
    {
    }
}
