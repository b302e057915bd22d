/*
 * Builds a POST request to /setting/present/allow/. The body is {"allowReq":{...}}: the
 * Generic_HTTP token and account fields, then allow as a JSON boolean.
 */
namespace NetQuery
{
	public class AbleReciveTire : NetQueryData
	{
        public AbleReciveTire()
        {
			Initialize("/setting/present/allow/", new NetRecive.AbleReciveTire(), NetDispatcher.eHTTPMethodType.POST);
        }

        public void Build(bool allow)
        {
            _packetWriter.WriteObjectStart();

            		_packetWriter.WritePropertyName("allowReq");
			_packetWriter.WriteObjectStart();

            Generic_HTTP.PushToken(_packetWriter);
			Generic_HTTP.PushAccuntSeq(_packetWriter);
						_packetWriter.WritePropertyName("allow");
				_packetWriter.Write(allow);
				
				_packetWriter.WriteObjectEnd();

            _packetWriter.WriteObjectEnd();
        }
		/// <summary>
		/// Set and Init both call Build with the same flag, so the two produce identical requests.
		/// </summary>
		public void Set(bool allow) { Build(allow); }
		public void Init(bool allow) { Build(allow); }
	}
}
