/*
 * Fills one rank row. It downloads a profile image into a new Unlit/Texture material, sets the car
 * icon from the car's own atlas, toggles a long-name label and maps grade codes to sprite pairs.
 * Awake activates the system-font name label and makes the plain nickName label transparent, so
 * names are shown through the system font.
 */
using UnityEngine;
using System.Collections;
using static CRSystem;

public class ChangeRankUnit : MonoBehaviour
{
	public UILabel nickName;
	public UILabel score;
	public UILabel rank;
	public UILabel scoreSubject;
	public UISprite carIcon;
	
	public UISprite gradeRank;
	public UISprite gradePercent;
	public UITexture kakaoImage;
	public UISysFontLabel sysFontNameLabel;
	
	public GameObject m_LongNameLabel;

	public RankData rankData;

	void Awake()
	{
		NGUITools.SetActive(sysFontNameLabel.gameObject, true);
		nickName.alpha = 0.0f;
	}

	public void LoadProfileImage(string url)
	{
		StartCoroutine( LoadingProfileImage (url));
		
	}
	
	IEnumerator LoadingProfileImage(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null)
		{
			// A fresh material is created for each successful download; on a WWW error the image
			// is left unchanged.
			Material mat = new Material( Shader.Find("Unlit/Texture"));
			mat.mainTexture = www.texture;
			kakaoImage.material =  mat;
		}
	}

	public void SetLongNameLabel(bool _isVisible)
	{
		NGUITools.SetActive(m_LongNameLabel, _isVisible);
	}

	public void SetCarIcon( CarDynamicData carData, eCarClassType classType )
	{
		if ( carData == null )
		{
			// A null car hides the icon through alpha rather than deactivating it, so a later call
			// can show it again.
			carIcon.alpha = 0.0f;
			return;
		}
		
		carIcon.alpha = 1.0f;
		System.Text.StringBuilder temp = new System.Text.StringBuilder();
		temp.Append(carData.carName);
		temp.Append("_");
		// The sprite name is the car name, an underscore and the class enum's member name.
		temp.Append(classType);
		
		SetAtlasCarIcon(carData);
		carIcon.spriteName = temp.ToString();
	}

	private void SetAtlasCarIcon(CarDynamicData carData)
	{
		// The atlas name is passed as both the bundle name and the asset name.
		carIcon.atlas = AssetBundleManager.instance.GetResourceUIAtlas(carData.carIconAtlasName, carData.carIconAtlasName);
	}

	public void SetGrade(string grade)
	{
		if(gradeRank != null && gradePercent != null)
		{
			// "000" hides both grade sprites; a string matching none of the four codes leaves
			// their active state and sprite names as they were.
			if(grade == "000")
			{
				NGUITools.SetActive(gradeRank.gameObject, false);
				NGUITools.SetActive(gradePercent.gameObject, false);
			}
			else if(grade == "001")
			{
				NGUITools.SetActive(gradeRank.gameObject, true);
				NGUITools.SetActive(gradePercent.gameObject, true);
				gradeRank.spriteName = "PTgrandprix0";
				gradePercent.spriteName = "PTgrandprix00";
			}
			else if(grade == "002")
			{
				NGUITools.SetActive(gradeRank.gameObject, true);
				NGUITools.SetActive(gradePercent.gameObject, true);
				gradeRank.spriteName = "PTgrandprix1";
				gradePercent.spriteName = "PTgrandprix11";
			}
			else if(grade == "003")
			{
				NGUITools.SetActive(gradeRank.gameObject, true);
				NGUITools.SetActive(gradePercent.gameObject, true);
				gradeRank.spriteName = "PTgrandprix2";
				gradePercent.spriteName = "PTgrandprix22";
			}
				// Scale and position are applied for every grade string, including "000" and
				// unknown codes, whenever both sprites exist.
				gradeRank.transform.localScale = new Vector3(54, 68, 1);
				gradePercent.transform.localScale = new Vector3(104, 26, 1);
				
				gradeRank.transform.localPosition = new Vector3(236, 12, -10);
				gradePercent.transform.localPosition = new Vector3(156, 27, -10);
		}
	}
}
