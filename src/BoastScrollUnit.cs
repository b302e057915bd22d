/*
 * One row of the boast ranking list, bound to a `CRSystem.RankData`. `Init` copies the row's data
 * through property setters, and each setter pushes a value to its widget. `Init` also starts a
 * picture download and refreshes the boast button and grade badges. Pressing the boast button asks
 * for confirmation. Confirming sends a message to that friend, then marks the row so it cannot be
 * boasted to again.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class BoastScrollUnit : MonoBehaviour {

	public UISprite CarIcon_Sprite;
	public UISprite Class_Sprite;
	public UISprite BoastSendButton_Sprite;
	public UISprite grandPrixRank_Sprite;
	public UISprite grandPrixPercent_Sprite;

	public SortNumericSprite RankNum_Numeric;
	public SortNumericSprite Score_Numeric;
	public UILabel Name_Label;
	public UILabel NoScore_Label;
	public UITexture userPicture_Texture;
	public UIButton BoastSend_Button;
	public UISysFontLabel sysFontNameLabel;
	
	Vector3 defIconLocalScale;
	Material defPictureMaterial;


	//스크롤에 들어가는 유저정보.
	public CRSystem.RankData rankData;



	bool _isMe = false;
	public bool isMe
	{
		get { return _isMe; }
		set { _isMe = value;	}
	}
	public int carNo
	{
		// The setter writes the car number and then rebuilds the icon at once.
		get { return rankData.carNo; }
		set
		{
			rankData.carNo = value;
			SetCarIcon();
		}
	}
	
	public string userName
	{
		get { return rankData.nickname; }
		set { rankData.nickname = value;
			sysFontNameLabel.Text = rankData.nickname;
		}
	}
	public string userId
	{
		get { return rankData.userId; }
		set { rankData.userId = value;
		}
	}
	public bool boastReject
	{
		get { return rankData.boastReject; }
		set { rankData.boastReject = value;
		}
	}
	public int score
	{
		// A zero score hides the car icon and score digits and shows a text label instead:
		// "SleepCar" for dormant users, otherwise "ReadyForDrive". Time attack scores are drawn as
		// a time, others as a plain number.
		get { return rankData.score; }
		set { rankData.score = value;
			if(rankData.score == 0)
			{
				if(CarIcon_Sprite)
				{
					CarIcon_Sprite.alpha = 0;
				}
				NoScore_Label.enabled = true;
				if(rankData.isDormancy)
				{
					NoScore_Label.text = Localization.instance.Get("SleepCar");
				}
				else
				{
					NoScore_Label.text = Localization.instance.Get("ReadyForDrive");
				}
				NGUITools.SetActive(Score_Numeric.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(Score_Numeric.gameObject, true);
				
				if(CRSystem.instance.curPlayLevel != CRSystem.ePlayLevel.TimeAttack)
				{
					Score_Numeric.SetNumericSprite(rankData.score);
				}
				else if(CRSystem.instance.curPlayLevel == CRSystem.ePlayLevel.TimeAttack)
				{
					Score_Numeric.SetDateTimeSprite(rankData.score);
				}
				NoScore_Label.enabled = false;
			}
		}
	}
	void Awake()
	{
		//SysFontは先に翻訳を完了させたいのでAwake
		NGUITools.SetActive(sysFontNameLabel.gameObject, true);
		// Saved so the unknown-car icon and the picture can go back to their defaults when the row
		// is reused for other data.
		defIconLocalScale = CarIcon_Sprite.transform.localScale;
		defPictureMaterial = userPicture_Texture.material;
	}
	public void SetCarIcon()
	{
		//-1をnullのように扱う
		if(rankData.carNo == -1)
		{
			// A car number of -1 only hides the icon.
			CarIcon_Sprite.alpha = 0;
			return;
		}
		
		
		CarDynamicData dynamicData = CarInfoManager.instance.GetCarDataByIndex(rankData.carNo);
		if(dynamicData == null)
		{
			// An unknown car number shows the "question_car" sprite at the default scale and
			// leaves the icon alpha unchanged.
			SetAtlasCarIcon("Atlas_CarIcon");
			CarIcon_Sprite.transform.localScale = defIconLocalScale;
			CarIcon_Sprite.spriteName = "question_car";
			return;
		}

		CarIcon_Sprite.alpha = 1;
		StringBuilder carIconSB = new StringBuilder();
		carIconSB.Append(dynamicData.carName);
		carIconSB.Append("_");
		carIconSB.Append(rankData.carClass.ToString());
		SetAtlasCarIcon(dynamicData.carIconAtlasName);
		
		UIAtlas.Sprite spr = CarIcon_Sprite.atlas.GetSprite(carIconSB.ToString());
		// The icon sprite name is the car name and class joined by an underscore, and the icon is
		// scaled to 60% of that sprite's outer size.
		CarIcon_Sprite.transform.localScale = new Vector3(spr.outer.width * 0.6f, spr.outer.height * 0.6f, 1.0f);
		CarIcon_Sprite.spriteName = carIconSB.ToString();
	}
	void SetAtlasCarIcon(string atlasName)
	{
		CarIcon_Sprite.atlas
			= AssetBundleManager.instance.GetResourceUIAtlas(atlasName, atlasName);
	}
	
	int _rankNum = 0;
	public int rankNum
	{
		get { return _rankNum; }
		set { _rankNum = value;
			RankNum_Numeric.SetNumericSprite(rankNum);
		}
	}

	//Network Message를 받으면 업데이트!.
	public void Init(CRSystem.RankData data) {
		// The same data object is ignored. Setter order matters: `score` runs after `carNo`, so a
		// zero score hides the icon that `SetCarIcon` just made visible.
		if(rankData == data) return;		//UI 갱신이 안되는 오류로 upd.

		rankData = data;
		isMe = data.isMe;
		rankNum = data.rank;
		userName = data.nickname;
		userId = data.userId;
		carNo = data.carNo;
		score = data.score;
		StartCoroutine(SetUserPicture(rankData));
		EnableCurrentBoast();
		SetBoastReject(rankData.boastReject);
		SetGrade();
	}

	IEnumerator SetUserPicture(CRSystem.RankData data)
	{
		// Resets to the default material first, so a reused row never keeps the previous user's
		// picture.
		userPicture_Texture.material = defPictureMaterial;
		if(!string.IsNullOrEmpty(data.imageUrl))
		{
			// The picture is kept only if the download reports no error; otherwise the default
			// texture remains.
			WWW www = new WWW(data.imageUrl);
			yield return www;
			
			// The `rankData == data` check drops a download that finishes after the row has been
			// recycled to other data.
			if(www.error == null && rankData == data)
			{
				Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
				mat.mainTexture = www.texture;
				userPicture_Texture.material = mat;
			}
		}
	}

	public void EnableCurrentBoast() {
		NGUITools.SetActive(BoastSend_Button.gameObject, true);
		if(rankData.currentBoastReject
			|| rankData.messagageBlock
			|| rankData.isDummy)
		{
			// The button is disabled after a boast has been sent, while messages are blocked, or
			// for dummy entries.
			BoastSend_Button.isEnabled = false;
		}
		else
		{
			BoastSend_Button.isEnabled = true;
		}
	}

	public void SetBoastReject(bool boastFlag)
	{
		if(boastFlag
			|| rankData.messagageBlock)
		{
			BoastSendButton_Sprite.spriteName = "boast_impossible";
		}
		else
		{
			BoastSendButton_Sprite.spriteName = "boast_possible";
		}
	}
	
	public void SetGrade()
	{
		if(grandPrixRank_Sprite != null && grandPrixPercent_Sprite != null)
		{
			// Grades "001" to "003" each show a pair of badge sprites, "000" hides both, and any
			// other grade leaves the badges as they were.
			if(rankData.grade == "000")
			{
				NGUITools.SetActive(grandPrixRank_Sprite.gameObject, false);
				NGUITools.SetActive(grandPrixPercent_Sprite.gameObject, false);
			}
			else if(rankData.grade == "001")
			{
				NGUITools.SetActive(grandPrixRank_Sprite.gameObject, true);
				NGUITools.SetActive(grandPrixPercent_Sprite.gameObject, true);
				grandPrixRank_Sprite.spriteName = "PTgrandprix0";
				grandPrixPercent_Sprite.spriteName = "PTgrandprix00";
			}
			else if(rankData.grade == "002")
			{
				NGUITools.SetActive(grandPrixRank_Sprite.gameObject, true);
				NGUITools.SetActive(grandPrixPercent_Sprite.gameObject, true);
				grandPrixRank_Sprite.spriteName = "PTgrandprix1";
				grandPrixPercent_Sprite.spriteName = "PTgrandprix11";
			}
			else if(rankData.grade == "003")
			{
				NGUITools.SetActive(grandPrixRank_Sprite.gameObject, true);
				NGUITools.SetActive(grandPrixPercent_Sprite.gameObject, true);
				grandPrixRank_Sprite.spriteName = "PTgrandprix2";
				grandPrixPercent_Sprite.spriteName = "PTgrandprix22";
			}
		}
	}
	
	void OnBoast()
	{
		if(rankData.messagageBlock)
		{
			if(Glocalization.instance.spec.isDebugLog) {
				Debug.Log("OnBoast() rankData.messagageBlock is true");
			}
			//(メッセージ禁止を受けているユーザーは通信リクエスト叩いて無視することさえできないので)直接ブロークンシンボルにしてあげれば確実です
			BoastSend_Button.isEnabled = false;
			//テーブルに結果書いたフラグも立てちゃおう
			rankData.currentBoastReject = true;
			return;
		}
		if(OfflineManager.instance.isDisconnectNetWork) {
			OfflineManager.instance.DisConnectPop();
			return;
		}
		Vector3 popupPos = new Vector3(0, 0, -250.0f);
		// On Yes, the popup calls `OnBoastOk` on this row's game object.
		PopUp.Create(popupPos, PopUp.eStyle.YesNo, gameObject, "OnBoastOk", string.Empty,
									    "SendBoast", rankData.nickname);
	}
	
	void OnBoastOk() {
		string msg = null;
		if(CRSystem.instance.curPlayLevel != CRSystem.ePlayLevel.TimeAttack) {
			// The header is a localized random boast template. Its slots are filled with the
			// player's own nickname and either the converted score or, in time attack, the time
			// string.
			string headerMsg = Localization.instance.Get(ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.Boast));
			msg = string.Format(headerMsg, SocialPlatformDataBase.instance.userData.nickName, CRSystem.instance.GetConvScore(Player.instance.playLevel));
		} else if(CRSystem.instance.curPlayLevel == CRSystem.ePlayLevel.TimeAttack) {
			string headerMsg = Localization.instance.Get(ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.TimeAttackBoast));
			msg = string.Format(headerMsg, SocialPlatformDataBase.instance.userData.nickName, TimeAttackRankingDataBase.instance.GetTimeToString(Player.instance.playLevel));
		}
		
		SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData(rankData.userId);
		SocialPlatformData.SendMessageData sendData = SocialPlatformFactory.instance.CreateSendMessageData(msg, friendData);

		//native Apprication side
		SocialPlatform.instance.SendMessage(null, sendData);

		// Marks the row as sent and disables the button, so a second boast cannot be sent while
		// this data stays bound.
		rankData.currentBoastReject = true;
		BoastSend_Button.isEnabled = false;
		PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "BoastComplete");
		Generic_HTTP_Log.SendBoast(this.userId);
	}
}
