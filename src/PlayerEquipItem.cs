/*
 * Holds the player's equipment option values as floats in two dictionaries, one keyed by main
 * option type and one by sub option type, with each value kept inside a crypto wrapper object.
 * Init must run first. It clears both dictionaries and adds a wrapper starting at 0 for every type
 * below Max. Each property reads through _GetValue, which casts the entry to QuickCrypto<float>
 * and calls Get. It writes through _SetValue after clamping the value to at least 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerEquipItem : MonoBehaviour 
{
	// option value list. 
	private Dictionary<EquipItemDefines.eMainOptionType, object> m_MainOptionList = new Dictionary<EquipItemDefines.eMainOptionType, object>();
	
	/// <summary>
	/// Filled only by _BuildSubOption; the indexer used by the getters and setters throws for any
	/// type not added there.
	/// </summary>
	private Dictionary<EquipItemDefines.eSubOptionType, object> m_SubOptionList   = new Dictionary<EquipItemDefines.eSubOptionType, object>();

	#region Main_Option
	// 날개 바퀴
	public float m_fBladeWheel_Rate
	{
		// Returns what Get yields from the BladeWheel entry; right after Init that is the 0.0 it
		// was built with.
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.BladeWheel); }
		// Negative input is clamped: setting -0.5 passes Mathf.Max(-0.5, 0) = 0 to the wrapper,
		// while 1.2 is stored as 1.2.
		set { this._SetValue(EquipItemDefines.eMainOptionType.BladeWheel, Mathf.Max(value, 0.0f)); }
	}

	public float m_fBladeWheel_Duration
	{
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.BladeWheel_Duration); }
		// Durations follow the same floor of 0, so a duration can be zero but never negative.
		set { this._SetValue(EquipItemDefines.eMainOptionType.BladeWheel_Duration, Mathf.Max(value, 0.0f)); }
	}

 
	// 황소 뿔 범퍼
	public float m_fBullHornBumper_CoolTime
	{
		// Reads the BullHornBumper key itself; the bumper's duration lives under the separate
		// _Duration key.
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.BullHornBumper); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.BullHornBumper, Mathf.Max(value, 0.0f)); }
	}

	public float m_fBullHornBumper_Duration
	{
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.BullHornBumper_Duration); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.BullHornBumper_Duration, Mathf.Max(value, 0.0f)); }
	}

	public float m_fChaChaCombo_Rate
	{
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.ChaChaCombo); }
		// The ChaChaCombo key holds the rate, and its duration has its own entry; writing one
		// leaves the other untouched.
		set { this._SetValue(EquipItemDefines.eMainOptionType.ChaChaCombo, Mathf.Max(value, 0.0f)); }
	}

	public float m_fChaChaCombo_Duration
	{
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.ChaChaCombo_Duration); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.ChaChaCombo_Duration, Mathf.Max(value, 0.0f)); }
	}


	// 하이퍼 부스터
	public float m_fHyperBooster_Rate
	{
		// Rate and Speedval of the hyper booster are two independent entries.
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.HyperBooster); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.HyperBooster, Mathf.Max(value, 0.0f)); }
	}

	public float m_fHyperBooster_Speedval
	{
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.HyperBooster_Speedval); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.HyperBooster_Speedval, Mathf.Max(value, 0.0f)); }
	}

	 
	// 돈다발 스코어
	public float m_fMoneyScore_Rate
	{
		// MoneyScore holds the rate, and MoneyScore_Duration holds the time, each clamped the same
		// way.
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.MoneyScore); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.MoneyScore, Mathf.Max(value, 0.0f)); }
	}

	public float m_fMoneyScore_Duration
	{
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.MoneyScore_Duration); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.MoneyScore_Duration, Mathf.Max(value, 0.0f)); }
	}



	// 덩어리 초콜릿
	public float m_fAddWeight
	{
		// m_fAddWeight and m_AddWeight_Duration read the AddWeight and AddWeight_Duration keys,
		// despite their differing prefixes.
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.AddWeight); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.AddWeight, Mathf.Max(value, 0.0f)); }
	}

	public float m_AddWeight_Duration
	{
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.AddWeight_Duration); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.AddWeight_Duration, Mathf.Max(value, 0.0f)); }
	}


	
	// 기관총
	public float m_fMachineGun
	{
		// MachineGun and RocketDamage each have a single entry with no duration partner in the
		// main list.
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.MachineGun); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.MachineGun, Mathf.Max(value, 0.0f)); }
	}

	// 로켓
	public float m_fRocketDamage
	{
		get { return this._GetValue<float>(EquipItemDefines.eMainOptionType.RocketDamage); }
		set { this._SetValue(EquipItemDefines.eMainOptionType.RocketDamage, Mathf.Max(value, 0.0f)); }
	}

	#endregion

	#region Sub_Option
	// 레이스 등수
	public float m_AddRivalScoreFactor
	{
		// Sub options use the second dictionary and the eSubOptionType overloads, so a main and a
		// sub type sharing an underlying number never collide.
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.RivalScore); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.RivalScore, Mathf.Max(value, 0.0f)); }
	}

	// 드라이브 스코어
	public float m_AddDriveScore
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.DriveScore); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.DriveScore, Mathf.Max(value, 0.0f)); }
	}

	// 차차 스코어
	public float m_AddChaChaScore
	{
	   	// Like every property here, this throws KeyNotFoundException if read before Init has added
	   	// the ChaChaScore entry.
	   	get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.ChaChaScore);  }
		set { this._SetValue(EquipItemDefines.eSubOptionType.ChaChaScore, Mathf.Max(value, 0.0f)); }
	}

	// 제한 골드 
	public float m_AddGoldScore
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.GoldScore); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.GoldScore, Mathf.Max(value, 0.0f)); }
	}

	// 충돌 데미지 감소
	public float m_CrashReduce
	{
		// CrashReduce accepts any non-negative value; nothing here caps it from above.
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.CrashReduce); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.CrashReduce,Mathf.Max(value, 0.0f)); }
	}

	// 라스트 차차
	public float m_LastCha
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.LastCha); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.LastCha, Mathf.Max(value, 0.0f)); }
	}

	// 아이템 지속시간 증가
	public float m_ItemAddTime
	{
		// A zero ItemAddTime after Init means no extra time until a setter writes a larger value.
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.ItemAddTime); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.ItemAddTime, Mathf.Max(value, 0.0f)); }
	}

	// 차감 제한 속도
	public float m_AddLimitSpeed
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.AddLimitSpeed); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.AddLimitSpeed, Mathf.Max(value, 0.0f)); }
	}

	// 전방 센서 증가
	public float m_AddFrontSensor
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.FrontSensor); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.FrontSensor, Mathf.Max(value, 0.0f)); }
	}

	// 가속 시간 증가
	public float m_AddAccelerateTime
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.AccelerateTime); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.AccelerateTime, Mathf.Max(value, 0.0f)); }
	}

	// 범퍼
	public float m_AddBumper
	{
		// AddBumper and BumperRateUp are separate keys, so the bumper amount and its rate are set
		// on their own.
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.AddBumper); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.AddBumper, Mathf.Max(value, 0.0f)); }
	}

	public float m_AddBumperRateUp
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.BumperRateUp); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.BumperRateUp, Mathf.Max(value, 0.0f)); }
	}

	public float m_AddShadowRateUp
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.ShadowRateUp); }
		// The shadow, magnet and booster rate-up entries all start at 0 and are clamped to at
		// least 0 on every write.
		set { this._SetValue(EquipItemDefines.eSubOptionType.ShadowRateUp, Mathf.Max(value, 0.0f)); }
	}


	public float m_AddMagnetRateUp
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.MagnetRateUp); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.MagnetRateUp, Mathf.Max(value, 0.0f)); }
	}

	public float m_BoosterRateUp
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.BoosterRateUp); }
		set { this._SetValue(EquipItemDefines.eSubOptionType.BoosterRateUp, Mathf.Max(value, 0.0f)); }
	}

	public float m_AddCollScale
	{
		get { return this._GetValue<float>(EquipItemDefines.eSubOptionType.CollScale); }
		// CollScale is the last sub option built; like the rest it starts at 0, not 1, until a
		// value is set.
		set { this._SetValue(EquipItemDefines.eSubOptionType.CollScale, Mathf.Max(value, 0.0f)); }
	}
	#endregion

	#region Public_Function
	/// <summary>
	/// Clears and rebuilds both dictionaries, so calling it again resets every option to 0; it must
	/// run before any property is used.
	/// </summary>
	public void Init()
	{
		_BuildMainOption();		
		_BuildSubOption();
	}
	
	#endregion

	#region Private_Function
	private T _GetValue<T>(EquipItemDefines.eMainOptionType type)
	{
		// The explicit cast throws InvalidCastException if the stored object is not a
		// QuickCrypto<T> for the requested T.
		QuickCrypto<T> temp = (QuickCrypto<T>)m_MainOptionList[type];
		return temp.Get();
	}

	private void _SetValue<T>(EquipItemDefines.eMainOptionType type, T val)
	{
		QuickCrypto<T> temp = (QuickCrypto<T>)m_MainOptionList[type];
		// The value reaches the wrapper already clamped by the calling property, so the floor of 0
		// is applied there, not here.
		temp.Set(val);
	}


	private T _GetValue<T>(EquipItemDefines.eSubOptionType type)
	{
		// Same lookup as the main overload, but over the sub option dictionary.
		QuickCrypto<T> temp = (QuickCrypto<T>)m_SubOptionList[type];
		return temp.Get();
	}

	private void _SetValue<T>(EquipItemDefines.eSubOptionType type, T val)
	{
		QuickCrypto<T> temp = (QuickCrypto<T>)m_SubOptionList[type];
		temp.Set(val);
	}
	
	private void _BuildMainOption()
	{
		// Clearing first lets the loop Add each type without a duplicate-key exception on a
		// repeated Init.
		m_MainOptionList.Clear();

		// Walks every integer from 0 up to, but not including, Max, which assumes the enum values
		// are contiguous from 0; a gap would be cast to an unnamed value and fall into default.
		for(int i = 0; i < (int)EquipItemDefines.eMainOptionType.Max; ++i)
		{
			EquipItemDefines.eMainOptionType type = (EquipItemDefines.eMainOptionType)i;
			switch(type)
			{
			// Every listed type starts from a fresh FloatCrypto holding 0.0f.
			case EquipItemDefines.eMainOptionType.BladeWheel			: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.BladeWheel_Duration	: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.BullHornBumper		: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.BullHornBumper_Duration:m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.HyperBooster			: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.HyperBooster_Speedval : m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.ChaChaCombo			: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.ChaChaCombo_Duration  : m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.MoneyScore			: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.MoneyScore_Duration   : m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.AddWeight				: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.AddWeight_Duration	: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.MachineGun			: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eMainOptionType.RocketDamage			: m_MainOptionList.Add(type, new FloatCrypto(0.0f)); break;
			// A type below Max with no case here logs an error and calls Debug.Break, which pauses
			// the editor; that type stays out of the dictionary, and its property throws when
			// used.
			default: Debug.LogError("[player ability::failed assign data] type : " + type.ToString()); Debug.Break(); break;
			}
		}
	}

	private void _BuildSubOption()
	{
		m_SubOptionList.Clear();
		
		// Mirrors the main build over eSubOptionType, so the main and sub counts can differ
		// without affecting each other.
		for(int i = 0; i < (int)EquipItemDefines.eSubOptionType.Max; ++i)
		{
			EquipItemDefines.eSubOptionType type = (EquipItemDefines.eSubOptionType)i;
			switch(type)
			{
			case EquipItemDefines.eSubOptionType.RivalScore	 : m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;            
			case EquipItemDefines.eSubOptionType.DriveScore	 : m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;            
			case EquipItemDefines.eSubOptionType.ChaChaScore : m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;            
			case EquipItemDefines.eSubOptionType.GoldScore	 : m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;            
			case EquipItemDefines.eSubOptionType.CrashReduce : m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;            
			case EquipItemDefines.eSubOptionType.LastCha	 : m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;          
			case EquipItemDefines.eSubOptionType.ItemAddTime : m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;           
			case EquipItemDefines.eSubOptionType.AddLimitSpeed:m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;          
			case EquipItemDefines.eSubOptionType.FrontSensor : m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;          
			case EquipItemDefines.eSubOptionType.AccelerateTime : m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;       
			case EquipItemDefines.eSubOptionType.AddBumper		: m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eSubOptionType.BumperRateUp	: m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eSubOptionType.ShadowRateUp	: m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eSubOptionType.MagnetRateUp	: m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eSubOptionType.BoosterRateUp	: m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;
			case EquipItemDefines.eSubOptionType.CollScale		: m_SubOptionList.Add(type, new FloatCrypto(0.0f)); break;
			// An unhandled sub type is reported the same way and is likewise left out of the
			// dictionary.
			default: Debug.LogError("[player ability::failed assign data] type : " + type.ToString()); Debug.Break(); break;
			}
		}
	}
	#endregion 
}
