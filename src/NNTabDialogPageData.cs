/*
 * Holds one tab of a tab dialog: a helper object created under the dialog, the page instance it
 * shows, and an optional tab button. The dialog builds one of these per tab through MakeInstance
 * and then Init. It later drives each one through SetActive and SetDeactive, while a checked tab
 * button routes back to the dialog through OnCheckBox.
 */
using UnityEngine;

public class NNTabDialogPageData : MonoBehaviour
{
	protected GameObject m_PageButtionUI;
	protected GameObject m_PagePrefab;
	protected int m_TabIndex;
	protected NNTabDialogPage m_Instance;
	protected bool m_IsActive;
	
	/// <summary>
	/// Live instance count, raised by the constructor and lowered by the finalizer; MakeInstance
	/// uses it only in the helper object's name.
	/// </summary>
	protected static int ms_InstanceIndex = 0;
	
	~NNTabDialogPageData ()
	{
		ms_InstanceIndex--;
	}

	private NNTabDialogPageData () {
		ms_InstanceIndex++;
	}

	/// <summary>
	/// Makes an instance under the parents object.
	/// </summary>
	/// <returns>The instance.</returns>
	/// <param name="parentsObject">Parents object.</param>
	public static NNTabDialogPageData MakeInstance (GameObject parentsObject)
	{
		GameObject go = new GameObject("--" + typeof(NNTabDialogPageData).ToString() + "(" + ms_InstanceIndex + ")", typeof(NNTabDialogPageData));
		NNTabDialogPageData data = go.GetComponent<NNTabDialogPageData>();
		NNUtil.SetParent(go, parentsObject, false);
		return data;
	}
	
	public void OnCheckBox(bool isChecked)
	{
		if (isChecked) {
			// Sends SetActiveTab to the parent object, which is where the owning dialog sits after
			// MakeInstance; RequireReceiver logs an error if nothing there handles it. Unchecking
			// does nothing.
			this.gameObject.transform.parent.SendMessage("SetActiveTab", m_TabIndex, SendMessageOptions.RequireReceiver);
		}
	}

	private void _AttachEventReceiverToButton(bool isSet)
	{
	}

	public void Init (int tabIndex, GameObject prefab, GameObject pageButton, NNTabDialog parent)
	{
		m_TabIndex = tabIndex;

		m_PageButtionUI = pageButton;
		if (m_PageButtionUI != null) {
			_AttachEventReceiverToButton(true);
		}
		
		// A prefab with no parent is cloned, while one already placed under a parent in the scene
		// is used as it is.
		if (prefab.transform.parent == null) {
			m_PagePrefab = GameObject.Instantiate(prefab) as GameObject;
			m_Instance = m_PagePrefab.GetComponent<NNTabDialogPage>();
		}
		else {
			m_PagePrefab = prefab;
			m_Instance = m_PagePrefab.GetComponent<NNTabDialogPage>();
		}

		
		// The page is switched on while it is moved under the dialog and initialised, then
		// switched off again at the end of Init, so each page starts hidden until SetActive.
		NNUtil.SetActive(m_Instance.gameObject, true);
		NNUtil.SetParent(m_Instance.gameObject, parent.gameObject, false);		
		
		m_Instance.parents = parent;
		
		// A nested tab dialog is skipped here because its own Awake already calls OnInitialize.
		if (!(m_Instance is NNTabDialog)) {
			m_Instance.OnInitialize();
		}
		
		NNUtil.SetActive(m_Instance.gameObject, false);

		if (m_Instance == null) {
			Debug.LogError("[ NNTabDialog ] pagePrefab is not NNTabDialogPage Base");
			return ;
		}
	}
	
	/// <summary>
	/// Sets the lock check box.
	/// </summary>
	/// <param name="isLock">If set to <c>true</c> is lock.</param>
	public void SetLockCheckBox(bool isLock)
	{
		if (m_IsActive) {
			return ;
		}
	}

	/// <summary>
	/// Sets the visible check box.
	/// </summary>
	/// <param name="visible">If set to <c>true</c> visible.</param>
	public void SetVisibleCheckBox(bool visible)
	{
		if (m_PageButtionUI != null) {
			NNUtil.SetActive(m_PageButtionUI.gameObject, visible);
		}
	}
	
	/// <summary>
	/// Sets the active.
	/// </summary>
	public void SetActive()
	{
		//ui active
		if (m_PageButtionUI != null) {
			NNUtil.SetActive(m_PageButtionUI.gameObject, true);
			
			_AttachEventReceiverToButton(false);
			_AttachEventReceiverToButton(true);
		}
		
		m_IsActive = true;
		m_Instance.OnActive();		
	}
	
	/// <summary>
	/// Sets the deactive.
	/// </summary>
	public void SetDeactive()
	{
		m_IsActive = false;
		m_Instance.OnDeactive();
	}
}
