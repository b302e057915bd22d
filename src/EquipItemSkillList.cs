/*
 * Drives two skill icon slots on the HUD. Build wraps each slot's icon, effect sprite and cooldown
 * label in an IconData. AddData fills the first slot whose icon is hidden, while OnEvent and
 * SetTime reach every slot holding a given option type. Update ticks the visible slots so that
 * self-deactivating effects switch off after about a second.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipItemSkillList : MonoBehaviour
{
	private readonly int m_SlotCount = 2;
	public UISprite[]		m_arrSkillEffect;
	public UISprite[]		m_arrSkillIcon;
	public UILabel[]		m_arrSkillCooltime;

	private Dictionary<int, IconData> m_IconList = new Dictionary<int, IconData>();

	void Awake()
	{
		Build();
	}

	void Update()
	{
		// The dictionary keys are the slot indexes 0 and 1 added by Build, so index lookups line
		// up with Count.
		for(int index = 0; index < m_IconList.Count; index++)
		{
			if(m_IconList[index].GetVisible() == true)
			{
				m_IconList[index].Update();
			}
		}
	}

	public void Build()
	{
		m_IconList.Clear();

		for(int index = 0; index < m_SlotCount; index++)
		{
			IconData iconData = new IconData(m_arrSkillIcon[index], m_arrSkillEffect[index], m_arrSkillCooltime[index]);		
			m_IconList.Add(index, iconData);
		}
	}

	public void AddData(EquipItemDefines.eMainOptionType optionType, EquipItemDefines.eSkillType skillType)
	{
		// A visible icon marks a slot as taken; when both slots are taken the data is dropped.
		for(int index = 0; index < m_IconList.Count; index++)
		{
			// find empty space
			if(m_IconList[index].GetVisible() == true)
				continue;

			SetData(index, optionType, skillType, GetIconString(optionType));		
			break;
		}
	}

	public void SetData(int index, EquipItemDefines.eMainOptionType optionType, EquipItemDefines.eSkillType skillType, string spriteName)
	{
		if(index >= m_IconList.Count)
			return;

		// Out-of-range slots were ignored above. Active-event skills are lit at once below without
		// self-deactivation, so they stay lit until OnEvent turns them off.
		m_IconList[index].SetData(optionType, spriteName);
			
		// activate skill
		if(skillType == EquipItemDefines.eSkillType.ACTIVE_EVENT)
			m_IconList[index].OnActivate(true, false);				
	}
	
	public void OnEvent(EquipItemDefines.eMainOptionType optionType, bool onoff, bool selfdeactive)
	{
		for(int index = 0; index < m_IconList.Count; index++)
		{
			if(m_IconList[index].GetOptionType() != optionType)
				continue;

			// Turning on passes selfdeactive through; turning off greys the icon and clears its
			// label.
			if(onoff == true)
				m_IconList[index].OnActivate(onoff, selfdeactive);
			else
				m_IconList[index].OnDeActivate();		
		}
	}

	/// <summary>
	/// Tween finish callbacks for slot 0 and slot 1. Each starts a 0.1 second sound reset timer
	/// that IconData.Update counts down.
	/// </summary>
	private void OnFinished_0(UITweener t)
	{
		m_IconList[0].OnFinished();
	}

	private void OnFinished_1(UITweener t)
	{
		m_IconList[1].OnFinished();
	}

	private string GetIconString(EquipItemDefines.eMainOptionType optionType)
	{
		// Option types without a case return an empty sprite name.
		string spriteName = string.Empty;
		
		switch(optionType)
		{
			case EquipItemDefines.eMainOptionType.BullHornBumper:
				spriteName = "img_equipment_Item_01";
				break;
			
			case EquipItemDefines.eMainOptionType.ChaChaCombo:
				spriteName = "img_equipment_Item_02";
				break;
			
			case EquipItemDefines.eMainOptionType.HyperBooster:
				spriteName = "img_equipment_Item_03";
				break;

			case EquipItemDefines.eMainOptionType.BladeWheel:
				spriteName = "img_equipment_Item_04";
				break;

			case EquipItemDefines.eMainOptionType.AddWeight:
				spriteName = "img_equipment_Item_05";
				break;

			case EquipItemDefines.eMainOptionType.MoneyScore:
				spriteName = "img_equipment_Item_06";
				break;

			case EquipItemDefines.eMainOptionType.MachineGun:
				spriteName = "img_equipment_Item_07";
				break;

			case EquipItemDefines.eMainOptionType.RocketDamage:
				spriteName = "img_equipment_Item_08";
				break;
		}

		return spriteName;
	}

	public void SetTime(EquipItemDefines.eMainOptionType optionType, float time, bool iscooltime)
	{
		for(int index = 0; index < m_IconList.Count; index++)
		{
			if(m_IconList[index].GetOptionType() != optionType)
				continue;

			m_IconList[index].SetTime(time, iscooltime);
		}
	}

	/// <summary>
	/// Boss mode fades the cooldown labels to transparent over five seconds; leaving boss mode
	/// fades them back to opaque.
	/// </summary>
	public void OnBossMode(bool bFlag)
	{
		float fAlpha = 1f;
		if(bFlag == true)
			fAlpha = 0f;

		for(int index = 0; index < m_IconList.Count; index++)
		{
			TweenAlpha.Begin(m_IconList[index].m_cooltime.gameObject, 5f, fAlpha);
		}
	}

	private class IconData
	{
		// data
		private EquipItemDefines.eMainOptionType 	m_eOptionType = EquipItemDefines.eMainOptionType.MAX_COUNT;
		private bool								m_SelfDeActivate = false;
		private float								m_SoundResetDuration = 0f;
		/// <summary>
		/// Seconds left before a self-deactivating effect turns off; OnActivate resets it to 1.
		/// </summary>
		private float								m_EffectDuration = 1f;
		
		// resource
		private UISprite							m_icon;
		private UISprite							m_effect;
		private AudioSource							m_defaultSound;
		public UILabel								m_cooltime;
		private UITweener[]							m_aIconTweeners;
		private UITweener[]							m_aEffectTweeners;

		// setting
		public Color								cooltimeColor = new Color(000f, 255f, 235f, 1f);
		public Color								durationColor = Color.white;

		public IconData(UISprite _icon, UISprite _effect, UILabel _cooltime)
		{
			// resource
			m_icon						= _icon;
			m_effect					= _effect;
			m_cooltime					= _cooltime;
			m_cooltime.text				= string.Empty;

			m_aEffectTweeners 			= m_effect.GetComponentsInChildren<UITweener>() as UITweener[];

			// initial
			_Init();
		}

		private void _Init()
		{
			SetVisible(false);
			OnDeActivate();
		}

		public void Update()
		{
			if(m_SoundResetDuration > 0f)
			{				
				m_SoundResetDuration = Mathf.Max(m_SoundResetDuration - Time.deltaTime, 0.0f);
			}

			// self deactive
			if(m_SelfDeActivate == true && m_effect.enabled == true)
			{
				// Counts down only while the effect is shown. Once the value reaches zero or
				// below, the next frame calls OnDeActivate, roughly one second after activation.
				if(m_EffectDuration > 0.0f)
				{
					m_EffectDuration -= Time.deltaTime;
				}
				else
				{
					m_EffectDuration = 0.0f;
					OnDeActivate();
				}
			}
		}

		public void SetData(EquipItemDefines.eMainOptionType optionType, string spriteName)
		{
			// data
			SetVisible(true);
			m_eOptionType = optionType;
			m_icon.spriteName = spriteName;

			// Scales the icon to the sprite's outer size; when the atlas has no such sprite the
			// scale is left as it was.
			UIAtlas.Sprite sprite = m_icon.atlas.GetSprite(spriteName);
			if(sprite != null)
				m_icon.transform.localScale = new Vector3(sprite.outer.width, sprite.outer.height, 1);
		}

		public void SetVisible(bool visible)
		{
			m_icon.enabled = visible;
		}

		public void SetDisable(bool disable)
		{
			if(disable == true)
			{
				m_icon.color = new Color(0.5f, 0.5f, 0.5f);	
				m_cooltime.text = string.Empty;
			}
			else
				m_icon.color = new Color(1.0f, 1.0f, 1.0f);
		}

		/// <summary>
		/// The slot stays visible; only the effect and highlight are turned off, so AddData still
		/// treats the slot as taken.
		/// </summary>
		public void OnDeActivate()
		{
			m_effect.enabled = false;

			foreach(UITweener tweener in m_aEffectTweeners)
			{
				tweener.enabled = false;
				tweener.Reset();
			}

			SetDisable(true);
		}

		public void OnActivate(bool onoff, bool selfDeActivate)
		{
			m_SelfDeActivate = selfDeActivate;
			
			// enable effect item
			m_effect.enabled = true;
			foreach(UITweener tweener in m_aEffectTweeners)
			{
				System.Type classType = tweener.GetType();	
				
				// Only scale tweens are restarted on activation; other effect tweeners stay as
				// they were.
				if(classType == typeof(TweenScale))	
				{
					m_EffectDuration	= 1f;
					tweener.enabled 	= true;
					tweener.Reset();
					tweener.Play(true);
				}
			}
			
			// enable item			
			SetDisable(false);
		}

		public void SetTime(float duration, bool isCooltime)
		{
			// set color
			if(isCooltime == true)
				m_cooltime.color = cooltimeColor;
			else
				m_cooltime.color = durationColor;

			// Only whole seconds are shown, so 3.7 shows 3; zero or less clears the label.
			if(duration <= 0)
				m_cooltime.text = string.Empty;
			else
				m_cooltime.text = ((int)duration).ToString();
		}

		public void OnFinished()
		{
			m_SoundResetDuration = 0.1f;
		}

		public EquipItemDefines.eMainOptionType GetOptionType()
		{
			return m_eOptionType;
		}

		public bool GetVisible()
		{
			return m_icon.enabled;
		}
	}
}
