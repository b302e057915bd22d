/*
 * Acts as a pooled row slot in the ranking scroll list. Set stores the user data, content prefab
 * and move type. DoActive shows the slot, creates its content child on first activation and fills
 * it once. Clear destroys the content and detaches the slot so the list can queue it for reuse.
 */
using System;
using UnityEngine;

public class UIGlobalRankScrollLayerUnit : MonoBehaviour
{
	private GlobalRankingUserData m_Rankingdata;

	private GlobalRankingDefine.eMoveClassType m_MoveClassType;

	protected UIGlobalRankUserUnit m_ContentsUnit;

	protected GameObject m_ContentsUnitPrefab;

	protected bool m_IsInitUpdateUI;

	public bool isInitUpdateUI
	{
		get
		{
			return this.m_IsInitUpdateUI;
		}
		set
		{
			this.m_IsInitUpdateUI = value;
		}
	}

	public void Clear()
	{
		this.DoDeactive();
		this.m_IsInitUpdateUI = false;
		base.gameObject.transform.parent = null;
		this.m_Rankingdata = null;
		if (this.m_ContentsUnit)
		{
			UnityEngine.Object.DestroyImmediate(this.m_ContentsUnit.gameObject);
			this.m_ContentsUnit = null;
		}
	}

	public void Set(GlobalRankingUserData data, GameObject contentsPrefab, GlobalRankingDefine.eMoveClassType _moveClassType)
	{
		// Passing the same data object again keeps the stored prefab and move type, even if
		// different ones are given.
		if (this.m_Rankingdata == data)
		{
			return;
		}
		this.m_ContentsUnitPrefab = contentsPrefab;
		this.m_Rankingdata = data;
		this.m_MoveClassType = _moveClassType;
	}

	public void DoActive()
	{
		NNUtil.SetActive(base.gameObject, true);
		this.MakeContentsUnit();
		// The flag lets repeated activations during scrolling skip the full refresh; Clear resets
		// it, so a reused slot fills its content again.
		if (!this.m_IsInitUpdateUI)
		{
			this.UpdateUIAll();
			this.m_IsInitUpdateUI = true;
		}
	}

	public void DoDeactive()
	{
		NNUtil.SetActive(base.gameObject, false);
	}

	public void UpdateUIAll()
	{
		this.m_ContentsUnit.Init(this.m_Rankingdata, this.m_MoveClassType);
		this.m_ContentsUnit.UpdateUIAll();
	}

	private void MakeContentsUnit()
	{
		if (this.m_ContentsUnit != null)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(this.m_ContentsUnitPrefab) as GameObject;
		gameObject.name = "Contents";
		this.m_ContentsUnit = gameObject.GetComponent<UIGlobalRankUserUnit>();
		NNUtil.SetParent(this.m_ContentsUnit.gameObject, base.gameObject, true);
	}
}
