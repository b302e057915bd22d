/*
 * Builds a POST request to /play/achievement/info/. The body is {"gameMissionReq":{...}} and
 * carries only the Generic_HTTP token and account fields. A parameterless alias calls Build.
 */
namespace NetQuery
{
	public class AchievementInfo : NetQueryData
	{
        public AchievementInfo()
        {
			Initialize("/play/achievement/info/", new NetRecive.AchievementInfo(), NetDispatcher.eHTTPMethodType.POST);
        }

        public void Build()
        {
            _packetWriter.WriteObjectStart();

            		_packetWriter.WritePropertyName("gameMissionReq");
			_packetWriter.WriteObjectStart();

            Generic_HTTP.PushToken(_packetWriter);
			Generic_HTTP.PushAccuntSeq(_packetWriter);
				
				_packetWriter.WriteObjectEnd();

            _packetWriter.WriteObjectEnd();
        }
		public void ࢪ() { Build(); }
	}
}
