/*
 * Builds a POST request to /achievement/reward/accept. The body is {"gameMissionReq":{...}}: the
 * Generic_HTTP token and account fields, then missionSeq as an int. SetMissionNo only forwards to
 * Build.
 */
namespace NetQuery
{
	public class AchievementList_Reward : NetQueryData
	{
        public AchievementList_Reward()
        {
			Initialize("/achievement/reward/accept", new NetRecive.AchievementList_Reward(), NetDispatcher.eHTTPMethodType.POST);
        }

        public void Build(int missionSeq)
        {
            _packetWriter.WriteObjectStart();

            		_packetWriter.WritePropertyName("gameMissionReq");
			_packetWriter.WriteObjectStart();

            Generic_HTTP.PushToken(_packetWriter);
			Generic_HTTP.PushAccuntSeq(_packetWriter);
						_packetWriter.WritePropertyName("missionSeq");
				_packetWriter.Write(missionSeq);
				
				_packetWriter.WriteObjectEnd();

            _packetWriter.WriteObjectEnd();
        }
		public void SetMissionNo(int missionSeq) { Build(missionSeq); }
	}
}
