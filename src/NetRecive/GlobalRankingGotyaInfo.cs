/*
 * Reads the ladder roulette reply. It holds two arrays: productTypeList, read through
 * GetRouletteType and GetDeductPoint and guarded by CheckList, and productList, read by the
 * product getters and guarded by CheckListProd. On a rejected index, int getters return -1 and
 * string getters return string.Empty. isOutPutConsoleLog maps onto the base isPrintPacketLog flag,
 * and the other members at the end are aliases.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingGotyaInfo : NetReciveData
	{
		public enum eType
		{
			productTypeList,		//プロダクトタイプリスト
			rouletteType,			//ガシャ種別
			deductPoint,			//消費ポイント
			productList,			//プロダクトリスト
			productNo,				//プロダクト番号
			productName,			//プロダクト名
			productRouletteType,	//プロダクトあたり種別
			productType,			//プロダクト種類
			imgUrl,					//プロダクト画像URL
			remainProductCount,		//プロダクト残数
			Count,
		};

		public GlobalRankingGotyaInfo()
		{
		}

		//ガシャ情報
		public JSONObject[] productTypeList
		{
			get { return jsonData.GetJSONArray(eType.productTypeList.ToString()); }
		}

		/// <summary>
		/// Returns -1 on a rejected index. For 2 type entries, index 2 gives -1 and logs a warning.
		/// </summary>
		public int GetRouletteType(int index)
		{
			if (!CheckList(index)) return -1;
			return productTypeList[index].GetInt(eType.rouletteType.ToString());
		}
		public int GetDeductPoint(int index)
		{
			if (!CheckList(index)) return -1;
			return productTypeList[index].GetInt(eType.deductPoint.ToString());
		}

		//プロダクトリスト
		public JSONObject[] productList
		{
			get { return jsonData.GetJSONArray(eType.productList.ToString()); }
		}

		public int GetProductNo(int index)
		{
			if (!CheckListProd(index)) return -1;
			return productList[index].GetInt(eType.productNo.ToString());
		}
		public string GetProductName(int index)
		{
			if (!CheckListProd(index)) return string.Empty;
			return productList[index].GetString(eType.productName.ToString());
		}
		/// <summary>
		/// Reads the "rouletteType" key from a productList entry, the same key name GetRouletteType
		/// reads from productTypeList entries.
		/// </summary>
		public int GetProductRouletteType(int index)
		{
			if (!CheckListProd(index)) return -1;
			return productList[index].GetInt(eType.rouletteType.ToString());
		}

		public int GetProductType(int index)
		{
			if (!CheckListProd(index)) return -1;
			return productList[index].GetInt(eType.productType.ToString());
		}
		public string GetImgUrl(int index)
		{
			if (!CheckListProd(index)) return string.Empty;
			return productList[index].GetString(eType.imgUrl.ToString());
		}
		public int GetRemainProductCount(int index)
		{
			if (!CheckListProd(index)) return -1;
			return productList[index].GetInt(eType.remainProductCount.ToString());
		}

		/// <summary>
		/// Checks only against the length of productTypeList. An index at or past that length logs
		/// a warning and returns false.
		/// </summary>
		protected bool CheckList(int index)
		{
			if (productTypeList.Length <= index)
			{
				Debug.LogWarning("invelid index");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Same as CheckList but against productList, so the two arrays can have different lengths.
		/// </summary>
		protected bool CheckListProd(int index)
		{
			if (productList.Length <= index)
			{
				Debug.LogWarning("invelid index");
				return false;
			}
			return true;
		}

		public string productName(int index)
		{
			return GetProductName(index);
		}
		public string imgUrl(int index)
		{
			return GetImgUrl(index);
		}
		/// <summary>
		/// Proxies the base isPrintPacketLog flag. NetQuery.GlobalRankingGotyaInfo sets it to false
		/// when it creates this reader.
		/// </summary>
		public bool isOutPutConsoleLog { get { return isPrintPacketLog; } set { isPrintPacketLog = value; } }
		public JSONObject[] groupList { get { return productTypeList; } }
		/// <summary>
		/// GetProductCount returns the remaining stock of one product, not the number of products
		/// in the list.
		/// </summary>
		public int GetProductCount(int index) { return GetRemainProductCount(index); }
		public string GetProductImageUrl(int index) { return GetImgUrl(index); }
	}
}
