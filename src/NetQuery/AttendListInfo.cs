/*
 * Builds a POST request to /event/attend/awardListInfo/. The body is {"attendReq":{...}} and
 * carries only the Generic_HTTP token and account fields.
 */
namespace NetQuery
{
	public class AttendListInfo : NetQueryData
	{
        public AttendListInfo()
        {
			Initialize("/event/attend/awardListInfo/", new NetRecive.AttendListInfo(), NetDispatcher.eHTTPMethodType.POST);
        }

        public void Build()
        {
            _packetWriter.WriteObjectStart();

            		_packetWriter.WritePropertyName("attendReq");
			_packetWriter.WriteObjectStart();

            Generic_HTTP.PushToken(_packetWriter);
			Generic_HTTP.PushAccuntSeq(_packetWriter);
				
				_packetWriter.WriteObjectEnd();

            _packetWriter.WriteObjectEnd();
        }
	}
}
