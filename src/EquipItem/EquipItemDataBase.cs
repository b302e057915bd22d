/*
 * Defines the equipment item tables and two lazily created Unity singletons that load them from
 * JSON text supplied by AssetBundleManager. EquipItemDataBase parses the item array into
 * EquipItemData keyed by Index, each with an embedded MainOption. It then reads the per-grade sell
 * prices and the draw and expansion costs from the same JSON root. EquipItemSubOptionDB does the
 * same for SubOption records. ItemSubOptionData fills one item's sub-option slots from the lowest
 * free slot upward, fetching options by ID from EquipItemSubOptionDB, whose first access triggers
 * its own load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EquipItem
{
	/// <summary>
	/// Static description of one equipment item, filled from one JSON object by Build.
	/// </summary>
	public class EquipItemData
	{		
		protected int m_index;
		protected bool m_isNewItem;			// 아이템을 처음 본 상태
		protected EquipItemDefines.eItemGrade m_itemgrade;
		protected string m_NameCode;
		protected string m_IconFileName;

		protected int m_suboptionID_1;
		protected int m_suboptionID_2;

		protected MainOption m_mainOption = new MainOption();

		public EquipItemData()
		{

		}

		/// <summary>
		/// Reads every field by a fixed key name. ItemGrade arrives as text and is converted
		/// through StrToEnum, and the nested MainOptionDB object is handed to the main option. It
		/// returns true once all reads complete.
		/// </summary>
		public bool Build(JSONObject jsObject)
		{
			string temp = string.Empty;

			m_isNewItem = jsObject.GetBoolean("IsNewItem");
			m_index = jsObject.GetInt("Index");
			m_NameCode = jsObject.GetString("NameCode");

			temp = jsObject.GetString("ItemGrade");
			m_itemgrade = EquipItemDefines.StrToEnum.GetItemGrade(temp);

			m_IconFileName = jsObject.GetString("IconFileName");

			m_suboptionID_1 = jsObject.GetInt("SubOptionID_1");
			m_suboptionID_2 = jsObject.GetInt("SubOptionID_2");

			JSONObject mainOptionData = jsObject.GetJSONObject("MainOptionDB");
			m_mainOption.Build(mainOptionData);

			return true;
		}

		public bool isNewItem
		{
			get
			{
				return m_isNewItem;
			}
			set
			{
				m_isNewItem = value;
			}
		}

		public int index
		{
			get
			{
				return m_index;
			}
		}

		public EquipItemDefines.eItemGrade itemgrade
		{
			get
			{
				return m_itemgrade;
			}
			set
			{
				m_itemgrade = value;
			}
		}

		public string itemName
		{
			get
			{
				return m_NameCode;
			}
			set
			{
				m_NameCode = value;
			}
		}

		public string iconFileName
		{
			get
			{
				return m_IconFileName;
			}
			set
			{
				m_IconFileName = value;
			}
		}

		public int suboptionID_1
		{
			get
			{
				return m_suboptionID_1;
			}
		}

		public int suboptionID_2
		{
			get
			{
				return m_suboptionID_2;
			}
		}

		/// <summary>
		/// Compares the text against each grade's enum name in ascending order. An unmatched string
		/// returns MAX_COUNT_GRADE, which serves as the not-found result.
		/// </summary>
		public EquipItemDefines.eItemGrade GetItemGrade(string itemgrade)
		{
			for (int i = 0; i < (int)EquipItemDefines.eItemGrade.MAX_COUNT_GRADE; ++i)
			{
				if(((EquipItemDefines.eItemGrade)i).ToString() == itemgrade)
				{
					return (EquipItemDefines.eItemGrade)i;
				}
			}

			return EquipItemDefines.eItemGrade.MAX_COUNT_GRADE;
		}

		public MainOption mainOption
		{
			get
			{
				return m_mainOption;
			}
		}
	}

	/// <summary>
	/// Sell price per item grade, indexed by the grade's numeric value.
	/// </summary>
	class SellCostDB
	{
		public int[] m_SellCost = new int[(int)EquipItemDefines.eItemGrade.MAX_COUNT_GRADE];

		public SellCostDB()
		{

		}

		/// <summary>
		/// Each grade's enum name is the JSON key for its price, so the JSON keys must spell those
		/// names exactly.
		/// </summary>
		public bool Build(JSONObject jsObject)
		{
			for (int i=0; i<(int)EquipItemDefines.eItemGrade.MAX_COUNT_GRADE; ++i)
			{
				EquipItemDefines.eItemGrade itemgrade = (EquipItemDefines.eItemGrade)i;
				string itemGradeStr = itemgrade.ToString();

				m_SellCost[i] = jsObject.GetInt(itemGradeStr);
			}

			return true;
		}

		/// <summary>
		/// Grades at or past the array length, including MAX_COUNT_GRADE from a failed name match,
		/// return 0 instead of throwing.
		/// </summary>
		public int GetSellCost(EquipItemDefines.eItemGrade itemgrade)
		{
			if (m_SellCost.Length <= (int)itemgrade)
				return 0;

			return m_SellCost[(int)itemgrade];
		}
	}

	class EquipItemCost
	{
		protected int m_GotchaGold = 0;				// 기본 뽑기 골드 가격
		protected int m_GotchaTrophy = 0;				// 기본 뽑기 트로피 가격
		protected int m_ExtendInvenTrophy = 0;		// 인벤토리 공간 확장 가격
		protected int m_ExtendSlotTrophy = 0;			// 슬롯 공간 확장 가격
		
		public EquipItemCost()
		{

		}

		/// <summary>
		/// Each value is logged only when the localization spec enables debug logging.
		/// </summary>
		public bool Build(JSONObject jsObject)
		{
			m_GotchaGold = jsObject.GetInt("GotchaGold");
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("m_GotchaGold : " + m_GotchaGold);
			}
			m_GotchaTrophy = jsObject.GetInt("GotchaTrophy");
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("m_GotchaTrophy : " + m_GotchaTrophy);
			}
			m_ExtendInvenTrophy = jsObject.GetInt("ExtendInven");
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("m_ExtendInvenTrophy : " + m_ExtendInvenTrophy);
			}
			m_ExtendSlotTrophy = jsObject.GetInt("ExtendSlot");
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("m_ExtendSlotTrophy : " + m_ExtendSlotTrophy);
			}

			return true;
		}

		public int GotchaGold
		{
			get
			{
				return m_GotchaGold;
			}
		}

		public int GotchaTrophy
		{
			get
			{
				return m_GotchaTrophy;
			}
		}

		public int ExtendInvenTrophy
		{
			get
			{
				return m_ExtendInvenTrophy;
			}
		}

		public int ExtendSlotTrophy
		{
			get
			{
				return m_ExtendSlotTrophy;
			}
		}
	}
	/// <summary>
	/// 장착한 아이템에서만 사용하는 클래스
	/// </summary>
	public class ItemSubOptionData
	{
		protected EquipItemDynamicData m_OnwerItemData = null;
		protected SubOption[] m_SubOptionInven = new SubOption[(int)EquipItemDefines.eOptionCount.MAX_COUNT];		// 관리해야하기때문에 Container 종류를 2로 고정
		
		public ItemSubOptionData()
		{

		}

		/// <summary>
		/// Records the owning item; Reset clears only the slots and keeps this link.
		/// </summary>
		public void Init(EquipItemDynamicData itemData)
		{
			m_OnwerItemData = itemData;
		}

		/// <summary>
		/// Empties every slot, so the next AddSubOption call fills slot 0 again.
		/// </summary>
		public void Reset()
		{
			for(int i=0; i<(int)EquipItemDefines.eOptionCount.MAX_COUNT; ++i)
			{
				m_SubOptionInven[i] = null;
			}
		}

		/// <summary>
		/// 지정한 인덱스로 서브옵션을 세팅한다.
		/// </summary>
		public void AddSubOption(int optionID)
		{
			// The lookup creates and loads the sub-option singleton on first use. An unknown ID
			// logs a warning and leaves every slot unchanged.
			SubOption option = EquipItemSubOptionDB.instance.GetSubOptionByIndex(optionID);
			if(option == null)
			{
				Debug.LogWarning("failed not found suboptionData");
				return;
			}
			AddSubOption(option);
		}

		/// <summary>
		/// 자동으로 서브 옵션을 세팅한다.
		/// </summary>
		public void AddSubOption(SubOption suboptionData)
		{
			// Writes into the lowest empty slot. The SubOption stored is the database's own
			// instance, not a copy.
			EquipItemDefines.eOptionCount emptyoption = GetEmptyOptionSlot();
			_AddSubOption(suboptionData, emptyoption);
		}

		private void _AddSubOption(SubOption suboptionData, EquipItemDefines.eOptionCount optionPos)
		{			
			m_SubOptionInven[(int)optionPos] = suboptionData;
		}

		/// <summary>
		/// Returns null for an empty slot.
		/// </summary>
		public SubOption GetSubOption(EquipItemDefines.eOptionCount optionPos)
		{
			return m_SubOptionInven[(int)optionPos];
		}

		/// <summary>
		/// An empty slot yields an empty string, and a filled one yields a text key built from the
		/// option's Index, for example SubOptionDesc_12 for index 12.
		/// </summary>
		public string GetSubOptionDesc(EquipItemDefines.eOptionCount optionPos)
		{
			if (m_SubOptionInven[(int)optionPos] == null)
				return string.Empty;

			return m_SubOptionInven[(int)optionPos].GetSubOptionDescriptionCode();
		}

		/// <summary>
		/// 현재 세팅되지 않은 옵션중에 가장 낮은 인덱스 리턴
		/// </summary>
		public EquipItemDefines.eOptionCount GetEmptyOptionSlot()
		{
			// For example, with slot 0 filled and slot 1 empty this returns slot 1, and with no
			// empty slot it returns MAX_COUNT.
			for (int i = 0; i < (int)EquipItemDefines.eOptionCount.MAX_COUNT; ++i)
			{
				if (m_SubOptionInven[i] == null)
					return (EquipItemDefines.eOptionCount)i;
			}

			return EquipItemDefines.eOptionCount.MAX_COUNT;
		}

	}

	/// <summary>
	/// Holds item definitions by Index plus the sell-cost and item-cost tables; the instance getter
	/// loads all three on first access.
	/// </summary>
	class EquipItemDataBase : MonoBehaviour
	{						
		public string m_EditModePath = string.Empty;
		public string m_Filename = string.Empty;
		
		public SellCostDB m_SellCostDB = new SellCostDB();
		public EquipItemCost m_EquipItemCost = new EquipItemCost();

		/// <summary>
		/// Keyed by item Index. A later JSON entry with the same Index replaces the earlier one
		/// because the indexer assignment overwrites.
		/// </summary>
		private Dictionary<int, EquipItemData> m_EquipItemContainer = new Dictionary<int, EquipItemData>();

		private static EquipItemDataBase ms_Instance = null;
		public static EquipItemDataBase instance
		{
			get
			{
				if (ms_Instance == null)
				{
					GameObject equipItemDB = Instantiate(Resources.Load("DataBase/EquipItemDataBase")) as GameObject;
					DontDestroyOnLoad(equipItemDB);
					ms_Instance = equipItemDB.GetComponent<EquipItemDataBase>();
					ms_Instance.LoadDataBae();
				}

				return ms_Instance;
			}
		}

		/// <summary>
		/// Parses the items first, then SellCostDB, then EquipItemCost, all from the same JSON
		/// root.
		/// </summary>
		public void LoadDataBae()
		{
			string dataString = AssetBundleManager.instance.GetResourceDBFile("EquipItemDataBase");
			JSONObject _jsonData = new JSONObject(dataString);
			JSONObject[] equipItemArray = _jsonData.GetJSONArray("EquipItemDataArray");
			
			foreach(JSONObject itemData in equipItemArray)
			{
				EquipItemData temp = new EquipItemData();
				if (!temp.Build(itemData))
					continue;

				m_EquipItemContainer[temp.index] = temp;
			}

			JSONObject sellCostData = _jsonData.GetJSONObject("SellCostDB");
			m_SellCostDB.Build(sellCostData);

			JSONObject equipItemCost = _jsonData.GetJSONObject("EquipItemCost");
			m_EquipItemCost.Build(equipItemCost);
		}

		/// <summary>
		/// A missing key logs a warning and returns null instead of throwing.
		/// </summary>
		public EquipItemData GetEquipItemDataByIndex(int itemIdx)
		{
			if(!m_EquipItemContainer.ContainsKey(itemIdx))
			{
				Debug.LogWarning("not find data");
				return null;
			}

			return m_EquipItemContainer[itemIdx];
		}

		public int GetEquipItemDataCount()
		{
			return m_EquipItemContainer.Count;
		}

		/// <summary>
		/// Non-generic enumerator over the live dictionary, yielding DictionaryEntry pairs of int
		/// key and EquipItemData. The dictionary must not change while it is being enumerated.
		/// </summary>
		public IDictionaryEnumerator GetContainerEnumerator()
		{
			return m_EquipItemContainer.GetEnumerator();
		}
	}

	public class MainOption
	{
		protected int m_index;
		protected string m_NameCode;
		protected EquipItemDefines.eMainOptionType m_mainOptionType;
		protected EquipItemDefines.eSkillType m_skillType;
		protected EquipItemDefines.eUnitType m_UnitType;
		protected float m_BaseVal;
		protected float m_grade_flucteVal;
		protected float m_reinforce_flucteVal;
		protected float m_durationVal;
		protected string m_description;

		public MainOption()
		{

		}

		public bool Build(JSONObject jsObject)
		{
			string temp = string.Empty;

			m_index = jsObject.GetInt("Index");
			m_NameCode = jsObject.GetString("NameCode");

			temp = jsObject.GetString("MainOptionType");
			m_mainOptionType = EquipItemDefines.StrToEnum.GetMainOptionType(temp);

			temp = jsObject.GetString("SkillType");
			m_skillType = EquipItemDefines.StrToEnum.GetSkillType(temp);

			temp = jsObject.GetString("UnitType");
			m_UnitType = EquipItemDefines.StrToEnum.GetUnitType(temp);

			m_BaseVal = jsObject.GetFloat("BaseVal");
			m_grade_flucteVal = jsObject.GetFloat("GradeVal");

			m_reinforce_flucteVal = jsObject.GetFloat("ReinforceVal");

			m_durationVal = jsObject.GetFloat("DurationVal");

			m_description = jsObject.GetString("DescriptionCode");

			return true;
		}

		public int Index
		{
			get
			{
				return m_index;
			}
			set
			{
				m_index = value;
			}
		}

		public string nameCode
		{
			get
			{
				return m_NameCode;
			}
		}

		public EquipItemDefines.eMainOptionType mainOptionType
		{
			get
			{
				return m_mainOptionType;
			}
			set
			{
				m_mainOptionType = value;
			}
		}
				 
		public EquipItemDefines.eSkillType skillType
		{
			get
			{
				return m_skillType;
			}
			set
			{
				m_skillType = value;
			}
		}

		public float BaseVal
		{
			get
			{
				return m_BaseVal;
			}
			set
			{
				m_BaseVal = value;
			}
		}
		public float Grade_flucteVal
		{
			get
			{
				return m_grade_flucteVal;
			}
			set
			{
				m_grade_flucteVal = value;
			}
		}

		public float Reinforce_flucteVal
		{
			get
			{
				return m_reinforce_flucteVal;
			}
			set
			{
				m_reinforce_flucteVal = value;
			}
		}

		public float DurationVal
		{
			get
			{
				return m_durationVal;
			}
			set
			{
				m_durationVal = value;
			}
		}

		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}

		public EquipItemDefines.eUnitType UnitType
		{
			get
			{
				return m_UnitType;
			}
			set
			{
				m_UnitType = value;
			}
		}

		/// <summary>
		/// grade counts the steps below the top grade: MAX_COUNT_GRADE minus the grade minus 1. The
		/// unit type comes from the argument, not from m_UnitType. For Second the grade and level
		/// terms are subtracted, and for any other type they are added. For example, with BaseVal
		/// 10, GradeVal 1, ReinforceVal 0.5, level 2 and a step of 3, Second gives 10 - 3 - 1 = 6
		/// and other types give 14.
		/// </summary>
		public float GetOptionValue(EquipItemDefines.eUnitType unittype, int Level, EquipItemDefines.eItemGrade eGrade)
		{
			float grade = (int)EquipItemDefines.eItemGrade.MAX_COUNT_GRADE - (int)eGrade - 1;

			if(unittype == EquipItemDefines.eUnitType.Second)
			{
				return (m_BaseVal - (m_grade_flucteVal * grade) - (m_reinforce_flucteVal * Level));
			}
			else
			{
				return (m_BaseVal + (m_grade_flucteVal * grade) + (m_reinforce_flucteVal * Level));
			}
		}
	}

	/// <summary>
	/// One sub-option record; its Index also forms the text keys for its name and description.
	/// </summary>
	public class SubOption
	{
		protected int m_index;
		protected EquipItemDefines.eSubOptionType m_subOptionType;
		protected EquipItemDefines.eUnitType m_UnitType;
		protected float m_optionVal;

		public SubOption()
		{

		}

		public bool Build(JSONObject jsObject)
		{
			string temp = string.Empty;

			m_index = jsObject.GetInt("Index");

			temp = jsObject.GetString("SubOptionType");
			m_subOptionType = EquipItemDefines.StrToEnum.GetSubOptionType(temp);

			temp = jsObject.GetString("UnitType");
			m_UnitType = EquipItemDefines.StrToEnum.GetUnitType(temp);
			
			m_optionVal = jsObject.GetFloat("OptionVal");

			return true;
		}

		public int Index
		{
			get
			{
				return m_index;
			}
			set
			{
				m_index = value;
			}
		}

		public EquipItemDefines.eSubOptionType subOptionType
		{
			get
			{
				return m_subOptionType;
			}
			set
			{
				m_subOptionType = value;
			}
		}

		public float OptionVal
		{
			get
			{
				return m_optionVal;
			}
			set
			{
				m_optionVal = value;
			}
		}

		public EquipItemDefines.eUnitType UnitType
		{
			get
			{
				return m_UnitType;
			}
			set
			{
				m_UnitType = value;
			}
		}


		/// <summary>
		/// Level 0 returns the base value, the same as level 1. Above that the value scales
		/// linearly: OptionVal 1.5 at level 3 gives 4.5.
		/// </summary>
		public float GetOptionVal(int lv)
		{
			if (lv == 0)
				return m_optionVal;

			return m_optionVal * lv;
		}

		/// <summary>
		/// Produces the name key, for example SubOptionName_7 for index 7.
		/// </summary>
		public string GetSubOptionNameCode()
		{
			System.Text.StringBuilder tString = new System.Text.StringBuilder();
			tString.Append("SubOptionName_");
			tString.Append(m_index);

			return tString.ToString();
		}

		public string GetSubOptionDescriptionCode()
		{
			System.Text.StringBuilder tString = new System.Text.StringBuilder();
			tString.Append("SubOptionDesc_");
			tString.Append(m_index);

			return tString.ToString();
		}
	}

	/// <summary>
	/// SubOption table keyed by Index, loaded once on the first access to instance.
	/// </summary>
	class EquipItemSubOptionDB : MonoBehaviour
	{
		public string m_EditModePath = string.Empty;
		public string m_Filename = string.Empty;

		private Dictionary<int, SubOption> m_SubOptionContainer = new Dictionary<int, SubOption>();

		private static EquipItemSubOptionDB ms_Instance = null;
		public static EquipItemSubOptionDB instance
		{
			get
			{
				if (ms_Instance == null)
				{
					GameObject equipSubItemDB = Instantiate(Resources.Load("DataBase/EquipItemSubOptionDB")) as GameObject;
					DontDestroyOnLoad(equipSubItemDB);
					ms_Instance = equipSubItemDB.GetComponent<EquipItemSubOptionDB>();
					ms_Instance.LoadDataBae();
				}

				return ms_Instance;
			}
		}

		/// <summary>
		/// Duplicate Index values overwrite, keeping the last record in the array.
		/// </summary>
		public void LoadDataBae()
		{
			string dataString = AssetBundleManager.instance.GetResourceDBFile("EquipItemSubOptionDB");
			JSONObject _jsonData = new JSONObject(dataString);
			JSONObject[] subOptionArray = _jsonData.GetJSONArray("EquipItemSubOptionArray");

			foreach (JSONObject optionData in subOptionArray)
			{
				SubOption subOptionData = new SubOption();
				if (!subOptionData.Build(optionData))
					continue;

				m_SubOptionContainer[subOptionData.Index] = subOptionData;
			}
		}

		/// <summary>
		/// An unknown index logs a warning and returns null, and AddSubOption relies on that null
		/// to skip.
		/// </summary>
		public SubOption GetSubOptionByIndex(int itemIdx)
		{
			if (!m_SubOptionContainer.ContainsKey(itemIdx))
			{
				Debug.LogWarning("not find data");
				return null;
			}

			return m_SubOptionContainer[itemIdx];
		}

		public int GetSubOptionCount()
		{
			return m_SubOptionContainer.Count;
		}

		public IDictionaryEnumerator GetContainerEnumerator()
		{
			return m_SubOptionContainer.GetEnumerator();
		}
	}
}
