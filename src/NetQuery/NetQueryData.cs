using System.Text;
using UnityEngine;

namespace NetQuery
{
	/// <summary>
	/// Net query data.
	/// </summary>
	public class NetQueryData
	{
		/// <summary>
		/// Payload for DispatchSyncOffline. It is sent in place of the JSON writer contents.
		/// </summary>
		public string _OfflinePostDataString;
		
		protected string queryURI;		
		
		protected NetRecive.NetReciveData queryReciveData;
		/// <summary>
		/// POST by default. The dispatcher builds a request only for POST.
		/// </summary>
		protected NetDispatcher.eHTTPMethodType queryHTTPMethod = NetDispatcher.eHTTPMethodType.POST;
		protected LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		
		public NetQueryData()
		{
		}
	
		
		protected void _MakeQueryData (string QueryURI, NetRecive.NetReciveData queryInfo, NetDispatcher.eHTTPMethodType method)
		{
			this.queryURI = QueryURI;
			this.queryReciveData = queryInfo;
			this.queryHTTPMethod = method;
		}
		
		/// <summary>
		/// Gets the queryReciveData.
		/// </summary>
		/// <value>The queryReciveData.</value>
		public NetRecive.NetReciveData GetReciveData
		{
			get { return this.queryReciveData; }
		}
		
		/// <summary>
		/// Gets the packet data.
		/// </summary>
		/// <value>The packet.</value>
		public string GetPacket
		{
			// The body is whatever subclasses wrote into jsonWriter.
			get { return this.jsonWriter.ToString(); }
		}
		
		/// <summary>
		/// Gets the query URI.
		/// </summary>
		/// <value>The query URI.</value>
		public string GetQueryURI
		{
			get { return this.queryURI; }
		}

		/// <summary>
		/// Online mode logs the writer body, offline mode logs the stored offline string.
		/// </summary>
		public void _PrintQueryData(bool isOnline)
		{
			if (Glocalization.instance.spec.isDebugLog) {
				Debug.Log("[QueryData][" + ToString() + "] : " + this.jsonWriter.ToString());
			}
			if (Glocalization.instance.spec.isTestLogFile) {
				StringBuilder builder = new StringBuilder();
				builder.Append("[Send][");
				builder.Append(ToString());
				builder.Append("] : ");
				if (isOnline) {					
					builder.Append(this.jsonWriter.ToString());
				}
				else {
					builder.Append(_OfflinePostDataString);
				}
				LogFile.instance.WriteLog(builder.ToString());
			}
		}
		
		/// <summary>
		/// Gets the the http method.
		/// </summary>
		/// <value>The HTTP method.</value>
		public NetDispatcher.eHTTPMethodType GetHTTPMethod
		{
			get { return queryHTTPMethod; }
		}
		

		/// <summary>
		/// Subclasses call this to set the URI, the reply object and the method.
		/// </summary>
		protected void Init(string QueryURI, NetRecive.NetReciveData queryData,  NetDispatcher.eHTTPMethodType method)
		{
			_MakeQueryData(QueryURI, queryData, method);
		}

		public void PrintQueryData(bool isOnline)
		{
			_PrintQueryData(isOnline);
		}
	}
}
