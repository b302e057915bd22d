/*
 * Payload types carried in a ResponseResult: the exit-popup choice, a settable Game Center login
 * result, and an Initialize result fixed at construction, which the plugin receiver builds with
 * Success or Fail in its Game Center callbacks.
 */
using UnityEngine;

namespace TelnoTro
{
    public class ShowExitPopup : ResponseResultData
    {
        public enum ePopupResult
        {
            Ok,
            Cancel,

            /// <summary>
            /// Ends the enum; its value, 2, equals the number of real results.
            /// </summary>
            MaxCount
        }

        protected ePopupResult m_PopupResult;

        public ShowExitPopup()
        {
        }

        public ePopupResult popupResult
        {
            get { return m_PopupResult; }
            set { m_PopupResult = value; }
        }
    }

    public class GameCenterLogin : ResponseResultData
    {
        protected eGameCenterLoginResult m_eGameCenterLoginResult;
        public GameCenterLogin()
        {
        }

        public eGameCenterLoginResult gameCenterLoginResult
        {
            get { return m_eGameCenterLoginResult; }
            set { m_eGameCenterLoginResult = value; }
        }
    }

    public class Initialize : ResponseResultData
    {
        protected eGameCenterLoginResult m_LoginType;
        
        public Initialize(eGameCenterLoginResult type)
        {
            m_LoginType = type;
        }

        public eGameCenterLoginResult successType
        {
            get { return m_LoginType;}
        }
    }
	
}
