/*
 * Builds the reward product list. For each entry in the server data, up to the first 30, it
 * instantiates a product row under this object and fills it through
 * GlobalRankingProductListUnit.SetUnitItem. It then asks the attached UIGrid to lay the rows out.
 */
using System;
using UnityEngine;

public class GlobalRankingProductList : MonoBehaviour
{
	public GameObject productUnit;
	public UIGrid gridComponent;

	public GlobalRankingProductList()
	{
	}

	public void Init(NetRecive.GlobalRankingProductList serverData)
	{
		// A null sequence leaves the list empty and the grid untouched.
		if (serverData.rankRewardSeq == null)
		{
			return;
		}
		for (int i = 0; i < serverData.rankRewardSeq.Length; i++)
		{
			if (i >= 30)
			{
				break;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(this.productUnit) as GameObject;
			Transform transform = gameObject.transform;
			transform.parent = base.transform;
			transform.localScale = Vector3.one;
			transform.localPosition = new Vector3(0f, 0f, -100f);
			bool isGet = serverData.isGetRanking(i);
			string productName = serverData.rewardName(i);
			long seq = serverData.productSeq(i);
			string url = serverData.TBar(i);
			string getDate = serverData.rewardRegistDate(i);
			int productType = serverData.rewardType(i);
			gameObject.GetComponent<GlobalRankingProductListUnit>().SetUnitItem(productType, isGet, productName, url, seq, getDate);
		}
		this.gridComponent.repositionNow = true;
	}
}
