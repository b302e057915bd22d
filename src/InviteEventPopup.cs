/*
 * Shows an invite-count event popup. Create releases any earlier instance, builds the popup from
 * its prefab and stores the prefab's component in ms_Instance along with the caller's result
 * handle. Awake fills the labels and reward sprites from the player's invite count. OnExit reports
 * Done and destroys the popup.
 */
using UnityEngine;

public class InviteEventPopup : PopupBase
{
    public enum eSprite
    {
        Event_1,
        Event_2,
    }
    
    LocalizePool local;

    public UISprite[] sprite;

    static InviteEventPopup ms_Instance = null;

    /// <summary>
    /// ms_Instance is first a plain new object used only to call SetPopup. It is then replaced by
    /// the component found on the spawned prefab, so later calls act on the scene object.
    /// </summary>
    public static InviteEventPopup Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        ms_Instance = new InviteEventPopup();

        GameObject gameObject = ms_Instance.SetPopup("UI/Prefabs/InviteEventPopup");

        ms_Instance = gameObject.GetComponent<InviteEventPopup>();
        ms_Instance.m_ResultHandle = resultHandle;

        return ms_Instance;
    }
    
    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    void Awake()
    {
        if (local == null)
        {
            local = GetComponent<LocalizePool>();
            local.Init();
        }

        Init(PlayerDataBase.instance.inviteCount);
    }

    void Start()
    {

    }

    /// <summary>
    /// The thresholds only raise alpha. An inviteCount of 15 shows sprite[0] and leaves sprite[1]
    /// at its prefab alpha; 30 or more shows both.
    /// </summary>
    public void Init(int inviteCount)
    {
        if (inviteCount >= 10)
        {
            sprite[0].alpha = 1f;
        }

        if (inviteCount >= 30)
        {
            sprite[1].alpha = 1f;
        }

        string tCount_Label = string.Format(Localization.instance.Get("Event1"));

        local.SetLabel("Total_Count_Label", tCount_Label);

        string current_Label = string.Format(Localization.instance.Get("InviteCount"), inviteCount);
        
        local.SetLabel("CurrentCount_Label", current_Label);

        string eventReward = Localization.instance.Get("CountText");

        local.SetLabel("0_Count_Label", eventReward, 10);
        local.SetLabel("1_Count_Label", eventReward, 30);

        // When a Popup-tagged object exists, the popup is moved under it at local (-100, 0, -10);
        // otherwise it stays where it was spawned.
        GameObject popup = GameObject.FindGameObjectWithTag("Popup");
        
        if( popup != null )
        {
            transform.parent = popup.transform;
            transform.localPosition = new Vector3(-100f, 0, -10);
            transform.localRotation = Quaternion.identity;
        }
    }

    void OnExit()
    {
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
}
