/*
 * Reads the roulette prize list returned for NetQuery.GlobalRankingProductList. Each Get method
 * checks its position against productList, then reads one field from that element keyed by the
 * eType member's name. Out-of-range positions log a warning and give an empty string, false, -1 or
 * 0, depending on the type. The lower-case methods and the members at the end are other names for
 * these values.
 */
using UnityEngine;


namespace NetRecive
{
	public class GlobalRankingProductList : NetReciveData
	{
		public enum eType
		{
			productList,			// JSONArray	商品リスト
			imgUrl,					// String	画像URL
			productName,			// String	景品名
			productGetDate,			// String	景品獲得日時
			isAgree,				// Boolean	景品獲得同意有無
			productType,			// int		景品種別
			rouletteResultSeq,		// long		ルーレット実行結果シーケンス
			Count,
		}

		public JSONObject[] productList
		{
			get
			{
				return jsonData.GetJSONArray(eType.productList.ToString());
			}
		}

		public string GetImgUrl(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			return productList[index].GetString(eType.imgUrl.ToString());
		}

		public string GetProductName(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			return productList[index].GetString(eType.productName.ToString());
		}

		public string GetProductGetDate(int index)
		{
			if (!validIndex(index))
			{
				return string.Empty;
			}

			return productList[index].GetString(eType.productGetDate.ToString());
		}

		public bool GetIsAgree(int index)
		{
			if (!validIndex(index))
			{
				return false;
			}

			return productList[index].GetBoolean(eType.isAgree.ToString());
		}

		public int GetProductType(int index)
		{
			if (!validIndex(index))
			{
				return -1;
			}

			return productList[index].GetInt(eType.productType.ToString());
		}

		/// <summary>
		/// The sequence is read with GetLong because eType declares it long. A bad index returns 0
		/// here, not -1.
		/// </summary>
		public long GetRouletteResultSeq(int index)
		{
			if (!validIndex(index))
			{
				return 0;
			}

			return productList[index].GetLong(eType.rouletteResultSeq.ToString());
		}


		protected bool validIndex(int index)
		{
			if (productList.Length <= index)
			{
				Debug.LogWarning("invelid index");
				return false;
			}

			return true;
		}

		public string imgUrl(int index) {
			
			string temp = GetImgUrl (index);

			return temp;
		}
		public string productName(int index) {
			
			string temp = GetProductName (index);

			return temp;
		}
		public string productGetDate(int index) {

			string temp = GetProductGetDate (index);

			return temp;
		}

		/// <summary>
		/// The alias names do not match their targets. rankRewardSeq is the whole productList,
		/// isGetRanking returns isAgree, and productSeq returns the roulette result sequence. TBar
		/// returns the image URL, rewardRegistDate the product date and rewardType the product
		/// type.
		/// </summary>
		public JSONObject[] rankRewardSeq { get { return productList; } }
		public bool isGetRanking(int index) { return GetIsAgree(index); }
		public string rewardName(int index) { return GetProductName(index); }
		public long productSeq(int index) { return GetRouletteResultSeq(index); }
		public string TBar(int index) { return GetImgUrl(index); }
		public string rewardRegistDate(int index) { return GetProductGetDate(index); }
		public int rewardType(int index) { return GetProductType(index); }
	}
}
