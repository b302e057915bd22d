/*
 * Tells the server which car to select by sending a carReq with the token, the account sequence,
 * carNo and carSeq; the reply class defines no fields to read.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class SelectCar : NetQueryData
	{
		public SelectCar()
		{
            OnSetUp( "/user/car/select/", new NetRecive.SelectCar(), eHTTPMethodType.POST );
		}
		public void Build( int carClass, long carSeq )
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("carReq");
			writer.WriteObjectStart();
		
			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
			writer.WritePropertyName("carNo");
			// The zero-based class index is sent one-based, so carClass 0 goes out as carNo 1.
			writer.Write(carClass + 1);
			writer.WritePropertyName("carSeq");
			writer.Write(carSeq);

			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void SetNo(int carClass, long carSeq) { Build(carClass, carSeq); }
	}
}

namespace NetRecive
{
	public class SelectCar : NetReciveData
	{
		public SelectCar()
		{
		}


	
		public enum eType
		{
			
			Count
		}
	}
}
