/*
 * Popup that sells one fixed character for trophies and selects it on success. Create instantiates
 * the prefab and keeps its component in the static ms_Instance. OnBuyCharacter checks the local
 * trophy count, and a confirm popup leads to BuyCharacterOk, whose coroutine buys from the server.
 * On success it applies the server's trophy total, selects the character and opens a done popup
 * whose OK calls OnExit. OnExit reports Done to the ResultHandle and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using ClientCommon;

public class HiddenCharacterPop : PopupBase
{
    public static HiddenCharacterPop ms_Instance = null;
    public long m_DriverPrice;
    private long                        m_HiddenCharacterServerIndex;
    
    public static HiddenCharacterPop Create(PopupStd.ResultHandle resultHandle)
    {
        // The object created with new only serves to call SetPopup. ms_Instance is then replaced
        // by the component on the instantiated prefab, which receives the handle and Init.
        ms_Instance = new HiddenCharacterPop();
        
        GameObject tmpObject = ms_Instance.SetPopup("UI/Prefabs/HiddenCharacterPopup");
        
        ms_Instance = tmpObject.GetComponent<HiddenCharacterPop>();
        ms_Instance.m_ResultHandle = resultHandle;
        
        ms_Instance.Init();
        
        return ms_Instance;
    }
    
    private void Init()
    {
        // Used only for the local trophy check; the stored total afterwards comes from the server
        // reply.
        m_DriverPrice   = 400;
        // The character is looked up by client index 11 and kept as its server index for the
        // purchase and selection.
        m_HiddenCharacterServerIndex    = DriverDataBase.inst.GetDriverDataFromClientIndex(11).serverIndex;
        if(Glocalization.instance.spec.isDebugLog)
            Debug.Log("m_HiddenCharacterServerIndex : " + m_HiddenCharacterServerIndex);
    }

    
    private void OnBuyCharacter()
    {
        if( false == CheckTrophy(m_DriverPrice))
        {
            PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyTrophy",
                             string.Empty, "ShortTrophy");
            return;
        }
        BuyCharacter();
    }
    private void BuyCharacter()
    {                        
        PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "BuyCharacterOk",
                string.Empty, "BuyHiddenCharacterConfirm");
    } 
    
    private void BuyCharacterOk()
    {
        // Buys only if the character is not owned yet; otherwise the confirm does nothing.
        CRSystem.Driver hiddenCharaterData = CRSystem.instance.drivers[m_HiddenCharacterServerIndex];
        if (hiddenCharaterData.haveDriver ==  false)        
        {
            StartCoroutine( WaitForBuyCharacter( ( int)m_HiddenCharacterServerIndex));
        }
        else
        {
            return;
        }
        
    }
    IEnumerator WaitForBuyCharacter(int _characterIndex )
    {   
        Loading.Create("WaitForBuyCharacter");
        
        NetQuery.BuyDriver query = new NetQuery.BuyDriver();
        query.SetDriverIndex( _characterIndex );      
        NetDispatcherResult netResult = new NetDispatcherResult();        
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));

        // On failure only the loading overlay is released and no popup is shown.
        if (netResult.isSuccess == true)
        {
            NetRecive.BuyDriver packet = netResult.GetReciveData<NetRecive.BuyDriver>();
            BuyDriverCompleteServer( packet);
        }
        
        Loading.ReleaseObject();
    }    
    private void BuyDriverCompleteServer(NetRecive.BuyDriver bc)
    {
        if (bc.messageCount > 0)
        {
            CRSystem.instance.UpdateMessage(bc.messages, false, true); // 문자메시지 제한 별도처리.
        }
        int tmpCurrentDriver = (int)m_HiddenCharacterServerIndex;
        CRSystem.instance.SelectDriver(m_HiddenCharacterServerIndex);
        // Trophies spent are computed before the local total is overwritten: 1000 before and 600
        // returned logs 400.
        long userTreophy = PlayerDataBase.instance.trophy - bc.trophy;

        PlayerDataBase.instance.trophy = bc.trophy;

        Generic_HTTP_Log.DriverBuy(tmpCurrentDriver, userTreophy, bc.trophy);

        PopUp.Create(PopUp.eStyle.Done, gameObject, "OnExit",
                        string.Empty, "BuyHiddenCharacter");
    }
    
    private void OnBuyTrophy()
    {
        if (OfflineManager.instance.isOfflineMode == true)
        {
            OfflineManager.instance.OfflineFailedPop();
            return;
        }
        Vector3 pos = new Vector3(0, 0, -80);
        ShopTrophy.Create(pos, HTTP.instance.accountSeq);
    }
    
    private bool CheckTrophy( long cost)
    {
        // A total equal to the cost passes: 400 trophies against a cost of 400 returns true.
        if( PlayerDataBase.instance.trophy < cost)
        {
            return false;
        }
        return true;    
    }
    
    
    
    /// <summary>
    /// Does nothing when no popup is open; otherwise destroys it and clears the static reference.
    /// </summary>
    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;
        
        ms_Instance.DestroyObj( ms_Instance.gameObject );
        ms_Instance = null;
    }    
    
    public void OnExit()
    {        
        SendResult( PopupResult.eResultType.Done, null );
        ReleaseObject();
    }


}
