/*
 * Requests one tire present by its presentSeq, sent under "tireReq" with the token and account
 * sequence. It reads the reply's receive type, quantity and item number, and bdd and the m_Present
 * properties forward to Build and to those getters.
 */
using LitJson;

using static NetDispatcher;

namespace NetQuery
{
    public class ReciveGift : NetQueryData
    {
        public ReciveGift()
        {
            Init("/tire/present/recv/", new NetRecive.ReciveGift(), eHTTPMethodType.POST);
        }

        public void writeData(long presentSeq)
        {
            writer.WriteObjectStart();
            {
                writer.WritePropertyName("tireReq");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);
                    writer.WritePropertyName("presentSeq");
                    writer.Write(presentSeq);
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        public void Build(long presentSeq)
        {
            this.writeData(presentSeq);
        }
        public void bdd(long presentSeq) { Build(presentSeq); }
    }
}
namespace NetRecive
{
    public class ReciveGift : NetReciveData
    {
        public ReciveGift()
        {
        }

        public enum eType
        {
            recvType,
            recvQty,
            itemNo,
            Count,
        }

        #region Get

        public string getRecvType
        {
            get { return jsonData.GetString(eType.recvType.ToString()); }
        }

        /// <summary>
        /// The quantity is read with GetInt and widened to long, so the value read is limited to
        /// the int range.
        /// </summary>
        public long getRecvQty
        {
            get { return jsonData.GetInt(eType.recvQty.ToString()); }
        }

        /// <summary>
        /// Read from "itemNo"; no alias forwards to it.
        /// </summary>
        public int getItemNo
        {
            get { return jsonData.GetInt(eType.itemNo.ToString()); }
        }

        #endregion
        public string m_PresentType { get { return getRecvType; } }
        public long m_PresentQTY { get { return getRecvQty; } }
    }
}
