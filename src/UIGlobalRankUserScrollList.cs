/*
 * Builds and maintains the scrolling list of ranked users. Init starts a coroutine that takes or
 * creates a pooled row per user and tags each row as upgrade, downgrade or normal against the
 * player's class data. Once isInit is set, Update checks the rows against the parent panel's clip
 * range every frame, so row contents are built only when a row comes near the view.
 * RemoveGlobalRankUnit returns the rows to the pool for the next Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGlobalRankUserScrollList : MonoBehaviour
{
	public GameObject RankingUnit;

	public UILabel defaultLabel;

	public UIPanel scrollPanel;

	public GameObject globalRankScrollContentsUnit;

	private List<UIGlobalRankScrollLayerUnit> rankUnitList = new List<UIGlobalRankScrollLayerUnit>();

	protected Queue<UIGlobalRankScrollLayerUnit> m_ScrollUnitPool = new Queue<UIGlobalRankScrollLayerUnit>();

	private GlobalRankingUserData myRankData;

	private bool isInit;

	public void Init(List<GlobalRankingUserData> dataList, bool isExistGroup)
	{
		// Clearing isInit first stops Update from clipping while rows are rebuilt; without a group
		// nothing is built and clipping stays off.
		this.isInit = false;
		if (!isExistGroup)
		{
			return;
		}
		base.StartCoroutine(this.SmoothInitScrollUnit(dataList));
	}

	private IEnumerator SmoothInitScrollUnit(List<GlobalRankingUserData> dataList)
	{
		Loading.Create(string.Empty, new object[0]);
		// Yielding one frame lets the loading indicator appear before the row loop starts.
		yield return null;
		GlobalRankingCommonData commonData = GlobalRankingDataBase.instance.GetCommonData();
		GlobalRankingClassData classData = GlobalRankingDataBase.instance.GetClassData(commonData.m_eClassType);
		this.myRankData = null;
		float unitHeight = base.GetComponent<UIGrid>().cellHeight;
		int smoothStep = 0;
		foreach (GlobalRankingUserData iter in dataList)
		{
			// Yields a frame every 20 rows, e.g. 100 users add five yields, so creating rows is
			// spread over several frames.
			if (++smoothStep >= 20)
			{
				smoothStep = 0;
				yield return null;
			}
			GlobalRankingDefine.eMoveClassType moveClassType = this.CompareGlobalRank(iter, classData);
			this._MakeUnitAndSet(iter, moveClassType);
			if (iter.m_IsMe)
			{
				this.myRankData = iter;
			}
		}
		NGUITools.SetActive(this.defaultLabel.gameObject, false);
		base.GetComponent<UIGrid>().Reposition();
		// Scrolls the grid so the player's own row is near the top of the view, then clamps the
		// scroll so it does not go past the top of the list. Clipping starts once the rows are
		// placed, whether or not the player is in the list.
		if (this.myRankData != null)
		{
			Vector3 myPos = base.GetComponent<UIGrid>().transform.localPosition;
			myPos.y -= 72.969f;
			// The grid rises one cell height for each rank above the player, e.g. rank 11 with a
			// cell height of 100 raises it by 1000.
			base.GetComponent<UIGrid>().transform.localPosition = new Vector3(myPos.x, myPos.y + (float)(this.myRankData.m_Rank - 1) * unitHeight, myPos.z);
			if (base.GetComponent<UIGrid>().transform.localPosition.y < -75.54555f)
			{
				Vector3 pos = base.GetComponent<UIGrid>().transform.localPosition;
				pos.y = -75.54555f;
				base.GetComponent<UIGrid>().transform.localPosition = pos;
			}
		}
		this.isInit = true;
		Loading.ReleaseObject();
		yield break;
	}

	private void OnPopupExit()
	{
		UIGlobalRankingPopup.ms_Instance.OnExit();
	}

	public GlobalRankingDefine.eMoveClassType CompareGlobalRank(GlobalRankingUserData userData, GlobalRankingClassData classData)
	{
		GlobalRankingDefine.eMoveClassType result = GlobalRankingDefine.eMoveClassType.MaxCount;
		// A range of zero or less turns that side off, so when both ranges are zero every user is
		// normal. E.g. upgrade 10, downgrade 50: rank 10 is upgrade, rank 50 downgrade, rank 30
		// normal.
		if (userData.m_Rank <= classData.m_UpGradeRange && classData.m_UpGradeRange > 0)
		{
			result = GlobalRankingDefine.eMoveClassType.UpgadeUser;
		}
		else if (userData.m_Rank >= classData.m_DownGradeRange && classData.m_DownGradeRange > 0)
		{
			result = GlobalRankingDefine.eMoveClassType.DegradeUser;
		}
		else
		{
			result = GlobalRankingDefine.eMoveClassType.NormalUser;
		}
		return result;
	}

	public void RemoveGlobalRankUnit()
	{
		foreach (UIGlobalRankScrollLayerUnit unit in this.rankUnitList)
		{
			// Clear destroys each row's content and detaches the row before it is queued for reuse
			// by _CreateUnit.
			unit.Clear();
			this.m_ScrollUnitPool.Enqueue(unit);
		}
		this.rankUnitList.Clear();
	}

	private UIGlobalRankScrollLayerUnit _CreateUnit()
	{
		UIGlobalRankScrollLayerUnit unit = null;
		if (this.m_ScrollUnitPool.Count != 0)
		{
			unit = this.m_ScrollUnitPool.Dequeue();
		}
		// A newly made row starts inactive; both new and pooled rows are then reparented under
		// this grid.
		if (unit == null)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.RankingUnit) as GameObject;
			gameObject.name = "FriendRankScrollLayerUnit";
			unit = gameObject.GetComponent<UIGlobalRankScrollLayerUnit>();
			NNUtil.SetActive(unit.gameObject, false);
		}
		NNUtil.SetParent(unit.gameObject, base.gameObject, true);
		return unit;
	}

	private void _MakeUnitAndSet(GlobalRankingUserData dataList, GlobalRankingDefine.eMoveClassType _moveClassType)
	{
		UIGlobalRankScrollLayerUnit unit = this._CreateUnit();
		this.rankUnitList.Add(unit);
		NNUtil.SetActive(unit.gameObject, true);
		unit.Set(dataList, this.globalRankScrollContentsUnit, _moveClassType);
		base.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Clipping runs only after init has placed the rows.
	/// </summary>
	private void Update()
	{
		if (!this.isInit)
		{
			return;
		}
		Vector4 clipRange = base.transform.parent.GetComponent<UIPanel>().clipRange;
		this.Clipping(clipRange, this.rankUnitList);
	}

	/// <summary>
	/// Rows farther than 1.5 times the clip height from the view centre, offset by the player's
	/// row when present, are deactivated; rows inside that band are activated.
	/// </summary>
	private void Clipping(Vector4 _clipRange, List<UIGlobalRankScrollLayerUnit> _unitList)
	{
		float cellHeight = base.GetComponent<UIGrid>().cellHeight;
		// Matches the (rank - 1) * cellHeight shift applied to the grid in SmoothInitScrollUnit,
		// e.g. rank 6 with a cell height of 100 moves the band centre by 500.
		int rankOffset = (this.myRankData != null) ? this.myRankData.m_Rank - 1 : 0;
		foreach (UIGlobalRankScrollLayerUnit unit in _unitList)
		{
			// E.g. with a clip centre y of 0, a height of 400 and no offset, rows with a local y
			// above 600 or below -600 are deactivated.
			if (_clipRange.y - (float)rankOffset * cellHeight + _clipRange.w * 1.5f < unit.transform.localPosition.y || _clipRange.y - (float)rankOffset * cellHeight - _clipRange.w * 1.5f > unit.transform.localPosition.y)
			{
				unit.DoDeactive();
			}
			else if (_clipRange.y - (float)rankOffset * cellHeight + _clipRange.w * 1.5f > unit.transform.localPosition.y || _clipRange.y - (float)rankOffset * cellHeight - _clipRange.w * 1.5f < unit.transform.localPosition.y)
			{
				unit.DoActive();
			}
		}
	}
}
