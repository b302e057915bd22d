/*
 * Builds a POST request to /achievement/list. The body is {"gameMissionReq":{...}}: the
 * Generic_HTTP token and account fields, then missionType passed through unchanged. SetQuery only
 * forwards to Build.
 */
namespace NetQuery
{
	public class AchievementList : NetQueryData
	{
        public AchievementList()
        {
			Initialize("/achievement/list", new NetRecive.AchievementList(), NetDispatcher.eHTTPMethodType.POST);
        }

        public void Build(string _missionType)
        {
            _packetWriter.WriteObjectStart();

            		_packetWriter.WritePropertyName("gameMissionReq");
			_packetWriter.WriteObjectStart();

            Generic_HTTP.PushToken(_packetWriter);
			Generic_HTTP.PushAccuntSeq(_packetWriter);
						_packetWriter.WritePropertyName("missionType");
				_packetWriter.Write(_missionType);
				
				_packetWriter.WriteObjectEnd();

            _packetWriter.WriteObjectEnd();
        }
		public void SetQuery(string _missionType) { Build(_missionType); }
	}
}
