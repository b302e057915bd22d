/*
 * Builds a POST request to /user/boast/set/. The body is {"boastReq":{...}}: the fields the
 * Generic_HTTP token and account helpers write, then boastReject as a JSON boolean. Set only
 * forwards to Build.
 */
namespace NetQuery
{
	public class AbleBoast : NetQueryData
	{
        public AbleBoast()
        {
			Initialize("/user/boast/set/", new NetRecive.AbleBoast(), NetDispatcher.eHTTPMethodType.POST);
        }

        public void Build(bool bBoastReject)
        {
            _packetWriter.WriteObjectStart();

            		_packetWriter.WritePropertyName("boastReq");
			_packetWriter.WriteObjectStart();

            Generic_HTTP.PushToken(_packetWriter);
			Generic_HTTP.PushAccuntSeq(_packetWriter);
						_packetWriter.WritePropertyName("boastReject");
				_packetWriter.Write(bBoastReject);
				
				_packetWriter.WriteObjectEnd();

            _packetWriter.WriteObjectEnd();
        }
		public void Set(bool bBoastReject) { Build(bBoastReject); }
	}
}
