/*
 * Syncs an item purchase made offline. writeData(long) emits the token, account sequence, item
 * number and the shared offline sync key under "offLineBuyItemReq". writeData(string) instead
 * stores a prepared string in the inherited _OfflinePostDataString. The reply defines no getters.
 */
using LitJson;

using static NetDispatcher;

namespace NetQuery
{
    public class OfflineIB : NetQueryData
    {
        public OfflineIB()
        {
            Init("/offLine/buy/item/sync", new NetRecive.OfflineIB(), eHTTPMethodType.POST);
        }

        public void writeData(long itemNo)
        {
            writer.WriteObjectStart();
            {
                writer.WritePropertyName("offLineBuyItemReq");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);
                    writer.WritePropertyName("itemNo");
                    writer.Write(itemNo);
                    writer.WritePropertyName("syncKeyValue");
                    // This is the same OfflineManager key that the game start and finish syncs
                    // send, so all three requests carry one session value.
                    writer.Write(OfflineManager.instance.offlineSyncKey);
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        public void writeData(string startMode)
        {
            this.m_SendGameMode = startMode;
        }

        /// <summary>
        /// The long passed here reaches writeData(long) and is written as "itemNo", whatever the
        /// parameter is called.
        /// </summary>
        public void Build(long startMode)
        {
            this.writeData(startMode);
        }

        public void Build(string startMode)
        {
            this.writeData(startMode);
        }
        public string m_SendGameMode { get { return _OfflinePostDataString; } set { _OfflinePostDataString = value; } }
    }
}

namespace NetRecive
{
    public class OfflineIB : NetReciveData
    {
        public OfflineIB()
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
