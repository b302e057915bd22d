/*
 * Builds a POST request to /friend/request/accept. The body is {"friendReq":{...}}: the
 * Generic_HTTP token and account fields, then targetAccountSeq written as a 64-bit number taken
 * from the caller's long.
 */
namespace NetQuery
{
	public class AcceptIngameFriend : NetQueryData
	{
        public AcceptIngameFriend()
        {
			Initialize("/friend/request/accept", new NetRecive.AcceptIngameFriend(), NetDispatcher.eHTTPMethodType.POST);
        }

        public void Build(long longTargetAccountSeq)
        {
            _packetWriter.WriteObjectStart();

            		_packetWriter.WritePropertyName("friendReq");
			_packetWriter.WriteObjectStart();

            Generic_HTTP.PushToken(_packetWriter);
			Generic_HTTP.PushAccuntSeq(_packetWriter);
						_packetWriter.WritePropertyName("targetAccountSeq");
				_packetWriter.Write(longTargetAccountSeq);
				
				_packetWriter.WriteObjectEnd();

            _packetWriter.WriteObjectEnd();
        }
	}
}
