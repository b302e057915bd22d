using UnityEngine;

/// <summary>
/// Fronts the billing backend as a lazily created singleton whose concrete type comes from the
/// active factory, and talks to a platform plugin through an optional sender built once at
/// start-up. Every request works the same way: it stores the command and the caller's handle, then
/// forwards to the sender if there is one. The matching *_Response method later hands the result to
/// that stored handle and sets the command back to MaxCount, which serves as the idle value. Only
/// one request is tracked at a time, so the request and response calls have to alternate.
/// </summary>
public class BillingPlatform : IBillingPlatform
{
    /// <summary>
    /// Names the request that is waiting for a reply; MaxCount is both the starting value and the
    /// value every response handler restores, so it means that no request is waiting.
    /// </summary>
    public enum eCurrnetRequestCommand
    {
        Command_Initialize,
        Command_Purchase,
        Command_GetRemainTransaction,
        Command_PurchaseSendPresent,
        Command_ChangeStore,
        MaxCount
    }

    protected bool                              m_IsInitialize = false;
    /// <summary>
    /// There is a single slot for the callback, so starting a request before the previous response
    /// arrives overwrites it, and the earlier caller's handle is then never invoked.
    /// </summary>
    protected ResponseHandle.Handle             m_CurrentRequestHandle = null;
    protected eCurrnetRequestCommand            m_eCurrentRequestCommand = eCurrnetRequestCommand.MaxCount;
    protected int                               m_ExpandRequestCommandType;

    protected IBillingPlatformPluginSender m_PluginSender = null;

    protected static BillingPlatform ms_Instance = null;
    public static BillingPlatform instance
    {
        get
        {
            // On first access the active factory builds the concrete platform and StartUp runs on
            // it once; the factory must return a platform, because StartUp is called on the result
            // directly.
            if (ms_Instance == null)
            {
                ms_Instance = BillingPlatformFactory.instance.CreatePlatform();
                ms_Instance.StartUp();
            }
            return ms_Instance;
        }
    }

    /// <summary>
    /// The base hook returns null, so a platform that does not override it, such as the editor one,
    /// runs with no sender and its requests only record state.
    /// </summary>
    protected virtual void StartUp()
    {
        m_PluginSender = _CreatePluginSender();
        if( m_PluginSender != null )
        {
            m_PluginSender.StartUp();
        }
    }

    protected virtual IBillingPlatformPluginSender _CreatePluginSender()
    {
        return null;
    }

    /// <summary>
    /// The command and handle are recorded before forwarding because a reply may come back
    /// synchronously, as it does in the editor platform, and the response handler reads the stored
    /// handle.
    /// </summary>
    public virtual void Initialize(ResponseHandle.Handle handle, BillingPlatformData.InitializeData param)
    {
        currentRequestCommand = eCurrnetRequestCommand.Command_Initialize;
        m_CurrentRequestHandle = handle;

        if( m_PluginSender != null )
        {
            m_PluginSender.Initialize( param );
        }
    }

    public virtual void Purchase(ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param)
    {
        currentRequestCommand = eCurrnetRequestCommand.Command_Purchase;
        m_CurrentRequestHandle = handle;

        if( m_PluginSender != null )
        {
            m_PluginSender.Purchase( param );
        }
    }

    public virtual void GetRemainTransaction( ResponseHandle.Handle handle )
    {
        currentRequestCommand = eCurrnetRequestCommand.Command_GetRemainTransaction;
        m_CurrentRequestHandle = handle;

        if( m_PluginSender != null )
        {
            m_PluginSender.GetRemainTransaction();
        }
    }

    public virtual void PurchaseSendPresent(ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param )
    {
        currentRequestCommand = eCurrnetRequestCommand.Command_PurchaseSendPresent;
        m_CurrentRequestHandle = handle;

        if( m_PluginSender != null )
        {
            m_PluginSender.PurchaseSendPresent( param );
        }
    }

    /// <summary>
    /// Asks the sender for the value when one exists; with no sender the result is an empty string,
    /// not null.
    /// </summary>
    public string GetStoreType(string itemid, string amount, string appid)
    {
        if (m_PluginSender != null)
        {
            return m_PluginSender.GetStoreType(itemid, amount, appid);
        }

        return string.Empty;
    }

    public virtual void ChangeStore( ResponseHandle.Handle handle, BillingPlatformData.ChangeStoreData param )
    {
        currentRequestCommand          = eCurrnetRequestCommand.Command_ChangeStore;
        m_CurrentRequestHandle         = handle;

        if( m_PluginSender != null )
        {
            m_PluginSender.ChangeStore( param );
        }
    }

    public virtual void ConsumeItems()
    {
        if( m_PluginSender != null )
        {
            m_PluginSender.ConsumeItems();
        }
    }

    /// <summary>
    /// A successful initialize marks the platform initialized before the caller's handle runs, so
    /// the handle already sees isInitialize as true; the command is reset only after dispatch.
    /// </summary>
    public virtual void Initialize_Response(ResponseResult result)
    {
        if( result.isSuccess == true  )
        {
            isInitialize = true;
        }
        DispatchResponse(result);
        currentRequestCommand = eCurrnetRequestCommand.MaxCount;
    }

    public virtual void Purchase_Response(ResponseResult result)
    {
        if( result.isSuccess == true && Glocalization.instance.spec.isDebugLog == true )
        {
            Debug.Log( "Success Purchase" );
        }

        DispatchResponse(result);
        currentRequestCommand = eCurrnetRequestCommand.MaxCount;
    }

    public virtual void PurchaseSendPresent_Response(ResponseResult result)
    {
        if( result.isSuccess == true && Glocalization.instance.spec.isDebugLog == true )
        {
            Debug.Log( "Success SendPresent" );
        }
        DispatchResponse(result);
        currentRequestCommand = eCurrnetRequestCommand.MaxCount;
    }

    /// <summary>
    /// A successful store change also sets isInitialize, in the same way as a successful
    /// initialize.
    /// </summary>
    public virtual void ChangeStore_Response(ResponseResult result)
    {
        if(result.isSuccess == true)
        {
            isInitialize = true;
        }
        DispatchResponse(result);
        currentRequestCommand = eCurrnetRequestCommand.MaxCount;
    }

	public virtual void GetRemainTransaction_Response(ResponseResult result)
	{
        if( result.isSuccess == true && Glocalization.instance.spec.isDebugLog == true )
        {
            Debug.Log( "Success GetRemainTransaction" );
        }
		DispatchResponse(result);
		currentRequestCommand = eCurrnetRequestCommand.MaxCount;

    }

    /// <summary>
    /// If no request has stored a handle, the result is dropped. The handle is not cleared here, so
    /// it stays until the next request replaces it.
    /// </summary>
    public virtual void DispatchResponse(ResponseResult result)
    {
        if( m_CurrentRequestHandle != null )
        {
            m_CurrentRequestHandle( result );
            result = null;
        }
	}

	public eCurrnetRequestCommand currentRequestCommand { get{ return m_eCurrentRequestCommand; } set{ m_eCurrentRequestCommand = value; } }
	public bool isInitialize { get{ return m_IsInitialize; } set { m_IsInitialize = value; } }

}
