/*
 * Describes one outgoing request: the relative URI, the HTTP method (POST unless set otherwise),
 * the reply object that the dispatcher fills, and a JSON writer whose text becomes the request
 * body. A subclass calls Init or one of its aliases to set the first three, then writes fields
 * into the writer. NetDispatcher reads GetQueryURI, GetHTTPMethod, GetPacket and GetReciveData
 * when sending and parsing. The alias properties and setup methods all read or write the same
 * underlying fields.
 */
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
		/// Body that NetDispatcher.DispatchSyncOffline sends instead of the writer's text; it is
		/// also what gets logged when printing offline sends.
		/// </summary>
		public string _OfflinePostDataString;
		
		protected string queryURI;		
		
		protected NetRecive.NetReciveData queryReciveData;
		protected NetDispatcher.eHTTPMethodType queryHTTPMethod = NetDispatcher.eHTTPMethodType.POST;
		/// <summary>
		/// Created along with the query, so each query object has its own body buffer.
		/// </summary>
		protected LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();

		/// <summary>
		/// Every property here returns the same writer, so fields written through any of them end
		/// up in one body.
		/// </summary>
		protected LitJson.JsonWriter writer { get { return jsonWriter; } }
		protected LitJson.JsonWriter m_jsonWriter { get { return jsonWriter; } }
		protected LitJson.JsonWriter jsonwriter { get { return jsonWriter; } }
		protected LitJson.JsonWriter m_Writer { get { return jsonWriter; } }
		protected LitJson.JsonWriter _packetWriter { get { return jsonWriter; } }
		protected LitJson.JsonWriter JsonData { get { return jsonWriter; } }
		protected LitJson.JsonWriter _fileWriter { get { return jsonWriter; } }
		protected LitJson.JsonWriter json { get { return jsonWriter; } }

		/// <summary>
		/// These aliases map onto queryURI, queryReciveData and queryHTTPMethod; setting any one of
		/// them replaces the value the dispatcher sees.
		/// </summary>
		protected string url { get { return queryURI; } set { queryURI = value; } }
		protected string _jsonPath { get { return queryURI; } set { queryURI = value; } }
		protected NetRecive.NetReciveData reciver { get { return queryReciveData; } set { queryReciveData = value; } }
		protected NetRecive.NetReciveData _buildInvoker { get { return queryReciveData; } set { queryReciveData = value; } }
		protected NetDispatcher.eHTTPMethodType m_MethodType { get { return queryHTTPMethod; } set { queryHTTPMethod = value; } }
		protected NetDispatcher.eHTTPMethodType _httpMethod { get { return queryHTTPMethod; } set { queryHTTPMethod = value; } }
		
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
			// The writer's current text is taken on every read, so the body reflects whatever was
			// written before dispatch.
			get { return this.jsonWriter.ToString(); }
		}
		
		public string data
		{
			get { return GetPacket; }
		}

		/// <summary>
		/// Gets the query URI.
		/// </summary>
		/// <value>The query URI.</value>
		public string GetQueryURI
		{
			get { return this.queryURI; }
		}

		public void _PrintQueryData(bool isOnline)
		{
			if (Glocalization.instance.spec.isDebugLog) {
				// ToString gives the type name unless a subclass overrides it, which labels each
				// log line with the kind of query.
				Debug.Log("[QueryData][" + ToString() + "] : " + this.jsonWriter.ToString());
			}
			if (Glocalization.instance.spec.isTestLogFile) {
				StringBuilder builder = new StringBuilder();
				builder.Append("[Send][");
				builder.Append(ToString());
				builder.Append("] : ");
				// Online sends log the writer text and offline sends log the stored offline
				// string, matching what each dispatch path actually sends.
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
		/// Sets the URI, the reply object and the method.
		/// </summary>
		public void Init(string QueryURI, NetRecive.NetReciveData queryData,  NetDispatcher.eHTTPMethodType method)
		{
			_MakeQueryData(QueryURI, queryData, method);
		}

		/// <summary>
		/// Each alias forwards unchanged to Init, so all of them set the URI, reply object and
		/// method together.
		/// </summary>
		protected void SetPath(string QueryURI, NetRecive.NetReciveData queryData, NetDispatcher.eHTTPMethodType method) { Init(QueryURI, queryData, method); }
		protected void OnSetUp(string QueryURI, NetRecive.NetReciveData queryData, NetDispatcher.eHTTPMethodType method) { Init(QueryURI, queryData, method); }
		protected void SetParameter(string QueryURI, NetRecive.NetReciveData queryData, NetDispatcher.eHTTPMethodType method) { Init(QueryURI, queryData, method); }
		protected void setTemplate(string QueryURI, NetRecive.NetReciveData queryData, NetDispatcher.eHTTPMethodType method) { Init(QueryURI, queryData, method); }
		protected void BuildURL(string QueryURI, NetRecive.NetReciveData queryData, NetDispatcher.eHTTPMethodType method) { Init(QueryURI, queryData, method); }
		protected void Initialize(string QueryURI, NetRecive.NetReciveData queryData, NetDispatcher.eHTTPMethodType method) { Init(QueryURI, queryData, method); }

		public void PrintQueryData(bool isOnline)
		{
			_PrintQueryData(isOnline);
		}
	}
}
