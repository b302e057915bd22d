/*
 * Shows one row of a friend ranking list and runs the tire gift button on it. Init binds a
 * CRSystem.RankData and calls UpdateUIAll. UpdateUIAll starts the picture download and redraws the
 * car icon, name, score, rank and tire button from that data. Init does nothing when it is handed
 * the same object again. A tap goes through OnCanPresent to a popup that is given this object and
 * the names SendGiftOk or CanNotGiftOk, which match handlers below. Those handlers start server
 * requests whose results are written back into rankData and PlayerDataBase before UpdateTireUI
 * redraws. For the player's own row, Update watches a PlayerDataBase flag so that a
 * gift-permission result repaints the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendRankScrollUnit : MonoBehaviour {

	public UISprite grandPrixRank;
	public UISprite grandPrixPercent;
	
	public UISprite carIcon_Sprite;
	public UISprite tireGift_Sprite;

	public UISprite classMark_Sprite; // 계급 아이콘

	public UIButton tireGiftButton;

	public GameObject facebookIcon;
	private int _index = 0;

	/// <summary>
	/// The row's data. Most members use it without a null check, so Init must run before
	/// UpdateUIAll or any tire handler.
	/// </summary>
	public CRSystem.RankData rankData;

	private int _rankNum = 0;
	private string _userName;

	// ========================================
	// UI 컴퍼넌트 관련 객체
	// ----------------------------------------
	public UITexture userPicture;
	public UILabel nameLabel;
	public UILabel noScoreLebel;
	public UILabel longNameLabel;

	public SortNumericSprite scoreSprite;
	public SortNumericSprite rankSprite;
	
	public UISysFontLabel sysFontNameLabel;
	
	// ========================================
	private Material defMaterial = null;
	/// <summary>
	/// Material built from the downloaded picture and owned by this row. ReleasePicture destroys it
	/// together with its texture. defMaterial, taken from the picture in Awake, is never destroyed
	/// here.
	/// </summary>
	private Material downloadedMaterial = null;
	// ----------------------------------------
	private Vector3 defIconLocalScale;
	// ========================================
	// 컨텐츠 잠금 관련 프로퍼티 추가
	protected bool m_EnableTireContents = true;	// 타이어 선물가능해?
	protected bool m_EnablePresentContents = true;	// 선물가능해?
	// ========================================
	
	public int index
	{
		get { return _index;}
		set	{ _index = value;}
	}

	/// <summary>
	/// Returns false while no data is bound, so Update can call it before Init.
	/// </summary>
	public bool isMe 
	{
		get 
		{
			if(rankData == null)
			{
				return false;
			}
			else
			{
				return rankData.isMe;
			}
		}
	}

	/// <summary>
	/// Reads and writes straight through to rankData, so rankData must already be set.
	/// </summary>
	public bool canPresent
	{
		get
		{
			return rankData.canPresent;
		}
		set { rankData.canPresent = value; }
	}
	
	public bool boastReject
	{
		get { return rankData.boastReject; }
	}
	
	/// <summary>
	/// Captures the defaults before any Init runs. defMaterial is what Init restores on each
	/// rebind, and defIconLocalScale is the scale the question-mark car icon gets back. nameLabel
	/// is made invisible, but it still receives the name so UpdateNickNameUI can compare its fitted
	/// text.
	/// </summary>
	void Awake()
	{
		NGUITools.SetActive(sysFontNameLabel.gameObject, true);
		nameLabel.alpha = 0;
		defMaterial = userPicture.material;
		defIconLocalScale = carIcon_Sprite.transform.localScale;

		// 컨텐츠 잠금 갱신
		m_EnableTireContents = ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SendTire);
		// Present contents count as enabled only when both sending and requesting presents are
		// enabled.
		m_EnablePresentContents = ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SendPresent) && ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.RequestPresent);
	}

	void OnDestroy()
	{
		ReleasePicture();
	}

	/// <summary>
	/// Destroys the downloaded texture first and then the material that refers to it. With nothing
	/// downloaded it does nothing, so repeated calls have no effect.
	/// </summary>
	private void ReleasePicture()
	{
		if( downloadedMaterial != null )
		{
			Destroy( downloadedMaterial.mainTexture );
			Destroy( downloadedMaterial );
			downloadedMaterial = null;
		}
	}
		
	public void Init( CRSystem.RankData data )
	{
		// This is a reference comparison. Rebinding the same object skips the reset and the
		// picture download.
		if( rankData == data  )
		{
			return;
		}
		
		rankData = data;
		userPicture.enabled = true; 
		// The default material goes back on before ReleasePicture destroys the old downloaded one,
		// so the picture never refers to a destroyed material.
		userPicture.material = defMaterial;
		ReleasePicture();


		// The facebookIcon object is hidden for game friends, dummy rows, or while CRSystem's
		// bulkManyRequest is set, and shown otherwise.
		if( rankData.isGameFriend == true || rankData.isDummy == true || CRSystem.instance.bulkManyRequest == true)
		{
			NGUITools.SetActive( facebookIcon, false );
		}
		else
		{
			NGUITools.SetActive( facebookIcon, true);
		}

		// The own row takes its gift permission from PlayerDataBase, overriding the value the rank
		// data carried.
		if( isMe )
		{
			// Player canPresetn 설정이 true이면 타이어를 선물받을 수 있다.
			canPresent = PlayerDataBase.instance.bCanPresetn;
		}
		
		UpdateUIAll();
	}
	
	public void UpdateUIAll()
	{
		// The download runs as a coroutine, so the parts below draw at once and the picture
		// appears later.
		StartCoroutine( SetUserPicture() );
		
		// 맨먼저 카드 업데이트 뷰
		UpdateCarIConUI();
		
		UpdateNickNameUI();
		UpdateScoreUI();
		UpdateRankingUI();
		UpdateTireUI();
	}
	
	IEnumerator SetUserPicture()
	{
		// The loop runs at most once; break leaves it early when there is no URL.
		while(true)
		{
			if( string.IsNullOrEmpty( rankData.imageUrl ) )
			{
				break;
			}
			
			// The bound data is captured before yielding. After the download the picture is
			// applied only if the row still holds that same object, so a row rebound mid-download
			// keeps its default picture.
			CRSystem.RankData data = rankData;
			WWW www = new WWW( rankData.imageUrl );
			yield return www;
			
			if (www.error == null && rankData == data )
			{
				ReleasePicture();
				Material mat = new Material( Shader.Find( "Unlit/Transparent Colored (AlphaClip)" ) );
				mat.mainTexture = www.texture;
				userPicture.material = mat;
				downloadedMaterial = mat;
			}
			
			// The WWW is disposed whether the download failed or succeeded.
			www.Dispose();
			break;
		}
	}
	
	protected void UpdateCarIConUI()
	{
		bool isQuestion = false;		
		
		// CarInfo 없으면 카드 물음표
		// carNo가 없으면 카드 물음표
		// 레이스에 한 번도 안나가면 카드 물음표

		CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex(rankData.carNo);
		
		// Any one of three cases is enough for the question-mark icon: the car lookup fails, carNo
		// is -1, or score is 0.
		if( carData == null )
			isQuestion = true;
		if( rankData.carNo == -1 )
			isQuestion = true;
		if( rankData.score == 0 )
			isQuestion = true;
			
		if( isQuestion )
		{
			SetAtlasCarIcon ( "Atlas_CarIcon" );
			carIcon_Sprite.transform.localScale = defIconLocalScale;
			carIcon_Sprite.spriteName = "question_car";
			
			return;
		}
		
		// The sprite name is carName, an underscore and carClass; for example, car X with class 3
		// gives X_3, looked up in the car's own atlas.
		System.Text.StringBuilder	builder = new System.Text.StringBuilder();
		
		builder.Append( carData.carName );
		builder.Append( "_" );
		builder.Append( rankData.carClass.ToString() );
		
		SetAtlasCarIcon( carData.carIconAtlasName );
		
		UIAtlas.Sprite sprite = this.carIcon_Sprite.atlas.GetSprite( builder.ToString() );
		
		// The scale is 60% of the sprite's outer rectangle; for example, 200 by 100 gives 120 by
		// 60 by 1. The question-mark path restores the Awake scale instead.
		carIcon_Sprite.transform.localScale = new Vector3( sprite.outer.width * 0.6f, sprite.outer.height * 0.6f, 1f );
		carIcon_Sprite.spriteName = builder.ToString();		
	}
	
	void SetAtlasCarIcon ( string atlasName )
	{
		// The same name is passed for both arguments.
		carIcon_Sprite.atlas = AssetBundleManager.instance.GetResourceUIAtlas(atlasName, atlasName);
	}
		
	protected void UpdateNickNameUI()
	{
		sysFontNameLabel.Text = rankData.nickname;
		nameLabel.text = rankData.nickname;
		
		// processedText is the label's text after NGUI has fitted it. A difference means the name
		// did not fit as given, so longNameLabel is shown.
		if ( nameLabel.text != nameLabel.processedText )
		{
			NGUITools.SetActive( longNameLabel.gameObject, true );
		}
		else
		{
			NGUITools.SetActive( longNameLabel.gameObject, false );
		}
	}
	
	protected void UpdateScoreUI()
	{
		// A score of 0 replaces the number with a text: the SleepCar key for dormant users and
		// ReadyForDrive otherwise.
		if( rankData.score == 0 )
		{
			noScoreLebel.enabled = true;
			
			// 휴먼 상태
			if ( rankData.isDormancy )
			{
				noScoreLebel.text = Localization.instance.Get("SleepCar");
			}
			else
			{
				noScoreLebel.text = Localization.instance.Get("ReadyForDrive");
			}
			
			NGUITools.SetActive( scoreSprite.gameObject, false );
		}
		else
		{
			NGUITools.SetActive( scoreSprite.gameObject, true );
			scoreSprite.SetNumericSprite( rankData.score );
			noScoreLebel.enabled = false;
		}
	}
	
	protected void UpdateRankingUI()
	{
		rankSprite.SetNumericSprite( rankData.rank );
		// The class mark is hidden on every redraw.
		classMark_Sprite.enabled = false;

	}
	
	/// <summary>
	/// Locked tire contents hide the button outright. Otherwise the own row stays clickable and
	/// shows BTTire6 when it accepts gifts and is not blocked, or BTTire2 if not. For other rows, a
	/// row that can receive shows BTTire1, disabled, once a tire was sent, and BTTire0, enabled,
	/// before that. Any other row shows BTTire2, disabled.
	/// </summary>
	protected void UpdateTireUI()
	{
		//선물하기 잠김 : 타이어 선물받기 버튼을 사용하지 못하도록 한다.
		if ( m_EnableTireContents == false )
		{
			NGUITools.SetActive( tireGiftButton.gameObject, false );
			return;
		}
		// 내 이마이지는 무조건 활성화 시킴 ( 비활성화시 사용자 못 바꿈 )
		if( isMe == true )
		{
			tireGiftButton.isEnabled = true;

			// 선물 받을수 있는지, 거부 했는지에 대한 정보에 따라 변경
			if( rankData.canPresent == true && rankData.messagageBlock == false)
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
			if( rankData.canPresent == true && rankData.messagageBlock == false)
			{
				// sentPresent is set ahead of the request by SendGiftOk, so the button already
				// shows sent and disabled while the request runs.
				if( rankData.sentPresent == true )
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
				tireGift_Sprite.spriteName = "BTTire2";
				tireGiftButton.isEnabled = false;
			}
		}
	}
	
	protected void SetIconFrameColor()
	{
	}

	/// <summary>
	/// Grades other than 000 through 003 leave both sprites as they were. Nothing happens unless
	/// both sprites are assigned.
	/// </summary>
	protected void UpdateGradeUI()
	{
		if( grandPrixRank != null && grandPrixPercent != null)
		{
			if(rankData.grade == "000")
			{
				NGUITools.SetActive( grandPrixRank.gameObject, false );
				NGUITools.SetActive( grandPrixPercent.gameObject, false );
			}
			else if(rankData.grade == "001")
			{
				NGUITools.SetActive( grandPrixRank.gameObject, true );
				NGUITools.SetActive( grandPrixPercent.gameObject, true );
				grandPrixRank.spriteName = "PTgrandprix0";
				grandPrixPercent.spriteName = "PTgrandprix00";
			}
			else if(rankData.grade == "002")
			{
				NGUITools.SetActive( grandPrixRank.gameObject, true );
				NGUITools.SetActive( grandPrixPercent.gameObject, true );
				grandPrixRank.spriteName = "PTgrandprix1";
				grandPrixPercent.spriteName = "PTgrandprix11";
			}
			else if(rankData.grade == "003")
			{
				NGUITools.SetActive( grandPrixRank.gameObject, true );
				NGUITools.SetActive( grandPrixPercent.gameObject, true );
				grandPrixRank.spriteName = "PTgrandprix2";
				grandPrixPercent.spriteName = "PTgrandprix22";
			}
		}
	}
	
	//event
	private void OnCanPresentByEvent( bool bFlag )
	{
		// Uses the same own-row sprites as UpdateTireUI, but decides from the flag passed in, and
		// rankData is left unchanged.
		tireGiftButton.isEnabled = true;
		
		if ( bFlag == true )
		{
			tireGift_Sprite.spriteName = "BTTire6"; // 선물을 허용중
		}
		else
		{
			tireGift_Sprite.spriteName = "BTTire2"; // 선물을 받지 않음
		}
	}

	void Update()
	{
		// Only the own row polls. The flag is cleared after use, so each result repaints the
		// button once.
		if (isMe)
		{
			if (PlayerDataBase.instance.m_bResultRequestPresent == true)
			{
				OnCanPresentByEvent(PlayerDataBase.instance.bCanPresetn);
				PlayerDataBase.instance.m_bResultRequestPresent = false;
			}
		}
	}

	/// <summary>
	/// The checks run in order. A block by the other side shows a popup, then offline mode shows
	/// the disconnect popup. Only after that does the own row get the permission toggle prompt: the
	/// Refusal text while it accepts gifts, RecvTire while it does not. Other rows get the send
	/// prompt only when they can receive and no tire was sent yet; otherwise the tap does nothing.
	/// </summary>
	private void OnCanPresent()
	{
		// 상대방이 차단했다.
		if( rankData.messagageBlock == true )
		{
			PopUp.Create( PopUp.eStyle.Done, this.gameObject, "0", "0", "KakaoMessageBlock", new object[0]);
			return;
		}

		// 오프라인이면 잠금팝업
		if( OfflineManager.instance.isDisconnectNetWork == true )
		{
			OfflineManager.instance.DisConnectPop();
			return;
		}
		
		if (isMe)
		{
			// 접속 상태 확인
			if( rankData.canPresent == true )
			{
				PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "CanNotGiftOk", "0", "Refusal", new object[0]);
			}
			else
			{
				PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "CanNotGiftOk", "0", "RecvTire", new object[0]);
			}
		}
		else if( rankData.canPresent == true && rankData.sentPresent == false)
		{
			PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "SendGiftOk", "0", "SendTire", new object[] { rankData.nickname } );
		}
	}

	/// <summary>
	/// Marks the tire as sent and redraws before the request, so a second tap finds sentPresent
	/// already set. RequestSendTire resets it on an ordinary error.
	/// </summary>
	private void SendGiftOk()
	{
		rankData.sentPresent = true;
		UpdateTireUI();
		
		StartCoroutine(RequestSendTire( rankData.accountSeq, rankData.isDormancy ));
	}

	/// <summary>
	/// On success the follow-up work in SendTireCompleteServer finishes before this coroutine ends.
	/// A non-system error shows the disconnect popup and undoes the sent mark; a system error
	/// leaves rankData as it is.
	/// </summary>
	IEnumerator RequestSendTire( long accountSeq, bool isDormancy )
	{
		NetQuery.SendTire query = new NetQuery.SendTire();
		
		query.Init( accountSeq, isDormancy );
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		
		if(netResult.isSuccess)
		{
			NetRecive.SendTire packet = netResult.GetReciveData<NetRecive.SendTire>();
			yield return StartCoroutine(SendTireCompleteServer(packet));
		}
		else
		{
			if(!netResult.isSystemError)	// 일반 에러
			{
				OfflineManager.instance.DisConnectPop();
				rankData.sentPresent = false;
				UpdateTireUI();
			}
		}
	}
	
	IEnumerator SendTireCompleteServer( NetRecive.SendTire sendTire)
	{
		// The server reply is stored in PlayerDataBase before any messaging. The friend is
		// messaged only when boastReject is false, and the receiver is destroyed after its reply
		// arrives.
		PlayerDataBase.instance.SetSendTireData(sendTire);

		if( rankData.boastReject == false )
		{
			string msg;
			if( rankData.isDormancy == false )
			{
				// 타이어 선물하기
				string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTire);
				msg = Localization.instance.Get(MsgCode);
			}
			else
			{
				// 휴먼친구에게 타이어 선물하기
				string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTireToDormancyUser);
				msg = Localization.instance.Get(MsgCode);
			}
				
			// The localized message is formatted with the sender's own nickname as its first
			// argument.
			string sendMsg = string.Format(msg, SocialPlatformDataBase.instance.userData.nickName);
			SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData( rankData.userId );
			SocialPlatformData.SendMessageData requestData = SocialPlatformFactory.instance.CreateSendMessageData( sendMsg, friendData, SocialPlatformDefines.eSendMessageType.Gift );
			ResponseSyncReciver socialSendMsgReciver = ResponseSyncReciver.MakeInstance();

			SocialPlatform.instance.SendMessage( socialSendMsgReciver.responseHandle, requestData );

			yield return StartCoroutine( socialSendMsgReciver.WaitForRecive() );
			socialSendMsgReciver.DestroyInstance();
			
		}

		// GameCenterManager 옵션 켜져있을때만..
		if ( CRSystem.IsUseGameCenterAbility == true )
		{
			// 공개랭킹에서 타이어를 선물해주면 업적을 달성
			if ( sendTire.iGiftCount > 0 )
			{
				GameCenterManager.instance.SendGameCenterAcive ( sendTire.fMyScore );
			}
		}
		
		// Entries are read by index from 0 to iAchieveCount minus 1. Each one updates
		// AchievementManager, and all are shown together in one alarm popup.
		if (sendTire.iAchieveCount != 0)
		{
			AchievementData achievementdata = new AchievementData();
			List<AchievementData> achievedatalist = new List<AchievementData>();

			for(int i = 0; i < sendTire.iAchieveCount; ++i)
			{
				AchievementManager.UpdateAchievementData(sendTire.GetAchieveId(i), sendTire.GetCount(i));
				achievementdata.id = sendTire.GetAchieveId(i);
				achievementdata.missionType = sendTire.GetMissionType(i);
				achievementdata.cdnNo = sendTire.GetMissionCndNo(i);
				achievementdata.target_val = sendTire.GetCount(i);
				achievementdata.cur_val = sendTire.GetCount(i);
				achievedatalist.Add(achievementdata);
			}

			AchievementAlarmPopup.Create(achievedatalist.ToArray());
		}
		
		// 로그 ( 타이어 선물하기 )
		Generic_HTTP_Log.SendTire(rankData.userId);	
		
	}

	private void CanNotGiftOk()
	{
		// Asks the server for the opposite of the current permission. The local state flips only
		// after success, in GiftAbleCompleteServer.
		StartCoroutine(RequestSetAbleReciveTire( !rankData.canPresent ));
	}
	
	IEnumerator RequestSetAbleReciveTire( bool isAble )
	{
		// Loading stays up for the whole request and is released on both outcomes. A failure shows
		// the error code and leaves the permission unchanged.
		Loading.Create("RequestSetAbleReciveTire");

		NetQuery.AbleReciveTire query = new NetQuery.AbleReciveTire();

		query.Init(isAble);
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		
		if(netResult.isSuccess)
		{
			GiftAbleCompleteServer();
		}
		else
		{
			PopUp.Create( PopUp.eStyle.Done, null, "0", "0", netResult.errorCode, new object[0]);
		}
		
		Loading.ReleaseObject();
	}	
	
	void GiftAbleCompleteServer()
	{
		if ( isMe )
		{
			// This flips rather than sets, so it assumes canPresent is unchanged since the
			// request. It is mirrored into PlayerDataBase, where Init of the own row reads it
			// later.
			rankData.canPresent = !rankData.canPresent;						
			PlayerDataBase.instance.bCanPresetn = rankData.canPresent;
			
			UpdateTireUI();
		}
	}
}
