/*
 * Reads the server's reply to the message-list request. messages exposes the JSON array named
 * "messages". code and message each read one string field from the element at an index. An index
 * at or past the end of the array gives an empty string and a logged warning instead of an
 * exception.
 */
using System;

using LitJson;

namespace NetRecive
{
    /// <summary>
    /// 메시지 리스트 정보를 요청하는 패킷에 대한 리턴 패킷
    /// </summary>
    public class MessageList : NetReciveData
    {
        #region Type

        public enum eType
        {
            messages = 0,
            code,
            message,

            MaxCount,
        }

        #endregion Type

        #region Constructor

        public MessageList()
            : base()
        {
            _checkStatus = false;
        }

        #endregion Constructor

        #region Member variable


        public JSONObject[] messages 
        {
            // The array is fetched from jsonData again on every access, so a single code or
            // message call looks it up twice: once for the bounds check and once for the read.
            get { return jsonData.GetJSONArray( eType.messages.ToString() ); } 
        }

        #endregion Member variable

        #region Find method

        public string code( int index )
        {
            if ( !_IsValidIndex( index ) )
                return string.Empty;

            // The key comes from the enum name, so eType.code reads the "code" field of the
            // element.
            return messages[index].GetString( eType.code.ToString() );
        }

        public string message( int index )
        {
            if ( !_IsValidIndex( index ) )
                return string.Empty;

            return messages[index].GetString( eType.message.ToString() );
        }


        protected bool _IsValidIndex( int index )
        {
            // With 3 messages, index 3 or higher logs the warning and returns false.
            if ( messages.Length <= index )
            {
                UnityEngine.Debug.LogWarning( "invelid index" );
                return false;
            }
            return true;
        }
        #endregion Find method
    }
}
