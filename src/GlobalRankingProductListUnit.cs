/*
 * Fills one reward row. SetUnitItem writes the name and date labels, sets the claim button through
 * SetGetBtn, and starts a coroutine that downloads the gift image and applies it on a new
 * material. The button handler closes the parent popup and then calls CreateRealProductWebview.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlobalRankingProductListUnit : MonoBehaviour
{
	public enum eLabel
	{
		productName,
		buttonStateLabel,
		productGainDate,
		MaxCount
	}

	public enum eObjs
	{
		getProductBtn,
		MaxCount
	}

	public enum eSprites
	{
		buttonSprite,
		MaxCount
	}

	public UIGlobalRankingProDuctListPopup parentObj;

	public UILabel[] unitLabel;

	public UITexture giftTexture;

	public GameObject[] unitsObjs;

	public UISprite[] unitSprite;

	public GlobalRankingProductListUnit()
	{
	}

	public void SetUnitItem(int productType, bool isGet, string name, string textureURL, long productSeq, string getDate)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log(string.Concat(new object[]
			{
				"//////////---------------------------------------------- ",
				productType,
				" , ",
				isGet
			}));
		}
		this.unitLabel[0].text = name;
		// Keeps the first ten characters of the date string; a string shorter than ten makes
		// Substring throw ArgumentOutOfRangeException.
		string text = getDate.Substring(0, 10);
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log(text);
		}
		this.unitLabel[2].text = text;
		this.SetGetBtn(productType, isGet);
		base.StartCoroutine(this.LoadingProfileImage(textureURL));
	}

	private IEnumerator LoadingProfileImage(string url)
	{
		WWW www = new WWW(url);
		// The coroutine resumes only when the request has finished, so the material is built after
		// the response has arrived.
		yield return www;
		Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
		mat.mainTexture = www.texture;
		this.giftTexture.material = mat;
		yield break;
	}

	public void SetGetBtn(int productType, bool isGet)
	{
		string buttonText = string.Empty;
		// Only type 1 that is not yet received gets the blue, clickable button; every other
		// combination shows the grey received state with the collider off, so it cannot be tapped.
		if (productType == 1 && !isGet)
		{
			buttonText = Localization.instance.Get("GlobalRanking_Gotya_ProductReceive");
			this.unitSprite[0].spriteName = "BTMyCar0_blue";
			this.unitsObjs[0].collider.enabled = true;
		}
		else
		{
			buttonText = Localization.instance.Get("GlobalRanking_Gotya_ReceivedProduct");
			this.unitSprite[0].spriteName = "BTMyCar0_grey";
			this.unitsObjs[0].collider.enabled = false;
		}
		this.unitLabel[1].text = buttonText;
	}

	private void _OnGetProductBtn()
	{
		this.parentObj.OnExitResult();
		this.CreateRealProductWebview();
	}

	public void CreateRealProductWebview()
	{
	}
}
