using System.Text;
using LitJson;
using UnityEngine;

namespace NetRecive
{	
	/// <summary>
	/// Net recive data.
	/// </summary>
	public class NetReciveData : HTTP_Data
	{
		/// <summary>
		/// These names are used, through ToString, as the JSON keys read below.
		/// </summary>
		public enum eDefaultType
		{
			success,
			errorCode,
			token,
		}
		private bool __isPrintPacketLog = true;
		protected bool isCheckNullJson = true;
		protected bool _checkStatus = true;
		protected bool _isTranslate = true;
		
		
		public NetReciveData()
		{
		}
		
		/// <summary>
		/// Sets the content from a JSON object.
		/// </summary>
		/// <returns>Always <c>true</c>.</returns>
		/// <param name="jo">JSON object.</param>
		public override bool SetContent (JSONObject jo)
		{
			base.SetContent(jo);
			
			// Keeps the raw object so it can be logged, in addition to whatever the base class
			// parses.
			this.jsonData = jo;

			return true;
		}
		
		/// <summary>
		/// A key counts as present whenever Get returns non-null.
		/// </summary>
		protected bool _IsContain(JSONObject jdata, string value)
		{
			
			object checkData = jdata.Get(value);
			if (checkData == null) {
				 return false;
			}
			
			return true;
		}

		protected bool IsExist(JSONObject jdata, string value)
		{
			return _IsContain(jdata, value);
		}
		
		public bool isSuccess
		{
			// The getters read the parsed content, so they are meaningful only after SetContent.
			get { return _getBoolData(eDefaultType.success.ToString()); }
		}
		
		public string errorCode
		{
			get { return _getStringData(eDefaultType.errorCode.ToString()); }
		}

		public long token
		{
			get { return _getLongData(eDefaultType.token.ToString()); }
		}
		
		
		/// <summary>
		/// printr the recive data.
		/// </summary>
		public void _PrintReciveData ()
		{
			// Nothing is logged before content is set.
			if (jsonData != null) {
				if (Glocalization.instance.spec.isDebugLog) {
					Debug.Log("[ReciveData][" + ToString() + "] : " + jsonData.ToString());
				}
				
				if (Glocalization.instance.spec.isTestLogFile) {
					StringBuilder builder = new StringBuilder();
					builder.Append("[Recive][");
					builder.Append(ToString());
					builder.Append("] : ");
					builder.Append(jsonData.ToString());
					LogFile.instance.WriteLog(builder.ToString());
				}
			}
		}
		
		/// <summary>
		/// Gets or sets whether the packet log is printed.
		/// </summary>
		/// <value>The print packet log flag.</value>
		public bool isPrintPacketLog
		{
			set { __isPrintPacketLog = value; }
			get { return __isPrintPacketLog; }
		}
		
		public void PrintReciveData()
		{
			_PrintReciveData();
		}
	}
}
