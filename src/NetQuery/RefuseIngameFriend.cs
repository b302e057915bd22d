/*
 * Sends the target account sequence, with the token and account sequence, under "friendReq" to the
 * friend request reject endpoint. The reply defines no getters. The body matches
 * RequestIngameFriend's and only the path differs, so the endpoint set in the constructor decides
 * the action.
 */
using LitJson;

using static NetDispatcher;

namespace NetQuery
{
    public class RefuseIngameFriend : NetQueryData
    {
        public RefuseIngameFriend()
        {
            Init("/friend/request/reject", new NetRecive.RefuseIngameFriend(), eHTTPMethodType.POST);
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
                    // Written as a JSON number from the long argument.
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
    }
}

namespace NetRecive
{
    public class RefuseIngameFriend : NetReciveData
    {
        public RefuseIngameFriend()
        {
        }

        public enum eType
        {
            Count,
        }

        #region Get
        #endregion
    }
}
