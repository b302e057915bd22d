/*
 * Drives a row of four HUD skill slots, each wrapped in an IconData that owns its icon layers,
 * effect sprite, tweeners and sound. AddData fills the first hidden slot with a skill's type, icon
 * and level. OnEvent finds every slot holding a given type and either plays its activation tweens
 * or sets its fill. Each frame, visible slots tick down their sound cooldown and self-deactivation
 * timer; the OnFinished_n tween callbacks start that sound cooldown for their slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillIconList : MonoBehaviour
{
    class IconData
    {
        /// <summary>
        /// These are the flags from the last OnActivate: whether the effect turns itself off after
        /// m_EffectDuration, and whether OnDeActivate leaves the icon disabled.
        /// </summary>
        bool					m_SelfDeActivate	= false;
        bool					m_SelfDisable		= false;
        /// <summary>
        /// While this is above zero, OnActivate plays no sound; OnFinished sets it to 0.1 s.
        /// </summary>
        float					m_SoundResetDuration= 0.0f;
        float					m_EffectDuration	= 1.0f;
        /// <summary>
        /// Stays MaxCount until SetData runs, so OnEvent matches an unused slot only when called
        /// with MaxCount.
        /// </summary>
        SkillDefines.eAbilityType m_eEventType		= SkillDefines.eAbilityType.MaxCount;

        UISprite				m_iconBG;
        UISprite				m_iconFG;
        UISprite				m_effect;
        UISprite				m_back;
        UISprite				m_skillLevel;
		UISprite				m_SkillLevelName;
        AudioSource				m_defaultSound;
        UITweener[]				m_aIconTweeners;
        UITweener[]				m_aEffectTweeners;

        public IconData(UISlider _iconSlider, UISprite _effect, UISprite _back, AudioSource _sound, UISprite _skillLevel, UISprite _skillLevelName)
        {
            // Children named BGImage and FGImage become the two icon layers; if either is missing,
            // that field stays null.
            UISprite[] sprites = _iconSlider.GetComponentsInChildren<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                if (sprite.name == "BGImage")
                {
                    m_iconBG	= sprite;
                }
                else if (sprite.name == "FGImage")
                {
                    m_iconFG	= sprite;
                }
            }
            m_effect		= _effect;
            m_back			= _back;
            m_defaultSound	= _sound;
            m_skillLevel	= _skillLevel;
			m_SkillLevelName = _skillLevelName;

            m_aIconTweeners		= _iconSlider.GetComponentsInChildren<UITweener>();
            m_aEffectTweeners	= m_effect.GetComponentsInChildren<UITweener>();

            _Init();
        }
        /// <summary>
        /// 툴 생성시에 초기화 함수.
        /// </summary>
        private void _Init()
        {
            SetVisible(false);
            OnDeActivate();
        }
        public void Update()
        {
            if (m_SoundResetDuration > 0.0f)
            {
                m_SoundResetDuration = Mathf.Max(m_SoundResetDuration - Time.deltaTime, 0.0f);
            }
            // The countdown runs only while the effect sprite is shown. At or below zero the slot
            // deactivates itself, and the next fresh OnActivate restores the full second.
            if (m_SelfDeActivate == true &&
                m_effect.enabled == true)
            {
                if (m_EffectDuration > 0.0f)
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
        public void SetData(SkillDefines.eAbilityType eventType, string spriteName, int _skillLevel )
        {
            SetVisible(true);
            m_eEventType			= eventType;
            m_iconBG.spriteName		= spriteName;
            m_iconFG.spriteName		= spriteName;
            m_skillLevel.spriteName = "Num" + _skillLevel;

            // The level sprite and its name turn red when the player's driver has a positive
            // addSkillLevel; otherwise their colours are not touched.
            DriverData isMinusSkill = DriverDataBase.inst.GetDriverDataFromClientIndex( Player.instance.m_myDriverIndex );
            if (isMinusSkill.driverAbility.addSkillLevel > 0)
            {
                m_skillLevel.color = Color.red;
                m_SkillLevelName.color = Color.red;
            }
            

        }
        public void SetVisible(bool visible)
        {
            m_iconBG.enabled	= visible;
            m_iconFG.enabled	= visible;
            m_back.enabled		= visible;
            NGUITools.SetActive(m_skillLevel.transform.parent.gameObject, visible);
        }
        public void SetDisable(bool disable)
        {
            if (disable == true)
            {
                m_iconBG.color = new Color( 0.5f, 0.5f, 0.5f );
            }
            // A disabled slot gets an empty foreground, so only the greyed background shows.
            m_iconFG.fillAmount = (disable == true) ? 0.0f : 1.0f;
        }
        public void OnDeActivate()
        {
            m_effect.enabled = false;
            foreach (UITweener tw in m_aIconTweeners)
            {
                tw.enabled = false;
                tw.Reset();
            }
            foreach (UITweener tw in m_aEffectTweeners)
            {
                tw.enabled = false;
                tw.Reset();
            }
            // Applies the selfDisable choice from the last OnActivate, so a slot activated with
            // selfDisable ends greyed out.
            SetDisable(m_SelfDisable);
        }
        public void OnActivate(bool selfDeActivate, bool selfDisable)
        {
            m_SelfDeActivate	= selfDeActivate;
            m_SelfDisable		= selfDisable;

            m_effect.enabled	= true;
            bool isPlay = false;
            // Only tweeners not already running are restarted. A repeat event mid-animation
            // therefore restarts nothing, plays no sound and leaves the effect timer alone.
            foreach (UITweener tw in m_aIconTweeners)
            {
                if (tw.enabled == false)
                {
                    tw.enabled = true;
                    tw.Reset();
                    tw.Play(true);
                    isPlay = true;
                }
            }
            foreach (UITweener tw in m_aEffectTweeners)
            {
                if (isPlay == true)
                {
                    // The scale tween runs on every fresh activation and resets the one-second
                    // effect timer; the alpha tween runs only when the slot will deactivate
                    // itself.
                    if (tw.GetType() == typeof(TweenScale))
                    {
                        m_EffectDuration = 1.0f;
                        tw.enabled = true;
                        tw.Reset();
                        tw.Play(true);
                    }
                    else if (tw.GetType() == typeof(TweenAlpha) &&
                        m_SelfDeActivate == true)
                    {
                        tw.enabled = true;
                        tw.Reset();
                        tw.Play(true);
                    }
                }
            }
            SetDisable(false);
            // The exact comparison holds because Update clamps the cooldown to 0.0 with Mathf.Max.
            if (isPlay == true &&
                m_SoundResetDuration == 0.0f)
            {
                m_defaultSound.Play();
            }
        }
        public void OnFillAmount(float fillAmount)
        {
            m_iconFG.fillAmount = fillAmount;
        }
        public void OnFinished()
        {
            m_SoundResetDuration = 0.1f;
        }
        public SkillDefines.eAbilityType GetEvent()
        {
            return m_eEventType;
        }
        public bool GetVisible()
        {
            // The background's enabled state doubles as the occupancy flag AddData uses to find a
            // free slot.
            return m_iconBG.enabled;
        }
    }

    public UISlider[]		m_arrSkillIcon;
    public UISprite[]		m_arrSkillEffect;
    public UISprite[]		m_arrSkillBack;
    public AudioSource[]	m_arrDefaultSkillSound;
    public UISprite[]		m_SkillLevel;
	public UISprite[]		m_SkillLevelName;

    /// <summary>
    /// Keys are the slot numbers 0 to 3, which lets the loops below index it like an array.
    /// </summary>
    Dictionary<int, IconData> m_IconList	= new Dictionary<int, IconData>();
    readonly int m_SlotCount				= 4;

    void Awake()
    {
        Build();
	}

    void Update()
    {
        int length = m_IconList.Count;
        for (int i = 0; i < length; i++)
        {
            if (m_IconList[i].GetVisible() == true)
            {
                m_IconList[i].Update();
            }
        }
    }

    public void Build()
    {
        m_IconList.Clear();
        for (int i = 0; i < m_SlotCount; i++)
        {
			// The six inspector arrays are parallel, and each needs at least m_SlotCount entries.
			IconData iconData = new IconData(m_arrSkillIcon[i], m_arrSkillEffect[i], m_arrSkillBack[i], m_arrDefaultSkillSound[i], m_SkillLevel[i] , m_SkillLevelName[i]);
            m_IconList.Add(i, iconData);
        }
    }

    public void AddData(SkillDefines.eAbilityType eventType, string spriteName, int _skillLevel)
    {
        int length = m_IconList.Count;
        for (int i = 0; i < length; i++)
        {
            // When every slot is visible, the skill is dropped silently.
            if (m_IconList[i].GetVisible() == false)
            {
                SetData(i, eventType, spriteName, _skillLevel);
				
                break;
            }
        }
    }

    public void SetData(int index, SkillDefines.eAbilityType eventType, string spriteName, int _skillLevel)
    {
        if (index >= m_IconList.Count)
        {
            return;
        }
        m_IconList[index].SetData(eventType, spriteName, _skillLevel);
    }

    public void OnEvent(SkillDefines.eAbilityType eventType, bool selfDeActivate, bool selfDisable)
    {
        int length = m_IconList.Count;
        for (int i = 0; i < length; i++)
        {
            // Every slot holding the type responds, so duplicate entries all animate together.
            if (m_IconList[i].GetEvent() == eventType)
            {
                m_IconList[i].OnActivate(selfDeActivate, selfDisable);
            }
        }
    }
    public void OnEvent(SkillDefines.eAbilityType eventType, float fillAmount )
    {
        int length = m_IconList.Count;
        for (int i = 0; i < length; i++)
        {
            if (m_IconList[i].GetEvent() == eventType)
            {
                m_IconList[i].OnFillAmount( fillAmount );
            }
        }
    }
    
    // TweenMethod Callback Functions
    void OnFinished_0(UITweener t)
    {
        m_IconList[0].OnFinished();
    }
    void OnFinished_1(UITweener t)
    {
        m_IconList[1].OnFinished();
    }
    void OnFinished_2(UITweener t)
    {
        m_IconList[2].OnFinished();
    }
    void OnFinished_3(UITweener t)
    {
        m_IconList[3].OnFinished();
    }

}
