/*
 * Builds the request body for the server's message list. The constructor sets the endpoint path,
 * the POST method and a NetRecive.MessageList as the object that will parse the reply. Build then
 * writes a JSON object whose messageListReq member carries the current language.
 */
namespace NetQuery
{
    /// <summary>
    /// 메시지 리스트 정보를 요청하는 패킷
    /// </summary>
    public class MessageList : NetQueryData
    {
        #region Constructor

        public MessageList()
            : base()
        {
            _jsonPath = "/service/resource/messagelist/";
            // The reply parser is created with the query, so whoever dispatches this query can
            // hand the response to it.
            _buildInvoker = new NetRecive.MessageList();
            _httpMethod = NetDispatcher.eHTTPMethodType.POST;
        }

        #endregion Constructor

        #region Json Builder

        public void _JsonBuilder()
        {
            _fileWriter.WriteObjectStart();
            {
                _fileWriter.WritePropertyName("messageListReq");
                _fileWriter.WriteObjectStart();

                _fileWriter.WritePropertyName("lang");
                // The language goes out as the text from ToString, not as a number.
                _fileWriter.Write(CRSystem.instance.curLanguage.ToString());

                _fileWriter.WriteObjectEnd();
            }
            _fileWriter.WriteObjectEnd();
        }

        #endregion Json Builder

        public void Build()
        {
            _JsonBuilder();
        }
        /// <summary>
        /// Only calls Build, so it writes the same JSON.
        /// </summary>
        public void MessageListQuery() { Build(); }
    }
}
