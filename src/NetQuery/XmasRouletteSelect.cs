/*
 * Posts to the roulette select endpoint with the same eventReq body as XmasRouletteInfo, holding
 * only the token and account sequence. The reply is read by NetRecive.XmasRouletteSelect.
 */
namespace NetQuery
{
	public class XmasRouletteSelect : NetQueryData
	{
		public XmasRouletteSelect() : base()
		{
			url = "/event/xmas/roullette/select";
			reciver = new NetRecive.XmasRouletteSelect();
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
