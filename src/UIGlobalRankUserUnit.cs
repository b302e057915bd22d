/*
 * Displays one user's ranking row. Init stores the user data and move type. UpdateUIAll then draws
 * score and rank as numeric sprites, the car icon from its atlas and the frame colour for the move
 * type, and shows either the name with a picture or a private-user text. Downloaded pictures are
 * stored on the user data, so a later refresh for the same user reuses the texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGlobalRankUserUnit : MonoBehaviour
{
	public enum eLabels
	{
		Name,
		MaxCount
	}

	public enum eSprites
	{
		CarIcon,
		RankingFrame,
		MaxCount
	}

	public UILabel[] LabelArray;

	public UISprite[] SpriteArray;

	public UITexture userPicture;

	public UISprite unitBoard;

	public SortNumericSprite scoreSprite;

	public SortNumericSprite rankSprite;

	private GlobalRankingUserData m_Rankingdata;

	private GlobalRankingDefine.eMoveClassType m_MoveClassType;

	public GameObject GradeFrame;

	public void Init(GlobalRankingUserData data, GlobalRankingDefine.eMoveClassType eMyClassType)
	{
		this.m_Rankingdata = data;
		this.m_MoveClassType = eMyClassType;
	}

	public void UpdateUIAll()
	{
		this.scoreSprite.SetNumericSprite(this.m_Rankingdata.m_Score);
		this.rankSprite.SetNumericSprite(this.m_Rankingdata.m_Rank);
		this.SetCarIcon(this.m_Rankingdata.m_CarIndex, this.m_Rankingdata.m_eCarClass);
		this.SetIconFrameColor(this.m_MoveClassType);
		// Other users who have not agreed to privacy get only the private label and no picture;
		// the player's own row shows its name either way.
		if (!this.m_Rankingdata.m_IsAgreementPrivacy && !this.m_Rankingdata.m_IsMe)
		{
			this.LabelArray[0].text = Localization.instance.Get("GlobalRanking_InfoPrivateUser");
		}
		else
		{
			this.LabelArray[0].text = this.m_Rankingdata.m_UserName;
			base.StartCoroutine(this.SetUserPicture(this.m_Rankingdata));
		}
		if (this.m_Rankingdata.m_IsMe)
		{
			this.unitBoard.spriteName = "PTRanking0";
		}
	}

	public void SetIconFrameColor(GlobalRankingDefine.eMoveClassType eMoveClassType)
	{
		UISlicedSprite componentInChildren = this.GradeFrame.GetComponentInChildren<UISlicedSprite>();
		switch (eMoveClassType)
		{
		case GlobalRankingDefine.eMoveClassType.UpgadeUser:
			componentInChildren.color = new Color(255f, 255f, 0f);
			break;
		case GlobalRankingDefine.eMoveClassType.DegradeUser:
			componentInChildren.color = new Color(255f, 0f, 0f);
			break;
		case GlobalRankingDefine.eMoveClassType.NormalUser:
			// Normal users hide the frame through zero alpha; any other value, such as MaxCount,
			// leaves the frame unchanged.
			componentInChildren.alpha = 0f;
			break;
		}
	}

	public void SetCarIcon(int carIndex, CRSystem.eCarClassType eCarClass)
	{
		// An index of -1 shows a placeholder icon and skips the car data and atlas lookup.
		if (carIndex == -1)
		{
			this.SpriteArray[0].spriteName = "question_car";
			return;
		}
		CarDynamicData carDataByIndex = CarInfoManager.instance.GetCarDataByIndex(carIndex);
		this.SetAtlasCarIcon(carDataByIndex);
		// The sprite name joins the car name and the class enum name, so the atlas needs one
		// sprite for each car and class pair.
		this.SpriteArray[0].spriteName = carDataByIndex.carName + "_" + eCarClass.ToString();
	}

	private void SetAtlasCarIcon(CarDynamicData carData)
	{
		this.SpriteArray[0].atlas = AssetBundleManager.instance.GetResourceUIAtlas(carData.carIconAtlasName, carData.carIconAtlasName);
	}

	private IEnumerator SetUserPicture(GlobalRankingUserData data)
	{
		if (!string.IsNullOrEmpty(data.m_picURL))
		{
			if (data.m_IsAgreementPrivacy)
			{
				if (data.m_Picture != null)
				{
					Material mat1 = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
					mat1.mainTexture = data.m_Picture;
					this.userPicture.material = mat1;
				}
				else
				{
					WWW www = new WWW(data.m_picURL);
					yield return www;
					// On a download error the picture stays unchanged and nothing is stored, so
					// the next refresh downloads again.
					if (www.error == null)
					{
						Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
						data.m_Picture = www.texture;
						mat.mainTexture = data.m_Picture;
						this.userPicture.material = mat;
					}
				}
			}
		}
		yield break;
	}
}
