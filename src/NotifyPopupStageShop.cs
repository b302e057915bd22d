/*
 * Shop stage of the notify-popup system, holding a once-a-day condition group for the ExItemDesc
 * popup. The condition is built when the component is constructed. PopExItemDesc checks it and,
 * when it passes, marks the state, opens ExItemDesc with the shared result handle and waits on the
 * PopupResultCheck coroutine. MakeInstance builds a new scene-persistent object carrying this
 * component, and DestroyInstance removes it immediately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class NotifyPopupStageShop : NotifyPopupStage
{
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_ExItemDescPop      = new NotifyPopupCondition.ConditionGroup();
	}

	PopupCondition				m_PopupCondition	= new PopupCondition();

	//------------------------------------------------------------------------------
	// Life Cycle
	//------------------------------------------------------------------------------
	public NotifyPopupStageShop()
	{
		m_eStageType = NotifyPopupDatabase.eStageType.Shop;

		_BuildExItemDescCondition();
	}

	//------------------------------------------------------------------------------
	// Static
	//------------------------------------------------------------------------------
	private static NotifyPopupStageShop ms_Instance = null;
	/// <summary>
	/// Each call creates a new object and points ms_Instance at it; DontDestroyOnLoad keeps it
	/// across scene loads until DestroyInstance.
	/// </summary>
	public static NotifyPopupStageShop MakeInstance()
	{
		GameObject kObject = new GameObject(
			"Temp Instance of " + typeof(NotifyPopupStageShop).ToString(),
			new System.Type[] { typeof(NotifyPopupStageShop) });
		ms_Instance = kObject.GetComponent<NotifyPopupStageShop>();

		DontDestroyOnLoad(kObject);
		return ms_Instance;
	}

	public static void DestroyInstance()
	{
		if (ms_Instance != null)
		{
			DestroyImmediate( ms_Instance.gameObject );
			ms_Instance = null;
		}
	}
	
	//------------------------------------------------------------------------------
	// Member method
	//------------------------------------------------------------------------------
	// 실제 작업 Coroutine
	protected override IEnumerator _Execute()
	{
		return null;
	}

	//------------------------------------------------------------------------------
	// 상점에서 발생 하는 팝업
	//------------------------------------------------------------------------------
	IEnumerator PopExItemDesc()
	{
		ResetPopupStateData();
		// If the check fails, the coroutine ends at once with the state left as reset.
		if (m_PopupCondition.m_ExItemDescPop.Check() == true)
		{
			m_PopupStateData.isPassCondition = true;
			ExItemDescPop.Create( m_PopupResultHandle );
			
			// Started by name, so a coroutine method called PopupResultCheck must exist on this
			// class or its base.
			yield return StartCoroutine("PopupResultCheck");
		}
	}


	void _BuildExItemDescCondition()
	{
		// 하루 한번
		NotifyPopupCondition.OneDay kCondition = new NotifyPopupCondition.OneDay();
		kCondition.Init( "OpenExItemDesc" );
		m_PopupCondition.m_ExItemDescPop.AddCondition( kCondition );
	}

}
