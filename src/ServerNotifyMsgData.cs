/*
 * Holds one server notice: its category and its text. ServerNotifyMsgDataBase creates these from
 * the message-list reply and files them by msgType.
 */
using UnityEngine;

public class ServerNotifyMsgData
{
    #region Type define

    public enum eMsgType
    {
        GiftTire = 0,
        InviteFriend,
        Boast,
        GiftTrophy,
        PleaseTrophy,
        RequestVersus,
        LoadingTip,
        GiftTireToDormancyUser,
        TimeAttackBoast,

        /// <summary>
        /// The number of real categories. It also marks a server code with no matching category,
        /// and such entries are never stored.
        /// </summary>
        MaxCount
    }

    #endregion Type Define

    #region Constructor

    public ServerNotifyMsgData()
    {
    }

    #endregion Constructor

    #region Member variable

    public eMsgType msgType
    {
        get
        {
            return m_eMsgType;
        }
        set
        {
            m_eMsgType = value;
        }
    }

    public string message
    {
        get
        {
            return m_Message;
        }
        set
        {
            m_Message = value;
        }
    }

    #endregion Member variable

    #region Member variable

    /// <summary>
    /// Defaults to GiftTire (value 0) and null text until the properties are set.
    /// </summary>
    protected eMsgType m_eMsgType;
    protected string m_Message;

    #endregion Member variable
}
