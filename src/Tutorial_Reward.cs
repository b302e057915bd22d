/*
 * Shows a reward popup for three moments of the tutorial: start, skip and complete. Create loads
 * the prefab and stores the state; Init hides every reward slot and button, sets the text and
 * button group for that state, records the matching CRSystem tutorial state and requests the
 * reward list that fills the slots. OK runs start, skip or complete; skip and complete send a
 * TutorialSkip packet that carries m_IsSkip, and success ends in ReleaseAllPopObject. The static
 * ms_Instance tracks the live popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Tutorial_Reward : PopupBase
{
	public Tutorial_Reward.eTutorialState m_TutorialState;

	public UILabel[] m_LabelObjs;

	public GameObject[] m_ButtonObjs;

	public GameObject[] m_RewardItemObjs;

	public UILabel[] m_ItemNameLabels;

	public UILabel[] m_ItemCountLabels;

	public UISprite[] m_ItemSprite;

	public UISprite[] m_ItemTypeSprite;

	public UISprite[] m_MoneyTypeSprite;

	/// <summary>
	/// Starts as true, and TutorialComplete sets it to false, so the complete packet is sent at
	/// most once.
	/// </summary>
	private bool m_IsComplete = true;

	/// <summary>
	/// Guards TutorialSkip against repeats and is the flag sent by TutorialSkipPacket: the skip
	/// path sends true, and the complete path sends false unless a skip came first.
	/// </summary>
	private bool m_IsSkip;

	protected PopupStd.ResultHandle m_PopupResultHandle;

	public static Tutorial_Reward ms_Instance = null;

	public enum eTutorialState
	{
		Start,

		Skip,

		Complete,

		MAXCOUNT
	}

	private enum eLabels
	{
		GuideTitle,

		GuideDesc,

		MAXCOUNT
	}

	public enum eButtonGroup
	{
		OkCancel,

		Ok,

		MAXCOUNT
	}

	public enum eRewardItems
	{
		Item_1,

		Item_2,

		Item_3,

		Item_4,

		Item_5,

		MAXCOUNT
	}

    
	public enum eMoneyType
	{
		Tire,

		Trophy,

		Gold,

		MAXCOUNT
	}
    public enum eItemType
    {
        Oil,
        Booster,
        FrontSensor,
        ToolBox,
        OneShot,
        Emergency,
        Turbo,
        MAXCOUNT
    }

	public static Tutorial_Reward Create(PopupStd.ResultHandle resultHandle, Tutorial_Reward.eTutorialState _TutorialState)
	{
		// The temporary instance is used only to call SetPopupWithPosition; it is then replaced by
		// the Tutorial_Reward component on the spawned prefab.
		Tutorial_Reward.ms_Instance = new Tutorial_Reward();
		GameObject gameObject = Tutorial_Reward.ms_Instance.SetPopupWithPosition("UI/Prefabs/Tutorial_Reward", new Vector3(0f, 0f, -200f));
		Tutorial_Reward.ms_Instance = gameObject.GetComponent<Tutorial_Reward>();
		Tutorial_Reward.ms_Instance.m_ResultHandle = resultHandle;
		Tutorial_Reward.ms_Instance.m_TutorialState = _TutorialState;
		Tutorial_Reward.ms_Instance.Init();
		return Tutorial_Reward.ms_Instance;
	}

	public void Init()
	{
		this.m_PopupResultHandle = new PopupStd.ResultHandle(this.ResultHandle);
		this.InitItemObjs();
		this.InitUI();
		base.StartCoroutine(this.TutorialInfoPacket());
	}

	private void ResultHandle(PopupResult Result)
	{
	}

	private void InitItemObjs()
	{
		for (int i = 0; i < this.m_RewardItemObjs.Length; i++)
		{
			NGUITools.SetActive(this.m_RewardItemObjs[i], false);
		}
		this.IniButtons();
	}
    
	private void IniButtons()
	{
		for (int i = 0; i < this.m_ButtonObjs.Length; i++)
		{
			NGUITools.SetActive(this.m_ButtonObjs[i], false);
		}
	}

	private void InitUI()
	{
		string empty = string.Empty;
		string empty2 = string.Empty;
		// Start and Skip show button group 0 (OkCancel in eButtonGroup order), and Complete shows
		// group 1 (Ok). Any other state leaves both localisation keys empty.
		switch (this.m_TutorialState)
		{
		case Tutorial_Reward.eTutorialState.Start:
			empty = "Guide_Reward_01";
			empty2 = "Guide_Reward_02";
			NGUITools.SetActive(this.m_ButtonObjs[0], true);
			CRSystem.instance.m_TutorialState = CRSystem.eTutorialState.StartPop;
			break;
		case Tutorial_Reward.eTutorialState.Skip:
			empty = "Guide_Reward_03";
			empty2 = "Guide_Reward_04";
			NGUITools.SetActive(this.m_ButtonObjs[0], true);
			CRSystem.instance.m_TutorialState = CRSystem.eTutorialState.SkipPop;
			break;
		case Tutorial_Reward.eTutorialState.Complete:
			empty = "Guide_Reward_05";
			empty2 = "Guide_Reward_06";
			NGUITools.SetActive(this.m_ButtonObjs[1], true);
			CRSystem.instance.m_TutorialState = CRSystem.eTutorialState.CompletePop;
			break;
        }
		this.m_LabelObjs[0].text = Localization.instance.Get(empty);
		this.m_LabelObjs[1].text = Localization.instance.Get(empty2);
	}

	private void OnOkBtn()
	{
		switch (this.m_TutorialState)
		{
		case Tutorial_Reward.eTutorialState.Start:
			this.TutorialStart();
			break;
		case Tutorial_Reward.eTutorialState.Skip:
			this.TutorialSkip();
			break;
		case Tutorial_Reward.eTutorialState.Complete:
			this.TutorialComplete();
			break;
        }
	}

	public void TutorialStart()
	{
		Tutorial_Intro_Lobby.Create(this.m_PopupResultHandle);
		Tutorial_Reward.ReleaseObject();
	}

	public void TutorialSkip()
	{
		if (this.m_IsSkip)
		{
			return;
		}
		this.m_IsSkip = true;
		base.StartCoroutine(this.TutorialSkipPacket());
	}

	public void TutorialComplete()
	{
		if (!this.m_IsComplete)
		{
			return;
		}
		this.m_IsComplete = false;
		base.StartCoroutine(this.TutorialSkipPacket());
	}

	/// <summary>
	/// Cancel on Start counts as a skip and then tears down at once. Cancel on Skip returns to the
	/// normal tutorial state and resumes the game. Complete has no cancel action.
	/// </summary>
	private void OnCancelBtn()
	{
		switch (this.m_TutorialState)
		{
		case Tutorial_Reward.eTutorialState.Start:
			this.TutorialSkip();
			Tutorial_Reward.ReleaseAllPopObject();
			break;
		case Tutorial_Reward.eTutorialState.Skip:
			CRSystem.instance.m_TutorialState = CRSystem.eTutorialState.NormalPop;
			Player.instance.PauseGame(false);
			Tutorial_Reward.ReleaseObject();
			break;
		}
	}

	/// <summary>
	/// Fills one slot per received item, in order; more items than m_RewardItemObjs entries would
	/// go out of range.
	/// </summary>
	private void SetItems(NetRecive.TutorialInfo _InfoPacket)
	{
		for (int i = 0; i < _InfoPacket.recvItems.Length; i++)
		{
			NGUITools.SetActive(this.m_RewardItemObjs[i], true);
			this.m_ItemCountLabels[i].text = _InfoPacket.recvVal(i).ToString();
			this.SetItemContents(i, _InfoPacket.recvType(i), _InfoPacket.recvItemNo(i));
		}
	}

	/// <summary>
	/// Present type "004" is an item: its icon comes from m_ItemTypeSprite by one-based item
	/// number, with the label key itemcodeName plus the number. Any other type is parsed as a
	/// one-based money index; for example, "002" uses m_MoneyTypeSprite[1] and the key
	/// RecvType_002. Only the sprite name is copied into the slot.
	/// </summary>
	private void SetItemContents(int _itemIndex, string _PresentType, int _ItemNo)
	{
		UISprite uisprite = null;
		string text = string.Empty;
		if (!(_PresentType == "004"))
		{
			uisprite = this.m_MoneyTypeSprite[Convert.ToInt64(_PresentType) - 1L];
			text = "RecvType_" + _PresentType;
		}
		else
		{
			uisprite = this.GetItemSprite(_ItemNo);
			text = "itemcodeName" + _ItemNo;
		}
		this.m_ItemNameLabels[_itemIndex].text = Localization.instance.Get(text);
		this.m_ItemSprite[_itemIndex].spriteName = uisprite.spriteName;
	}

	private UISprite GetItemSprite(int itemNo)
	{
		return this.m_ItemTypeSprite[itemNo - 1];
	}

	/// <summary>
	/// In offline mode, or when the request fails, a disconnect popup is shown and this popup is
	/// destroyed; on success the reward slots are filled.
	/// </summary>
	private IEnumerator TutorialInfoPacket()
	{
		if (OfflineManager.instance.isOfflineMode)
		{
			OfflineManager.instance.DisConnectPop();
			Tutorial_Reward.ReleaseObject();
		}
		else
		{
			NetQuery.TutorialInfo query = new NetQuery.TutorialInfo();
			query.SetNo();
			NetDispatcherResult result = new NetDispatcherResult();
			yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(query, result, true));
			if (result.isSuccess)
			{
				NetRecive.TutorialInfo packet = result.GetReciveData<NetRecive.TutorialInfo>();
				this.SetItems(packet);
			}
			else
			{
				OfflineManager.instance.DisConnectPop();
				Tutorial_Reward.ReleaseObject();
			}
		}
		yield break;
	}

	private IEnumerator TutorialSkipPacket()
	{
		NetQuery.TutorialSkip query = new NetQuery.TutorialSkip();
		query.SetNo(this.m_IsSkip);
		NetDispatcherResult result = new NetDispatcherResult();
		yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(query, result, true));
		if (result.isSuccess)
		{
			CRSystem.instance.SoundPlaying();
			Tutorial_Reward.ReleaseAllPopObject();
		}
		else
		{
			CRSystem.instance.SoundPlaying();
			// For this error code a popup is opened with this object and the name PacketError,
			// which matches the method below, and this popup stays open; any other error tears
			// down as on success.
			if (result.errorCode == "ERR_EVENT_1201")
			{
				PopUp.Create(PopUp.eStyle.Done, base.gameObject, "PacketError", string.Empty, "SVC_6003", new object[0]);
			}
			else
			{
				Tutorial_Reward.ReleaseAllPopObject();
			}
		}
		yield break;
	}

	/// <summary>
	/// Hides the in-game tutorial only in the Game scene, then changes scene, resumes sound and
	/// unpauses. The popup's game object is not destroyed here; only the static reference is
	/// cleared.
	/// </summary>
	public static void ReleaseAllPopObject()
	{
		if (CRSystem.instance.m_SceneState == CRSystem.eScene.Game)
		{
			Player.instance.InGameTutorialVisible(false);
		}
		CRSystem.instance.SceneChange();
		CRSystem.instance.SoundPlaying();
		Player.instance.PauseGame(false);
		Tutorial_Reward.ms_Instance = null;
	}

	private void PacketError()
	{
		Tutorial_Reward.ReleaseAllPopObject();
	}

	/// <summary>
	/// Does nothing when no popup is live; otherwise it destroys the popup's object and clears the
	/// reference.
	/// </summary>
	public static void ReleaseObject()
	{
		if (Tutorial_Reward.ms_Instance == null)
		{
			return;
		}
		Tutorial_Reward.ms_Instance.DestroyObj(Tutorial_Reward.ms_Instance.gameObject);
		Tutorial_Reward.ms_Instance = null;
	}
}
