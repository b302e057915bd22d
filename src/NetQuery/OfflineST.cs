/*
 * Announces the start of an offline game. writeData(int) writes under "offLineStartReq" the token,
 * account sequence, a UTC start stamp, the offline sync key, the player's current tire count and
 * the game mode. writeData(string) instead stores a prepared string in the inherited
 * _OfflinePostDataString, and the Build overloads only forward by argument type.
 */
using System;
using LitJson;

using static NetDispatcher;

namespace NetQuery
{
    public class OfflineST : NetQueryData
    {
        public OfflineST()
        {
            Init("/offLine/game/start/sync", new NetRecive.OfflineST(), eHTTPMethodType.POST);
        }

        public void writeData(int startMode)
        {
            writer.WriteObjectStart();
            {
                writer.WritePropertyName("offLineStartReq");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);

                    writer.WritePropertyName("startTime");
                    // Taken at write time as 14 UTC digits, year first, in the same format
                    // OfflineFF uses for its "ss" field.
                    writer.Write(DateTime.UtcNow.ToString("yyyyMMddHHmmss"));

                    writer.WritePropertyName("gameSyncKey");
                    writer.Write(OfflineManager.instance.offlineSyncKey);

                    writer.WritePropertyName("currentTireCnt");
                    // Read from the PlayerDataBase singleton at write time, so the count sent is
                    // whatever it holds when Build runs.
                    writer.Write(PlayerDataBase.instance.m_tire);

                    writer.WritePropertyName("gameMode");
                    // Sent as given, without the +1 that OfflineFF applies to its start mode.
                    writer.Write(startMode);
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        public void writeData(string startMode)
        {
            this.m_SendGameMode = startMode;
        }

        public void Build(int startMode)
        {
            this.writeData(startMode);
        }

        /// <summary>
        /// Chosen by a string argument; this overload writes no JSON and only sets m_SendGameMode.
        /// </summary>
        public void Build(string startMode)
        {
            this.writeData(startMode);
        }
        public string m_SendGameMode { get { return _OfflinePostDataString; } set { _OfflinePostDataString = value; } }
    }
}

namespace NetRecive
{
    public class OfflineST : NetReciveData
    {
        public OfflineST()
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
