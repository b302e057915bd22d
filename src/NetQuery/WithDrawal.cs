/*
 * Posts a withdrawalReq object that holds only the token and account sequence written by
 * Generic_HTTP. SetMax only calls Build.
 */
namespace NetQuery
{
	public class WithDrawal : NetQueryData
	{
        public WithDrawal() : base()
		{
			url = "/user/auth/withdrawal/";
			reciver = new NetRecive.WithDrawal();
			m_MethodType = NetDispatcher.eHTTPMethodType.POST;
		}
		
		public void Build()
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("withdrawalReq");
			writer.WriteObjectStart();
			
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
			
			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void SetMax() { Build(); }
	} //end class
} //end namespace
