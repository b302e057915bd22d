/*
 * Requests the Christmas roulette state. Build writes an eventReq object with only the token and
 * account sequence, Setup calls Build, and the reply goes to NetRecive.XmasRouletteInfo.
 */
namespace NetQuery
{
	public class XmasRouletteInfo : NetQueryData
	{
		public XmasRouletteInfo() : base()
		{
			url = "/event/xmas/roullette/info";
			reciver = new NetRecive.XmasRouletteInfo();
			m_MethodType = NetDispatcher.eHTTPMethodType.POST;
		}
		
		public void Build()
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("eventReq");
			writer.WriteObjectStart();
			
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);

			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void Setup() { Build(); }
	}
}
