/*
 * Fetches server-side switches for events, discounts and feature toggles and exposes them as typed
 * properties. Build writes only an empty JSON object, so, unlike the other queries in this set, no
 * token or account sequence is sent. The reply constructor sets _isTranslate to false before any
 * data is read. Flags and numbers come from top-level keys, while the feature array holds entries
 * whose featureName and isEnable are read by index. The lowercase properties at the end return the
 * same values under other names, and three of them read keys not listed in eType.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	//서버 이벤트 컨트롤
    public class ServerEventControl : NetQueryData
    {
        public ServerEventControl()
        {
            OnSetUp("/setting/control/", new NetRecive.ServerEventControl(), eHTTPMethodType.POST);
		}

		public void Build()
		{
			writer.WriteObjectStart();
			writer.WriteObjectEnd();
	    }
		public void ServerEventControlQuery() { Build(); }
	}
}

namespace NetRecive
{
	//서버 이벤트 컨트롤 모드
	public class ServerEventControl : NetReciveData
	{
		public ServerEventControl()
		{
			_isTranslate = false;
		}

		/// <summary>
		/// feature is the key of the array returned by serverControlList, featureName and isEnable
		/// are keys inside its entries, and the rest are top-level keys.
		/// </summary>
		public enum eType
		{
			isRewardStart,
			isPointUseStart,
			chanceFirstTrophy,
			chanceRetryTrophy,
			AddCarViewFlag,
			pushTime,
			goldPlusEvent,

			feature,
			featureName,
			isEnable,

			isDiscountTrophy,
			isDiscountGold,
			isDiscountTire,

			Count
		}

		public JSONObject[] serverControlList
		{
			get { return jsonData.GetJSONArray(eType.feature.ToString()); }
		}
		public bool AddCarViewFlag
		{
			get { return jsonData.GetBoolean(eType.AddCarViewFlag.ToString()); }
		}
        
        
        public bool IsRewardStart
        {
            get { return jsonData.GetBoolean(eType.isRewardStart.ToString()); }
        }        
        
        public bool IsPointUseStart
		{
            get { return jsonData.GetBoolean(eType.isPointUseStart.ToString()); }
        }
        
        public int ChanceFirstTrophy
        {
            get { return jsonData.GetInt(eType.chanceFirstTrophy.ToString()); }
        }        
        
        public int ChanceRetryTrophy
		{
            get { return jsonData.GetInt(eType.chanceRetryTrophy.ToString()); }
        }
        
        public int PushTime
        {
            get { return jsonData.GetInt(eType.pushTime.ToString()); }
        }
        
        public int GoldPlusEvent
		{
			get { return jsonData.GetInt(eType.goldPlusEvent.ToString()); }
		}
		
		public bool DiscountTrophy
		{
			get { return jsonData.GetBoolean(eType.isDiscountTrophy.ToString()); }
		}

		public bool DiscountGold
		{
			get { return jsonData.GetBoolean(eType.isDiscountGold.ToString()); }
		}
		
		public bool DiscountTire
		{
			get { return jsonData.GetBoolean(eType.isDiscountTire.ToString()); }
		}

		/// <summary>
		/// An index at or past the list length returns an empty string after CheckArrayIndex logs a
		/// warning.
		/// </summary>
		public string controllistFeatureName( int index)
		{
			if (!CheckArrayIndex(index)) return string.Empty;
        
			return serverControlList[index].GetString(eType.featureName.ToString());
		}
		
		public bool controllistIsEnable( int _index)
		{
			return serverControlList[_index].GetBoolean( eType.isEnable.ToString());
		}
		
		
		/// <summary>
		/// Compares the index only against serverControlList.Length, re-reading the array from
		/// jsonData on each call.
		/// </summary>
		protected bool CheckArrayIndex( int index)
		{
			if (serverControlList.Length <= index)
			{
				UnityEngine.Debug.LogWarning("serverControlList index");
				return false;
			}
			
			return true;
		}
		public int gotyaTrophyCost { get { return ChanceFirstTrophy; } }
		public int gotyaRetryTrophyCost { get { return ChanceRetryTrophy; } }
		/// <summary>
		/// isTradeCarEvent, oilDisCountRate and eventRate read literal keys directly instead of
		/// going through eType.
		/// </summary>
		public bool isTradeCarEvent { get { return jsonData.GetBoolean("isTradeCarEvent"); } }
		public bool isPointGotyaEvent { get { return IsPointUseStart; } }
		public bool isTrophyBonusEvent { get { return DiscountTrophy; } }
		public bool isGoldBonusEvent { get { return DiscountGold; } }
		public bool isTireBonusEvent { get { return DiscountTire; } }
		public int oilDisCountRate { get { return jsonData.GetInt("oilDisCountRate"); } }
		public int eventRate { get { return jsonData.GetInt("eventRate"); } }
		public int pushTime { get { return PushTime; } }
		public string GetServerControlName(int index) { return controllistFeatureName(index); }
		public bool GetServerControlEnable(int index) { return controllistIsEnable(index); }
	}
}
