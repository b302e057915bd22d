/*
 * Stage for the friend-invite notice. The constructor sets the stage type and builds a condition
 * group holding an invite-count condition initialised with 30. _Execute waits one frame and then
 * tests whether the friend-invite event content is enabled. PopInviteFriendEvent uses the same
 * pattern as the other stages: it resets state and checks the group. On success it sets the pass
 * flag, opens the invite popup with the shared result handle and waits in PopupResultCheck.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotifyPopupStageInviteFriend : NotifyPopupStage
{
    public class PopupCondition
    {
        public NotifyPopupCondition.ConditionGroup m_InviteFriendEvent = new NotifyPopupCondition.ConditionGroup();
    };

    private PopupCondition m_PopupCondition = new PopupCondition();

    private static NotifyPopupStageInviteFriend ms_Instance = null;
    /// <summary>
    /// Each call builds a new persistent object and overwrites ms_Instance, so DestroyInstance
    /// removes only the most recent one.
    /// </summary>
    public static NotifyPopupStageInviteFriend MakeInstance()
    {
        GameObject kTempInstanceObject = new GameObject("Temp Instance of " + typeof(NotifyPopupStageInviteFriend).ToString(), typeof(NotifyPopupStageInviteFriend));
        ms_Instance = kTempInstanceObject.GetComponent<NotifyPopupStageInviteFriend>();
        GameObject.DontDestroyOnLoad(kTempInstanceObject);
        return ms_Instance;
    }

    public static void DestroyInstance()
    {
        if (ms_Instance != null) { GameObject.DestroyImmediate(ms_Instance.gameObject); ms_Instance = null; }
    }

    public NotifyPopupStageInviteFriend()
    {
        m_eStageType = NotifyPopupDatabase.eStageType.InviteFriend;
        _BuildInviteCondition();
    }

    protected override IEnumerator _Execute()
    {
        // Yields first, so the content-enable check runs on the frame after the coroutine starts,
        // not at once.
        yield return null;

        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.FriendInviteEvent))
        {
        }
    }

    private IEnumerator PopInviteFriendEvent()
    {
        ResetPopupStateData();

        if (m_PopupCondition.m_InviteFriendEvent.Check())
        {
            m_PopupStateData.isPassCondition = true;
            InviteEventPopup.Create(m_PopupResultHandle);                        
            yield return StartCoroutine("PopupResultCheck");                   
        }
    }

    private void _BuildInviteCondition()
    {
        // The 30 is passed to the condition unchanged; this stage does no arithmetic with it.
        NotifyPopupCondition.InviteCountLess kConditionCount = new NotifyPopupCondition.InviteCountLess();
        kConditionCount.Init(30);

        m_PopupCondition.m_InviteFriendEvent.AddCondition(kConditionCount);
    }
}
