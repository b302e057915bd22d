using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nn tab dialog.
/// </summary>
public class NNTabDialog : NNTabDialogPage
{
	/// <summary>
	/// Number Of Tab.
	/// </summary>
	public int m_TabCount;
	
	/// <summary>
	/// Tab Page Array.
	/// </summary>
	public GameObject[] m_TabPageArray;
	
	/// <summary>
	/// When Dialog is Actived, is visible first tab.
	/// </summary>
	public int m_FirstVisibleTabIndex;
	
	/// <summary>
	/// Tab object array.
	/// </summary>
	public GameObject[] m_TabObjArray;
	

	
	/// <summary>
	/// If Active false, Next Active tab will be remind last page.
	/// </summary>
	public bool m_IsRememberPrevTabIndexOnReActive;
	
	public bool m_IsRootDialog;

	protected bool m_IsLockTabChange;

	protected List<NNTabDialogPageData> m_PageDataList = new List<NNTabDialogPageData>();
	protected int m_CurrentActiveTabIndex = -1;
	protected int m_SaveCurrentTabIndex = -1;
	
	protected bool m_IsRootDialogAutoActive = true;

	
	public void ChangeSaveActiveTab(int index)
	{
		m_SaveCurrentTabIndex = index;
	}
	
	public bool isRootDialogAutoActive
	{
		set {
			m_IsRootDialogAutoActive = value;
		}
		get {
			return m_IsRootDialogAutoActive;
		}
	}
	
	/// <summary>
	/// Builds one page data object per tab. A mismatch between m_TabCount and the page array skips
	/// all setup, leaving the list empty.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		if (!_InvalidCheck()) {
			return;
		}
		
		OnInitialize();

		for (int cntTab = 0 ; cntTab < m_TabCount ; cntTab++)
		{
			NNTabDialogPageData p = NNTabDialogPageData.MakeInstance(this.gameObject);
			
			GameObject tabObj = null;
			// Tab buttons are optional per index. A shorter button array leaves the later tabs
			// without one.
			if (m_TabObjArray.Length > cntTab) {
				tabObj = m_TabObjArray[cntTab];
			}
			p.Init(cntTab, m_TabPageArray[cntTab], tabObj, this);
			
			m_PageDataList.Add(p);
		}
		
		OnFinalInitialize();
	}

	protected override void Start()
	{
		base.Start();
		
		// Only a root dialog opens itself. Nested dialogs are opened by their parent page.
		if (m_IsRootDialog && isRootDialogAutoActive) {
			OnActive();
		}
	}
	
	public void SetActiveTab(int tabIndex)
	{
		_ChangeActiveTab(tabIndex, false);
	}
	
	public void SetLockTabChange(bool isLock)
	{
		m_IsLockTabChange = isLock;
		foreach (NNTabDialogPageData data in m_PageDataList) {
			data.SetLockCheckBox(m_IsLockTabChange);
		}
	}

	public override void OnInitialize ()
	{
		base.OnInitialize ();
	}

	protected virtual void OnFinalInitialize()
	{
	}

	protected override void Update()
	{
		base.Update();
	}

	protected void _AllVisibleCheckBox(bool visible)
	{
		foreach (NNTabDialogPageData data in m_PageDataList) {
			data.SetVisibleCheckBox(visible);
		}
	}

	#region Activations.
	public override void OnActive ()
	{
		base.OnActive ();
		
		int activeTabIndex = 0;
		// -1 means no tab has been shown yet.
		if (m_SaveCurrentTabIndex == -1)    // 첫실행.
		{
			activeTabIndex = m_FirstVisibleTabIndex;
		}
		else {
			if (!m_IsRememberPrevTabIndexOnReActive) {    // 탭 리셋. 
				activeTabIndex = m_FirstVisibleTabIndex;
			} else {
				activeTabIndex = m_SaveCurrentTabIndex;
			}
		}
		
		// Forced, so reopening on the same index still activates its page.
		_ChangeActiveTab(activeTabIndex, true);
	}

	public override void OnDeactive ()
	{
		base.OnDeactive ();
		// Uses the saved index because the current index may already be -1. The saved index is
		// kept for remembering on reopen.
		NNTabDialogPageData currentTabData = _GetTabData(m_SaveCurrentTabIndex);
		if (currentTabData != null) {
			currentTabData.SetDeactive();
		}
		
		m_CurrentActiveTabIndex = -1;
	}
	#endregion

	
	/// <summary>
	/// Changes the active_ tab.
	/// </summary>
	/// <param name="tabIndex">Tab index.</param>
	/// <param name="force">If set to <c>true</c> force.</param>
	public void _ChangeActiveTab (int tabIndex, bool force)
	{
		//invalidcheck
		if (!_IsValidTabIndex(tabIndex)) {
			return;
		}
		
		// already actived 
		if (!force && m_CurrentActiveTabIndex == tabIndex) {
			return;
		}
		//In check box btn sendmessage Check Lock!
		if (m_IsLockTabChange) {
			return;
		}
		
		//TabData Actived, And call OnchangedTab
		_DoChangeTab(tabIndex);
	}

	/// <summary>
	/// If Tab Changing, Will be called this function.
	/// </summary>
	/// <param name="prevTabIndex">Prev tab index.</param>
	/// <param name="curTabIndex">Current tab index.</param>
	public virtual void OnChangedTab(int prevTabIndex, int curTabIndex)
	{
	}
	
	private bool _InvalidCheck()
	{
		bool isInvalid = false;
		
		// Page count must match m_TabCount and the first tab must be in range. A negative first
		// index is not rejected here.
		if (m_TabCount != m_TabPageArray.Length) {
			isInvalid = true;
		}
		if (!isInvalid && m_FirstVisibleTabIndex >= m_TabCount) {
			isInvalid = true;
		}

		if (isInvalid) {
			Debug.LogError("[ NNTabDialog ] Fail Awake");
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Do the change tab.
	/// </summary>
	/// <param name="tabIndex">Tab index.</param>
	private void _DoChangeTab(int tabIndex)
	{
		
		// Deactivates the old page before activating the new one, so only one page is shown at a
		// time.
		NNTabDialogPageData prevTabData = _GetTabData(m_CurrentActiveTabIndex);
		NNTabDialogPageData N_tabData = _GetTabData(tabIndex);
	
		if (prevTabData != null) {
			prevTabData.SetDeactive();
		}
		N_tabData.SetActive();
		
		// Passes the saved index as "prev", which is the last tab shown even after a close and
		// reopen.
		OnChangedTab(m_SaveCurrentTabIndex, tabIndex);
		m_SaveCurrentTabIndex = tabIndex;
		m_CurrentActiveTabIndex = tabIndex;
	}
	
	/// <summary>
	/// Gets the tab data.
	/// </summary>
	/// <returns>The tab data.</returns>
	/// <param name="tabIndex">Tab index.</param>
	private NNTabDialogPageData _GetTabData (int tabIndex)
	{
		// Any negative index means no tab. An index past the list throws.
		if (tabIndex < 0) {
			return null;
		}
		return m_PageDataList[tabIndex];
	}
	
	/// <summary>
	/// Determines whether this instance is valid tab index the specified tabIndex.
	/// </summary>
	/// <returns><c>true</c> if this instance is valid tab index the specified tabIndex; otherwise, <c>false</c>.</returns>
	/// <param name="tabIndex">Tab index.</param>
	private bool _IsValidTabIndex(int tabIndex)
	{
		// Only the upper bound is checked. A negative index passes and would fail on lookup.
		if (tabIndex >= m_TabCount) {
			return false;
		}
		return true;
	}	
}
