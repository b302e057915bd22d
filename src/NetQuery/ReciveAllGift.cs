/*
 * Sends a request carrying only the token and account sequence under "tireReq" to the tire present
 * receive-all endpoint. bdc calls Build and writes the same body.
 */
using LitJson;
using static NetDispatcher;

namespace NetQuery
{
    public class ReciveAllGift : NetQueryData
    {
        public ReciveAllGift()
        {
            Init("/tire/present/recvAll/", new NetRecive.ReciveAllGift(), eHTTPMethodType.POST);
        }

        public void writeData()
        {
            writer.WriteObjectStart();
            {
                writer.WritePropertyName("tireReq");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        public void Build()
        {
            this.writeData();
        }
        public void bdc() { Build(); }
    }
}

namespace NetRecive
{
    public class ReciveAllGift : NetReciveData
    {
        public ReciveAllGift()
        {
        }

        /// <summary>
        /// Count is the only member, so no reply fields are read.
        /// </summary>
        public enum eType
        {
            Count,
        }


        #region Get

        #endregion
    }
}
