/*
 * Retrieves the rewards tied to finishing the tutorial. Build sends an empty root object with no
 * token or account fields, and the receiver reads the tutorialRewardInfo array, whose entries
 * carry presentCd, itemNo and presentQty. Each getter checks the index with CheckCount and returns
 * an empty string or 0 when it is past the end; the recv members forward to those getters.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{
	/// <summary>
	/// 튜토리얼 완료 시 치트키 (골드, 트로피, 죠르디)
	/// </summary>
	public class TutorialInfo : NetQueryData
	{
		public TutorialInfo()
		{
			SetParameter( "/event/tutorial/reward/info", new NetRecive.TutorialInfo() , eHTTPMethodType.POST );
		}
		
		public void Build()
		{			
			JsonData.WriteObjectStart();	
			JsonData.WriteObjectEnd();
		}	
		public void SetNo() { Build(); }
	}	
}



namespace NetRecive
{
	public class TutorialInfo : NetReciveData
	{		
		
		public enum eType
		{
			tutorialRewardInfo,
			presentCd,
			itemNo,
			presentQty,
			/// <summary>
			/// MAXCOUNT is never read as a key.
			/// </summary>
			MAXCOUNT,
		}	

		// ==================================================
		//	property.
		// ==================================================
		public JSONObject[] tutorialRewardInfo
		{
			get	{ return	jsonData.GetJSONArray( eType.tutorialRewardInfo.ToString() ); }
		}		
		// ==================================================
		//	api.
		// ==================================================
		/*
		 * 보상 타입
		 * 0) Gold
		 * 1) Trophy
		 * 2) ItemCode(죠르디)
		 * 
		 * */
		public string GetPresentCd( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return string.Empty;
						
			// The reward type comes back as a string, so callers compare it as text.
			return tutorialRewardInfo[a_index].GetString( eType.presentCd.ToString() );
		}
		/**
		 * 보상 치
		 * 
		 * */
		public int GetPresentQty( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return 0;

			return tutorialRewardInfo[a_index].GetInt( eType.presentQty.ToString() );
		}		
		
		/// <summary>
		/// 아이템번호.
		/// 아이템코드가 2(죠르디) 타입인 경우 중복하여 표기한다.
		/// </summary>
		/// <returns>The item no.</returns>
		/// <param name="a_index">A index.</param>
		public int GetItemNo( int a_index )
		{
			if( CheckCount( a_index ) == false )
				return 0;

			return tutorialRewardInfo[a_index].GetInt( eType.itemNo.ToString() );
		}

		/// <summary>
		/// Here the warning is logged only when the localization spec enables debug logging; false
		/// is returned either way.
		/// </summary>
		protected bool CheckCount( int a_index )
		{
			if( tutorialRewardInfo.Length <= a_index )
			{
				if( Glocalization.instance.spec.isDebugLog )
					Debug.LogWarning("can not match index");

				return false;
			}									

			return true;
		}

		public string presentCd( int a_index )
		{
			return GetPresentCd( a_index );
		}
		/// <summary>
		/// Exposes the same array as tutorialRewardInfo.
		/// </summary>
		public JSONObject[] recvItems { get { return tutorialRewardInfo; } }
		public int recvVal(int a_index) { return GetPresentQty(a_index); }
		public string recvType(int a_index) { return GetPresentCd(a_index); }
		public int recvItemNo(int a_index) { return GetItemNo(a_index); }
	}		
}
