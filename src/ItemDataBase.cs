/*
 * Maps random item indices to the pair of item codes each one grants. The inst getter creates the
 * table once and fills it with Build, which registers indices 19 to 50, each paired with two
 * eItemCode values. GetItemIndexFromRandomIndex treats any index above 18 as a random pick and
 * expands it through a linear search of that table. Lower indices pass through as a single item
 * code.
 */
using System.Collections.Generic;
using static CRSystem;
using UnityEngine;

public class ItemData
{
	#region ProtectedField
	protected long m_RandomIndex;
	/// <summary>
	/// Holds the granted item codes as longs; SetIndexList replaces the list with a new two-element
	/// one.
	/// </summary>
	protected List<long> m_Index = new List<long>();
	#endregion ProtectedField

	public ItemData()
    {
    }

	#region PublicProperty
	public long randomIndex
	{
		get
        {
		return m_RandomIndex;
		}
		set
        {
		m_RandomIndex = value;
		}
	}
	public List<long> index
	{
		get
		{
			return m_Index;
		}
		set
        {
			m_Index = value;
        }
	}
	#endregion PublicProperty

	/// <summary>
	/// Assigns a new list rather than clearing the old one, so a list obtained earlier through
	/// index keeps its previous contents.
	/// </summary>
	public void SetIndexList(long index_1, long index_2)
    {
		List<long> t_list = new List<long>();

		t_list.Add(index_1);
		t_list.Add(index_2);

		index = t_list;
    }
}

public class ItemDataBase
{
	#region ProtectedField
	protected List<ItemData> m_ItemList = new List<ItemData>();
	#endregion ProtectedField

	#region ItemDataBaseLoader
	protected static ItemDataBase ms_Instance = null;
	public static ItemDataBase inst
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new ItemDataBase();
				ms_Instance.Build();
			}

			return ms_Instance;
		}
	}
	#endregion ItemDatabaseLoader

	/// <summary>
	/// The threshold 18 separates plain item codes from the combination indices that Build starts
	/// at 19: 18 is plain and 19 is random.
	/// </summary>
	public bool isRandomItem(long itemIndex)
    {
		if (itemIndex > 18)
			return true;
		else
			return false;
    }

	/// <summary>
	/// outlist is always a new list. For example, 21 finds the entry built with TB_BestOil and
	/// TB_OneShot and returns those two codes in that order, while 5 returns only eItemCode 5.
	/// </summary>
	public void GetItemIndexFromRandomIndex(long randomIndex, out List<eItemCode> outlist)
    {
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log(randomIndex.ToString());
		}
		outlist = new List<eItemCode>();
		if (isRandomItem(randomIndex))
        {
			ItemData data = GetItemDataFromRandomIndex(randomIndex);
			for (int i = 0; i < data.index.Count; ++i)
			{
				outlist.Add((eItemCode)data.index[i]);
				if (Glocalization.instance.spec.isDebugLog)
				{
					Debug.Log(i);
				}
			}
			return;
        }
		else
        {
			outlist.Add((eItemCode)randomIndex);
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log(randomIndex);
			}
			return;
        }
    }

	/// <summary>
	/// Returns the first entry matching randomIndex, or null when the index has no entry, such as
	/// an index above 50.
	/// </summary>
	public ItemData GetItemDataFromRandomIndex(long randomIndex)
    {
		foreach(ItemData data in m_ItemList)
        {
			if (data.randomIndex == randomIndex)
				return data;
        }

		return null;
    }

	/// <summary>
	/// 정렬된 순서로 넣어줘야한다.
	/// </summary>
	protected void Build()
    {
		// Each call appends one entry, so the order here is the list order the first-match search
		// walks.
		_AddItemData(19, eItemCode.TB_BestOil, eItemCode.TB_Nos);
		_AddItemData(20, eItemCode.TB_BestOil, eItemCode.TB_Emergency);
		_AddItemData(21, eItemCode.TB_BestOil, eItemCode.TB_OneShot);
		_AddItemData(22, eItemCode.TB_BestOil, eItemCode.TB_FrontSensor);
		_AddItemData(23, eItemCode.TB_BestOil, eItemCode.TB_NosEx);
		_AddItemData(24, eItemCode.TB_BestOil, eItemCode.TB_OneShotEx);
		_AddItemData(25, eItemCode.TB_BestOil, eItemCode.TB_EmergencyEx);
		_AddItemData(26, eItemCode.TB_BestOil, eItemCode.TB_FrontSensorEx);
		_AddItemData(27, eItemCode.TB_Nos, eItemCode.TB_Emergency);
		_AddItemData(28, eItemCode.TB_Nos, eItemCode.TB_OneShot);
		_AddItemData(29, eItemCode.TB_Nos, eItemCode.TB_FrontSensor);
		_AddItemData(30, eItemCode.TB_Nos, eItemCode.TB_OneShotEx);
		_AddItemData(31, eItemCode.TB_Nos, eItemCode.TB_EmergencyEx);
		_AddItemData(32, eItemCode.TB_Nos, eItemCode.TB_FrontSensorEx);
		_AddItemData(33, eItemCode.TB_Emergency, eItemCode.TB_OneShot);
		_AddItemData(34, eItemCode.TB_Emergency, eItemCode.TB_FrontSensor);
		_AddItemData(35, eItemCode.TB_Emergency, eItemCode.TB_NosEx);
		_AddItemData(36, eItemCode.TB_Emergency, eItemCode.TB_OneShotEx);
		_AddItemData(37, eItemCode.TB_Emergency, eItemCode.TB_FrontSensorEx);
		_AddItemData(38, eItemCode.TB_OneShot, eItemCode.TB_FrontSensor);
		_AddItemData(39, eItemCode.TB_OneShot, eItemCode.TB_NosEx);
		_AddItemData(40, eItemCode.TB_OneShot, eItemCode.TB_EmergencyEx);
		_AddItemData(41, eItemCode.TB_OneShot, eItemCode.TB_FrontSensorEx);
		_AddItemData(42, eItemCode.TB_FrontSensor, eItemCode.TB_NosEx);
		_AddItemData(43, eItemCode.TB_FrontSensor, eItemCode.TB_OneShotEx);
		_AddItemData(44, eItemCode.TB_FrontSensor, eItemCode.TB_EmergencyEx);
		_AddItemData(45, eItemCode.TB_NosEx, eItemCode.TB_OneShotEx);
		_AddItemData(46, eItemCode.TB_NosEx, eItemCode.TB_EmergencyEx);
		_AddItemData(47, eItemCode.TB_NosEx, eItemCode.TB_FrontSensorEx);
		_AddItemData(48, eItemCode.TB_OneShotEx, eItemCode.TB_EmergencyEx);
		_AddItemData(49, eItemCode.TB_OneShotEx, eItemCode.TB_FrontSensorEx);
		_AddItemData(50, eItemCode.TB_EmergencyEx, eItemCode.TB_FrontSensorEx);
	}

	/// <summary>
	/// The item codes are cast to int and then widened to long when stored.
	/// </summary>
	protected void _AddItemData(long randomIndex, eItemCode itemIndex_1, eItemCode itemIndex_2)
    {
		ItemData data = new ItemData();
		data.SetIndexList((int)itemIndex_1, (int)itemIndex_2);
		data.randomIndex = randomIndex;
		m_ItemList.Add(data);
	}
}
