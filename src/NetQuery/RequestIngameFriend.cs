/*
 * Sends a friend request for one target account sequence, nesting it under "friendReq" with the
 * token and account sequence. The body has the same shape RefuseIngameFriend sends to its own
 * path.
 */
using LitJson;

using static NetDispatcher;

namespace NetQuery
{
    public class RequestIngameFriend : NetQueryData
    {
        public RequestIngameFriend()
        {
            Init("/friend/request", new NetRecive.RequestIngameFriend(), eHTTPMethodType.POST);
        }

        public void writeData(long targetAccountSeq)
        {
            writer.WriteObjectStart();
            {
                writer.WritePropertyName("friendReq");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);
                    writer.WritePropertyName("targetAccountSeq");
                    writer.Write(targetAccountSeq);
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        public void Build(long targetAccountSeq)
        {
            this.writeData(targetAccountSeq);
        }
        /// <summary>
        /// SetRequestData forwards to Build with the same argument.
        /// </summary>
        public void SetRequestData(long targetAccountSeq) { Build(targetAccountSeq); }
    }
}
