/*
 * Drives one row of the time-attack ranking list and its tire and trophy gifting actions. Set
 * stores the row's ranking data and resets the profile picture, then UpdateUIAll redraws the car
 * icon, name, score, grade, rank class and gift buttons from that data and starts an asynchronous
 * picture download. Awake reads the content switches once, and those flags gate both buttons on
 * every later refresh. Button handlers open confirmation popups that pass this object and the name
 * of SendGiftOk or CanNotGiftOk, whose coroutines contact the server and then update the row's
 * shared rankData.
 */
using UnityEngine;
using System.Collections;
using static CRSystem;
using Cute;
using System.Collections.Generic;

public class TimeAttackRankScrollUnit : MonoBehaviour
{
	public UISprite grandPrixRank;
	public UISprite grandPrixPercent;
	public UISlicedSprite background_Sprite;
	public UISprite carIcon_Sprite;
	public UISprite tireGift_Sprite;
	public UISprite classMark_Sprite;
	public UIButton tireGiftButton;
	public UIButton sendTrophyButton;

	private int _index = 0;

	/// <summary>
	/// Every Update method reads rankData.m_rankData, and the isMe, canPresent and boastReject
	/// properties write straight into it.
	/// </summary>
	public TimeAttackRankingUserData rankData = default(TimeAttackRankingUserData);

	/// <summary>
	/// Copied in Set and used as the recipient when a tire is sent.
	/// </summary>
	long _accountSeq = 0;

	int _rankNum = 0;
	string _userName = default(string);

	public UITexture userPicture;
	public UILabel nameLabel;

	public UILabel noScoreLebel;
	public SortNumericSprite scoreSprite;
	public SortNumericSprite rankSprite;

	/// <summary>
	/// Captured in Awake so Set can put the placeholder back before a new user's picture arrives.
	/// </summary>
	private Material defMaterial;

	public GameObject m_AlphaControlGroup;
	protected UIWidget[] m_AlphaControlWidgetGroup;

	protected bool m_EnableTireContents = true;
	protected bool m_EnablePresentContents = true;
	protected bool m_IsInitUpdateUI = false;

	public int index
	{
		get { return _index; }
		set { _index = value; }
	}
	public bool isMe
	{
		get { return rankData.m_rankData.isMe; }
		set { rankData.m_rankData.isMe = value; }
	}
	public bool canPresent
	{
		get { return rankData.m_rankData.canPresent; }
		set { rankData.m_rankData.canPresent = value; }
	}
	public bool boastReject
	{
		get { return rankData.m_rankData.boastReject; }
		set { rankData.m_rankData.boastReject = value; }
	}
	public bool isInitUpdateUI
	{
		get { return m_IsInitUpdateUI; }
		set { m_IsInitUpdateUI = value; }
	}

	void Awake()
	{
		defMaterial = userPicture.material;

		m_EnableTireContents = ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SendTire);

		// Trophies are offered only when both sending and requesting presents are enabled.
		m_EnablePresentContents = ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SendPresent);
		m_EnablePresentContents &= ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.RequestPresent);
	}

	protected void UpdateFunctionUI()
	{
		UpdatePresentUI();
		UpdateTireUI();
	}

	// 表示更新
	public void UpdateUIAll()
	{
		UpdateCarIConUI();
		SetIconFrameColor();
		UpdateNickNameUI();
		UpdateScoreUI();
		UpdateGradeUI();
		UpdateRankingUI();
		UpdateFunctionUI();

		// The coroutine keeps the RankData it was started with and compares it with rankData once
		// the download ends.
		StartCoroutine(SetUserPicture(rankData.m_rankData));
	}

	protected void SetIconFrameColor()
	{
	}

	// カーアイコン更新
	protected void UpdateCarIConUI()
	{
		// Any one of three cases shows the question-mark icon: the car isn't found, carNo is -1,
		// or the user has no score.
		bool carAssetNoneFlg = false;

		CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex(rankData.m_rankData.carNo);
		if (carData == null)
		{
			carAssetNoneFlg = true;
		}
		if (rankData.m_rankData.carNo == -1)
		{
			carAssetNoneFlg = true;
		}
		if (rankData.m_rankData.score == 0)
		{
			carAssetNoneFlg = true;
		}

		if (carAssetNoneFlg)
		{
			carIcon_Sprite.atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_CarIcon", "Atlas_CarIcon");
			carIcon_Sprite.spriteName = "question_car";
		}
		else
		{
			// The sprite name is carName, an underscore, then the carClass text.
			System.Text.StringBuilder SpriteName = new System.Text.StringBuilder();
			SpriteName.Append(carData.carName);
			SpriteName.Append("_");
			SpriteName.Append(rankData.m_rankData.carClass.ToString());
			carIcon_Sprite.atlas = AssetBundleManager.instance.GetResourceUIAtlas(carData.carIconAtlasName, carData.carIconAtlasName);
			carIcon_Sprite.spriteName = SpriteName.ToString();
		}
	}

	// 差出人表示更新
	protected void UpdatePresentUI()
	{
		// The trophy button shows only on another real, non-dummy player's row, and only when
		// present contents are enabled.
		if (!isMe)
		{
			if (!rankData.m_rankData.isDummy)
			{
				if (m_EnablePresentContents)
				{
					NGUITools.SetActive(sendTrophyButton.gameObject, true);
				}
				else
				{
					NGUITools.SetActive(sendTrophyButton.gameObject, false);
				}
			}
			else
			{
				NGUITools.SetActive(sendTrophyButton.gameObject, false);
			}
		}
		else
		{
			NGUITools.SetActive(sendTrophyButton.gameObject, false);
		}
	}

	protected void UpdateTireUI()
	{
		// With tire contents off the button is hidden and none of the sprite states below are set.
		if (!m_EnableTireContents)
		{
			NGUITools.SetActive(tireGiftButton.gameObject, false);
			return;
		}

		if (isMe)
		{
			// On the player's own row the button stays enabled so reception can be toggled;
			// BTTire6 means tires are accepted and messages aren't blocked.
			tireGiftButton.isEnabled = true;
			if (rankData.m_rankData.canPresent && !rankData.m_rankData.messagageBlock)
			{
				tireGift_Sprite.spriteName = "BTTire6";
			}
			else
			{
				tireGift_Sprite.spriteName = "BTTire2";
			}
		}
		else
		{
			if (rankData.m_rankData.canPresent && !rankData.m_rankData.messagageBlock)
			{

				// Once a tire was sent to this user, BTTire1 is shown and the button is disabled
				// so it can't be sent twice.
				if (rankData.m_rankData.sentPresent)
				{
					tireGift_Sprite.spriteName = "BTTire1";
					tireGiftButton.isEnabled = false;
				}
				else
				{
					tireGift_Sprite.spriteName = "BTTire0";
					tireGiftButton.isEnabled = true;
				}
			}
			else
			{
				// The user refuses tires or blocks messages, so the button is shown as BTTire2 and
				// disabled.
				tireGift_Sprite.spriteName = "BTTire2";
				tireGiftButton.isEnabled = false;
			}
		}
	}

	protected void UpdateGradeUI()
	{
		if (grandPrixRank == null || grandPrixPercent == null)
		{
			return;
		}


		// Only the codes "000" to "003" are handled; "000" hides both sprites, and any other code
		// leaves them as they were.
		if (rankData.m_rankData.grade == "000")
		{
			NGUITools.SetActive(grandPrixRank.gameObject, false);
			NGUITools.SetActive(grandPrixPercent.gameObject, false);
		}
		else if (rankData.m_rankData.grade == "001")
		{
			NGUITools.SetActive(grandPrixRank.gameObject, true);
			NGUITools.SetActive(grandPrixPercent.gameObject, true);

			grandPrixRank.spriteName = "PTgrandprix0";
			grandPrixPercent.spriteName = "PTgrandprix00";
		}
		else if (rankData.m_rankData.grade == "002")
		{
			NGUITools.SetActive(grandPrixRank.gameObject, true);
			NGUITools.SetActive(grandPrixPercent.gameObject, true);

			grandPrixRank.spriteName = "PTgrandprix1";
			grandPrixPercent.spriteName = "PTgrandprix11";
		}
		else if (rankData.m_rankData.grade == "003")
		{
			NGUITools.SetActive(grandPrixRank.gameObject, true);
			NGUITools.SetActive(grandPrixPercent.gameObject, true);

			grandPrixRank.spriteName = "PTgrandprix2";
			grandPrixPercent.spriteName = "PTgrandprix22";
		}
	}

	protected void UpdateRankingUI()
	{
		rankSprite.SetNumericSprite(rankData.m_rankData.rank);
		// The mark is hidden for Unknown; the sprite name is the prefix plus the enum member's
		// name, for example "GlobalRanking_Grade_Unknown".
		classMark_Sprite.enabled = (rankData.m_rankData.eGlobalRankClass != GlobalRankingDefine.eClassType.Unknown)?true:false;

		string elem_00_atl_name = "GlobalRanking_Grade_" + rankData.m_rankData.eGlobalRankClass;
		classMark_Sprite.spriteName = elem_00_atl_name;
		classMark_Sprite.MakePixelPerfect();
		// The fixed scale replaces whatever size MakePixelPerfect set.
		classMark_Sprite.transform.localScale = new Vector3(100f, 80f, 1f);
	}

	// スコア更新
	protected void UpdateScoreUI()
	{
		// A score of 0 means no record: the label replaces the score sprite and tells a dormant
		// user apart from one who hasn't driven yet.
		if (rankData.m_rankData.score == 0)
		{
			noScoreLebel.enabled = true;
			if (rankData.m_rankData.isDormancy)
			{
				noScoreLebel.text = Localization.instance.Get("SleepCar");
			}
			else
			{
				noScoreLebel.text = Localization.instance.Get("ReadyForDrive");
			}
			NGUITools.SetActive(scoreSprite.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(scoreSprite.gameObject, true);
			// A non-zero score is drawn as a time value.
			scoreSprite.SetDateTimeSprite(rankData.m_rankData.score);
			noScoreLebel.enabled = false;
		}
	}

	// 名前UI更新
	protected void UpdateNickNameUI()
	{
		nameLabel.text = rankData.m_rankData.nickname.ToString();
	}

	public void Set(TimeAttackRankingUserData data)
	{
		// Equal data is skipped so the picture isn't reset.
		if (rankData == data)
		{
			return;
		}

		rankData = data;

		_accountSeq = rankData.m_rankData.accountSeq;

		userPicture.enabled = true;
		// Restoring the default material keeps the previous data's picture from staying on screen
		// while the new one loads.
		userPicture.material = defMaterial;

		if (isMe)
		{
			// On the player's own row, whether tires are accepted comes from the player database,
			// not the ranking data.
			canPresent = PlayerDataBase.isStatic.isCanPresented;
		}
	}

	private IEnumerator SetUserPicture(RankData data)
	{
		// The loop runs once and only lets break end the download early.
		while (true)
		{
			if (string.IsNullOrEmpty(data.imageUrl))
			{
				break;
			}

			WWW friendPicture = new WWW(data.imageUrl);
			yield return friendPicture;

			// The texture is applied only if the download worked and the row still shows the same
			// URL; otherwise Set has moved on to other data.
			if (friendPicture.error == null && data.imageUrl == rankData.m_rankData.imageUrl)
			{
				Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
				mat.mainTexture = friendPicture.texture;
				userPicture.material = mat;
			}
			break;
		}
	}

	private void OnGiveTrophyGift()
	{
		GameObject a_list = (GameObject)Instantiate(Resources.Load("UI/Prefabs/SendOrPleaseTrophy"));
		// The popup is placed under the LobbyMain object, which must exist in the scene or Find
		// returns null.
		a_list.transform.parent = GameObject.Find("LobbyMain").transform;
		a_list.transform.localPosition = new Vector3(0f, 0f, -245f);
		a_list.transform.localScale = new Vector3(1f, 1f, 1f);

		SendOrPleaseTrophy sopt = a_list.GetComponent<SendOrPleaseTrophy>();
		sopt.rankData = rankData.m_rankData;
		sopt.Init();
	}

	private void OnCanPresent()
	{
		// Checks run in order: message block first, then the offline state, and only then the
		// row's owner.
		if (rankData.m_rankData.messagageBlock)
		{
			PopUp.Create(PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, "KakaoMessageBlock");
			return;
		}

		if (OfflineManager.instance.isDisconnectNetWork)
		{
			OfflineManager.instance.DisConnectPop();
			return;
		}

		//No---------<<取得お断り>>
		if (isMe)
		{
			// Confirming either message calls CanNotGiftOk, which asks the server for the opposite
			// of the current canPresent.
			if (rankData.m_rankData.canPresent)
			{
				PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "CanNotGiftOk", string.Empty, "Refusal");
			}
			else
			{
				PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "CanNotGiftOk", string.Empty, "RecvTire");
			}
		}
		else
		{
			//Yes---------<<送る>>
			if (rankData.m_rankData.canPresent && !rankData.m_rankData.sentPresent)
			{
				PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "SendGiftOk", string.Empty, "SendTire",rankData.m_rankData.nickname);
			}
		}
	}

	private void SendGiftOk()
	{
		// The row is marked as sent and redrawn before the request, which disables the button
		// while the request runs.
		rankData.m_rankData.sentPresent = true;
		UpdateFunctionUI();

		StartCoroutine(RequestSendTire(_accountSeq, rankData.m_rankData.isDormancy));
	}

	private IEnumerator RequestSendTire(long accountSeq, bool isDormancy)
	{
		NetQuery.SendTire query = new NetQuery.SendTire();
		query.Set(accountSeq, isDormancy);

		// ディスパッチ用 
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

		if (netResult.isSuccess)
		{
			// 贈与成功結果パケットの確認 
			NetRecive.SendTire sendTire = netResult.GetReciveData<NetRecive.SendTire>();

			yield return StartCoroutine(SendTireCompleteServer(sendTire));
		}
		else
		{
			// On a network failure that isn't a system error, the sent mark is rolled back so the
			// button works again; after a system error it stays set.
			if (!netResult.isSystemError)
			{
				OfflineManager.instance.DisConnectPop();
				rankData.m_rankData.sentPresent = false;
				UpdateFunctionUI();
			}
		}
	}

	private IEnumerator SendTireCompleteServer(NetRecive.SendTire sendTire)
	{
		// リアルタイムランキング情報反映
		PlayerDataBase.isStatic.UpdateRTRankingMinuteResult(sendTire);

		if (CRSystem.PlatformManager.useGameCenter && sendTire.getnum > 0)
		{
			GameCenterManager.instance.SendGameCenterAcive(sendTire.ranking);
		}

		string msg = default(string);

		//サーバー通知メッセージを取得
		if (!rankData.m_rankData.isDormancy)
		{
			string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTire);
			msg = Localization.instance.Get(MsgCode);

		}
		else
		{
			string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTireToDormancyUser);
			msg = Localization.instance.Get(MsgCode);

		}


		//名前を取得
		string myName = SocialPlatformDataBase.instance.userData.nickName;

		//送信文章を作成
		string sendMsg = string.Format(msg, myName);

		//ソーシャルプラットフォームの送信文章を取得
		SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData(rankData.m_rankData.userId);

		SocialPlatformData.SendMessageData requestData = SocialPlatformFactory.instance.CreateSendMessageData(sendMsg, friendData, SocialPlatformDefines.eSendMessageType.Gift);
		
		var socialSendMsgReciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.SendMessage(socialSendMsgReciver.responseHandle, requestData);

		// Waits for the social platform's reply, then frees the receiver.
		yield return StartCoroutine(socialSendMsgReciver.WaitForRecive());
		socialSendMsgReciver.DestroyInstance();

		// ランキングの実績が発生している場合に報告する
		if (CRSystem.PlatformManager.useGameCenter && sendTire.getnum > 0)
		{
			GameCenterManager.instance.SendGameCenterAcive(sendTire.ranking);
		}

		Generic_HTTP_Log.SendTire(rankData.m_rankData.userId);
	}

	private void CanNotGiftOk()
	{
		// Only the request is sent here; the local flag flips in GiftAbleCompleteServer after the
		// server accepts it.
		StartCoroutine(RequestSetAbleReciveTire(!rankData.m_rankData.canPresent));
	}

	private IEnumerator RequestSetAbleReciveTire(bool isAble)
	{
		Loading.Create("RequestSetAbleReciveTire");

		NetQuery.AbleReciveTire query = new NetQuery.AbleReciveTire();
		query.Set(isAble);

		// ディスパッチ用 
		NetDispatcherResult netResult = new NetDispatcherResult();

		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

		if (netResult.isSuccess)
		{
			GiftAbleCompleteServer();
		}

		// The loading indicator is released whether the request succeeds or fails.
		Loading.ReleaseObject();
	}

	private void GiftAbleCompleteServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("RankUnit::GiftAblecomplete");
		}

		Loading.ReleaseObject();

		if (isMe)
		{
			// The flag is flipped and copied to the player database so Set reads the same value
			// for the own row later.
			rankData.m_rankData.canPresent = !rankData.m_rankData.canPresent;
			PlayerDataBase.isStatic.isCanPresented = rankData.m_rankData.canPresent;
			UpdateFunctionUI();
		}
	}

	private void GiftAbleFailServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[GiftAbleFailServer]");
		}

		// Only the loading indicator is released; the row's state is left as it was.
		Loading.ReleaseObject();
	}

}
