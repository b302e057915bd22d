/*
 * Popup for a car's skill screen. Create loads UI/XClassPopup, keeps the component on the loaded
 * root as the single static instance, stores the result handler and initialises the equip and
 * inventory panels. OnExit reports Done, then ReleaseObject resets both panels, destroys the popup
 * and clears the instance.
 */
using UnityEngine;

public class XClassPop : PopupBase
{
	static XClassPop ms_Instance = null;
	public static XClassPop instance
	{
		get
		{
			return ms_Instance;
		}
	}

	protected	CarDynamicData				m_CarDynamicData = null;

	public			UICarEquipSkill			m_UIEquipSkill;
	public			UICarInventorySkill		m_UICarInventorySkill;

	public static XClassPop Create(CarDynamicData carDynamicData, PopupStd.ResultHandle resultHandle)
	{
		// A temporary instance only serves to call SetPopup; the component found on the loaded
		// root replaces it.
		ms_Instance = new XClassPop();

		GameObject popupRoot = ms_Instance.SetPopup("UI/XClassPopup");

		ms_Instance = popupRoot.GetComponent<XClassPop>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init(carDynamicData);
		return ms_Instance;
	}
	
	public static void ReleaseObject()
	{
		// The null check makes a second release, or one before Create, do nothing.
		if (null == ms_Instance)
		{
			return;
		}
		ms_Instance.m_UIEquipSkill.Reset();
		ms_Instance.m_UICarInventorySkill.Reset();

		ms_Instance.DestroyObj(instance.gameObject);
		ms_Instance = null;
	}

	private void Init(CarDynamicData carDynamicData)
	{
		m_CarDynamicData = carDynamicData;
		m_UIEquipSkill.Init(m_CarDynamicData);
		m_UICarInventorySkill.Init(m_CarDynamicData);
	}

	private void OnExit()
	{
		SendResult( PopupResult.eResultType.Done, null );
		ReleaseObject();
	}
}
