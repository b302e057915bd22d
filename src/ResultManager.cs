/*
 * Switches the result screen between its panels, which are held in m_Objects in eObjType order.
 * InitResult reads the hurdle setting, may show the new-year event for four seconds, picks the
 * first view and clears Player.instance. ChangeViewResult records the state and turns each panel
 * on or off; turning a panel on also runs that panel's own show method. NewRecordControl calls
 * back into ChangeViewResult to move to ChangeRank or Boast.
 */
using UnityEngine;
using System.Collections;

public class ResultManager : MonoBehaviour {
	public eResultState m_CurrentViewResult = eResultState.ModeResult;

	public bool m_IsEnableHurdleMode;
	public eResultState m_FirstViewResult;
	public GameObject[] m_Objects;

	public bool m_IsStartResult = false;
	/// <summary>
	/// False only while the new-year event is on screen. It is set true when the event is skipped,
	/// or after its four seconds end.
	/// </summary>
	public bool m_IsNewYearEvent = false;
	
	public enum eObjType
	{
		BackgroundPanel = 0,
		Boast,
		ChangeRank,
		ModeResult,
		TotalResult,
		NewYearEvent,
		Max,
	}
	
	public enum eResultState
	{
		ModeResult = 0,
		TotalResult,
		ChangeRank,
		Boast,
		NewYearEvent,
		Max,
	}

	public void InitResult()
	{
		transform.localPosition = Vector3.zero;
		m_IsEnableHurdleMode = Glocalization.instance.specParameter.m_IsEnableHurdleMode;

		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.GoldPlusEvent ) && CRSystem.m_IsNewYear)
		{
			m_IsNewYearEvent = false;
			SetVisibleNewYearEvent(true);
		}else{
			m_IsNewYearEvent = true;
		}
		//240524 Start
		/////////////////////////
		// 코드 삭제 하지 마세요!
		if(CRSystem.m_IsHurdleFreeInit)
		{
			// ステージをクリアした場合には、棒はゴールをするが、敵や構造物に当たると、ステージオーバー画面に移行
			if(CRSystem.m_ForceFinish == CRSystem.eFinishType.None)
			{
				ChangeViewResult(m_FirstViewResult);
			}
			else
			{
				// In hurdle free mode, a forced finish of any type other than None goes straight
				// to the mode result instead of m_FirstViewResult.
				ChangeViewResult(eResultState.ModeResult);
			}
		}
		else
		{
			ChangeViewResult(m_FirstViewResult);
		}
		/////////////////////////
		//240524 End
		Player.instance.Clear();
		Input.multiTouchEnabled = false;
		m_IsStartResult = true;
	}

	public void HideResult()
	{
		for(int i=0; i<transform.GetChildCount(); ++i)
		{
			NGUITools.SetActive(transform.GetChild(i).gameObject,false);
		}
	}

	public void ChangeViewResult(eResultState _resultType)
	{
		// Stored before any panel changes, because SetVisibleBackgroundPanel passes
		// m_CurrentViewResult to BackgroundControl for the title.
		m_CurrentViewResult = _resultType;
		
		// ModeResult and TotalResult keep the background, while ChangeRank and Boast hide it.
		// NewYearEvent and Max only record the state and change no panel.
		if(_resultType == eResultState.ModeResult)
		{
			SetVisibleBackgroundPanel(true);
			SetVisibleBoast(false);
			SetVisibleChangeRank(false);
			SetVisibleModeResult(true);
			SetVisibleTotalResult(false);
		}
		else if(_resultType == eResultState.TotalResult)
		{
			SetVisibleBackgroundPanel(true);
			SetVisibleBoast(false);
			SetVisibleChangeRank(false);
			SetVisibleModeResult(false);
			SetVisibleTotalResult(true);
		}
		else if(_resultType == eResultState.ChangeRank)
		{
			SetVisibleBackgroundPanel(false);
			SetVisibleBoast(false);
			SetVisibleChangeRank(true);
			SetVisibleModeResult(false);
			SetVisibleTotalResult(false);
		}
		else if(_resultType == eResultState.Boast)
		{
			SetVisibleBackgroundPanel(false);
			SetVisibleBoast(true);
			SetVisibleChangeRank(false);
			SetVisibleModeResult(false);
			SetVisibleTotalResult(false);
		}
	}

	void SetVisibleBackgroundPanel(bool _view)
	{
		if(_view)
		{
			NGUITools.SetActive(m_Objects[(int)eObjType.BackgroundPanel], true);
			m_Objects[(int)eObjType.BackgroundPanel].GetComponent<BackgroundControl>().SetTopTitleName(m_CurrentViewResult);
		}else{
			NGUITools.SetActive(m_Objects[(int)eObjType.BackgroundPanel], false);
		}
	}

	void SetVisibleBoast(bool _view)
	{
		if(_view)
		{
			NGUITools.SetActive(m_Objects[(int)eObjType.Boast], true);
			// The manager is assigned each time, before InitBoast runs.
			m_Objects[(int)eObjType.Boast].GetComponent<BoastControl>().m_ResultManager = this;
			m_Objects[(int)eObjType.Boast].GetComponent<BoastControl>().InitBoast();
		}else{
			NGUITools.SetActive(m_Objects[(int)eObjType.Boast], false);
		}
	}

	void SetVisibleChangeRank(bool _view)
	{
		if(_view)
		{
			NGUITools.SetActive(m_Objects[(int)eObjType.ChangeRank], true);
			m_Objects[(int)eObjType.ChangeRank].GetComponent<ChangeRankControl>().ShowChangeRank();
		}else{
			NGUITools.SetActive(m_Objects[(int)eObjType.ChangeRank], false);
		}
	}

	void SetVisibleModeResult(bool _view)
	{
		if(_view)
		{
			NGUITools.SetActive(m_Objects[(int)eObjType.ModeResult], true);
			
			// Every time the mode result is shown, it gets this manager and then runs
			// ShowModeResult and ShowRecoreScore again.
			m_Objects[(int)eObjType.ModeResult].GetComponent<ModeResult>().m_ResultManager = this;
			m_Objects[(int)eObjType.ModeResult].GetComponent<ModeResult>().ShowModeResult();
			m_Objects[(int)eObjType.ModeResult].GetComponent<ModeResult>().ShowRecoreScore();
		}else{
			NGUITools.SetActive(m_Objects[(int)eObjType.ModeResult], false);
		}
	}	

	void SetVisibleTotalResult(bool _view)
	{
		if(_view)
		{
			NGUITools.SetActive(m_Objects[(int)eObjType.TotalResult], true);
			m_Objects[(int)eObjType.TotalResult].GetComponent<TotalResult>().ShowTotalResult();
		}else{
			NGUITools.SetActive(m_Objects[(int)eObjType.TotalResult], false);
		}
	}	
	
	void SetVisibleNewYearEvent(bool _view)
	{
		if(_view)
		{
			NGUITools.SetActive(m_Objects[(int)eObjType.NewYearEvent], true);
			m_Objects[(int)eObjType.NewYearEvent].GetComponent<NewYearEvent>().ShowTotalResult();
			// Hiding the event and the second ShowRecoreScore call happen in the coroutine below,
			// after four seconds.
			StartCoroutine(SetUnVisibleNewYearEvent());
		}
		else
		{		
			NGUITools.SetActive(m_Objects[(int)eObjType.NewYearEvent], false);
		}
	}

	IEnumerator SetUnVisibleNewYearEvent()
	{
		yield return new WaitForSeconds(4f);
		SetVisibleNewYearEvent(false);
		// The flag flips before ShowRecoreScore runs again on the mode result.
		m_IsNewYearEvent = true;
		m_Objects[(int)eObjType.ModeResult].GetComponent<ModeResult>().ShowRecoreScore();
	}
}
