/*
 * Reports a finished offline game to the sync endpoint, with two ways to fill the request. The
 * long writeData emits a JSON body under "ogr" whose short keys hold the game's counters.
 * writeData(string) skips the writer and stores a ready string through m_SendGameMode into the
 * inherited _OfflinePostDataString. Both Build overloads only forward to the matching writeData.
 * The JSON body reads OfflineManager.instance.offlineSyncKey, so that key must be set before the
 * long Build is called.
 */
using LitJson;

using static NetDispatcher;

namespace NetQuery
{
    public class OfflineFF : NetQueryData
    {
        public OfflineFF()
        {
            Init("/offLine/game/finish/sync", new NetRecive.OfflineFF(), eHTTPMethodType.POST);
        }

        /// <summary>
        /// Argument order here must match the long Build overload, which passes all 29 values by
        /// position; swapping two parameters of the same type would still compile and move a value
        /// to another key.
        /// </summary>
        public void writeData(
            string _uuid,
            int _startMode,
            long _dist,
            long _fullBoostTime,
            long _boostVal,
            long _boostAtkCnt,
            long _stylistCnt,
            long _OperateAvg,
            long _getItemCnt,
            long _flawless,
            long _attackCnt,
            long _rivalBraKCnt,
            long _rivalDaihenkaCnt,
            string _cooptionList,
            string _winType,
            int _survivalROund,
            int _multiRescueCnt,
            int _multiSoniCnt,
            int _chaosElimenateCnt,
            int _deadAll,
            int _shortF,
            int _longF,
            int _lastCnt,
            int _distMax,
            int _notDamaged,
            int _gradeAdd,
            bool _isTraining,
            int[] _itemUses,
            int _survivalRank
        )
        {
            // PushToken and PushAccuntSeq get the writer while the "ogr" object is open, so
            // whatever they write lands inside it next to the game fields.
            writer.WriteObjectStart();
            {
                writer.WritePropertyName("ogr");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);
                    writer.WritePropertyName("ss");
                    // The stamp is taken in UTC at write time, not when the game ended, as 14
                    // digits from year down to seconds.
                    writer.Write(System.DateTime.UtcNow.ToString("yyyyMMddHHmmss"));
                    writer.WritePropertyName("rr");
                    // This is the same sync key that OfflineST and OfflineIB send, read from the
                    // shared OfflineManager singleton.
                    writer.Write(OfflineManager.instance.offlineSyncKey);
                    writer.WritePropertyName("ll");
                    writer.Write(_uuid);
                    writer.WritePropertyName("cc");
                    // The mode is shifted up by one before sending, so mode 0 goes out as 1 and
                    // mode 2 as 3.
                    writer.Write(_startMode + 1);
                    writer.WritePropertyName("dd");
                    writer.Write(_dist);
                    writer.WritePropertyName("mm");
                    writer.Write(_fullBoostTime);
                    writer.WritePropertyName("pp");
                    writer.Write(_boostVal);
                    writer.WritePropertyName("bb");
                    writer.Write(_boostAtkCnt);
                    writer.WritePropertyName("hh");
                    writer.Write(_stylistCnt);
                    writer.WritePropertyName("oo");
                    writer.Write(_OperateAvg);
                    writer.WritePropertyName("ee");
                    writer.Write(_getItemCnt);
                    writer.WritePropertyName("aa");
                    writer.Write(_flawless);
                    writer.WritePropertyName("xx");
                    writer.Write(_attackCnt);
                    writer.WritePropertyName("yy");
                    writer.Write(_rivalBraKCnt);
                    writer.WritePropertyName("jj");
                    writer.Write(_rivalDaihenkaCnt);
                    writer.WritePropertyName("zz");
                    writer.Write(_cooptionList);
                    writer.WritePropertyName("kk");
                    writer.Write(_winType);
                    writer.WritePropertyName("ww");
                    writer.Write(_survivalROund);
                    writer.WritePropertyName("boo");
                    writer.Write(_multiRescueCnt);
                    writer.WritePropertyName("mt");
                    writer.Write(_multiSoniCnt);
                    writer.WritePropertyName("bp");
                    writer.Write(_chaosElimenateCnt);
                    writer.WritePropertyName("st");
                    writer.Write(_deadAll);
                    writer.WritePropertyName("stc");
                    writer.Write(_shortF);
                    writer.WritePropertyName("lb");
                    writer.Write(_longF);
                    writer.WritePropertyName("dn");
                    // _lastCnt gets the same +1 shift, so 4 is sent as 5; no other counter in this
                    // body is adjusted.
                    writer.Write(_lastCnt + 1);
                    writer.WritePropertyName("ns");
                    writer.Write(_distMax);
                    writer.WritePropertyName("ag");
                    writer.Write(_notDamaged);
                    writer.WritePropertyName("cs");
                    writer.Write(_gradeAdd);
                    writer.WritePropertyName("tr");
                    // Written as a JSON boolean rather than as 0 or 1.
                    writer.Write(_isTraining);
                    writer.WritePropertyName("sp");
                    writer.Write(_survivalRank);
                    // "iu" is an array of three objects, each pairing an item index "nt" with its
                    // use count "cu" taken from _itemUses at that index. Only indices 2, 6 and 7
                    // are reported, so _itemUses needs at least 8 entries or the indexer throws
                    // before the array is closed. With _itemUses[2]=1, [6]=0 and [7]=3, the array
                    // is [{nt:2,cu:1},{nt:6,cu:0},{nt:7,cu:3}].
                    writer.WritePropertyName("iu");
                    writer.WriteArrayStart();
                    {
                        int itemIndex = 2;
                        writer.WriteObjectStart();
                        {
                            writer.WritePropertyName("nt");
                            writer.Write(itemIndex);
                            writer.WritePropertyName("cu");
                            writer.Write(_itemUses[itemIndex]);
                        }
                        writer.WriteObjectEnd();

                        itemIndex = 6;
                        writer.WriteObjectStart();
                        {
                            writer.WritePropertyName("nt");
                            writer.Write(itemIndex);
                            writer.WritePropertyName("cu");
                            writer.Write(_itemUses[itemIndex]);
                        }
                        writer.WriteObjectEnd();

                        itemIndex = 7;
                        writer.WriteObjectStart();
                        {
                            writer.WritePropertyName("nt");
                            writer.Write(itemIndex);
                            writer.WritePropertyName("cu");
                            writer.Write(_itemUses[itemIndex]);
                        }
                        writer.WriteObjectEnd();
                    }
                    writer.WriteArrayEnd();
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// This overload writes nothing to the writer; it only sets m_SendGameMode, so the request
        /// carries whatever string the caller prepared.
        /// </summary>
        public void writeData(string mode)
        {
            this.m_SendGameMode = mode;
        }

        public void Build(string mode)
        {
            this.writeData(mode);
        }

        public void Build(string _uuid, int _startMode, long _dist, long _fullBoostTime, long _boostVal, long _boostAtkCnt,
            long _stylistCnt, long _OperateAvg, long _getItemCnt, long _flawless, long _attackCnt, long _rivalBraKCnt,
            long _rivalDaihenkaCnt, string _cooptionList, string _winType, int _survivalROund, int _multiRescueCnt,
            int _multiSoniCnt, int _chaosElimenateCnt, int _deadAll, int _shortF, int _longF, int _lastCnt, int _distMax,
            int _notDamaged, int _gradeAdd, bool _isTraining, int[] _itemUses, int _survivalRank)
        {
            this.writeData(_uuid, _startMode, _dist, _fullBoostTime, _boostVal, _boostAtkCnt, _stylistCnt, _OperateAvg,
                _getItemCnt, _flawless, _attackCnt, _rivalBraKCnt, _rivalDaihenkaCnt, _cooptionList, _winType,
                _survivalROund, _multiRescueCnt, _multiSoniCnt, _chaosElimenateCnt, _deadAll, _shortF, _longF, _lastCnt,
                _distMax, _notDamaged, _gradeAdd, _isTraining, _itemUses, _survivalRank);
        }

        /// <summary>
        /// A pass-through to the inherited _OfflinePostDataString; OfflineIB and OfflineST declare
        /// the same property over the same field.
        /// </summary>
        public string m_SendGameMode { get { return _OfflinePostDataString; } set { _OfflinePostDataString = value; } }
    }
}

namespace NetRecive
{
    public class OfflineFF : NetReciveData
    {
        public OfflineFF()
        {

        }

        /// <summary>
        /// Count is the only member and the reply class defines no getters, so nothing is read from
        /// the response here.
        /// </summary>
        public enum eType
        {
            Count,
        }

        #region Get

        #endregion
    }
}
