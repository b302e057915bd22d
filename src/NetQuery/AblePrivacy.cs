/*
 * Builds a POST request to the profile display agreement endpoint. The body is {"infoReq":{...}}:
 * the Generic_HTTP token and account fields, then an agreement field. Set only forwards to Build.
 */
namespace NetQuery
{
	public class AblePrivacy : NetQueryData
	{
        public AblePrivacy()
        {
			Initialize("/user/info/profile/display/agree/", new NetRecive.AblePrivacy(), NetDispatcher.eHTTPMethodType.POST);
        }

        public void Build(bool bAgree)
        {
            _packetWriter.WriteObjectStart();

            		_packetWriter.WritePropertyName("infoReq");
			_packetWriter.WriteObjectStart();

            Generic_HTTP.PushToken(_packetWriter);
			Generic_HTTP.PushAccuntSeq(_packetWriter);
						_packetWriter.WritePropertyName("agreement");
				// The flag is sent as a string rather than a JSON boolean: true becomes "Y" and
				// false becomes "N".
				_packetWriter.Write((bAgree)? "Y" : "N");
				
				_packetWriter.WriteObjectEnd();

            _packetWriter.WriteObjectEnd();
        }
		public void Set(bool bAgree) { Build(bAgree); }
	}
}
