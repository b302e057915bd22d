/*
 * Holds per-build regional settings on one persistent object loaded from a Resources prefab. The
 * lazy instance getter instantiates the prefab on first access and keeps it across scene loads. It
 * also caches the five sibling setting components, which the read-only properties then expose.
 * Every other value comes from fields serialized on the prefab.
 */
using UnityEngine;

public class Glocalization : MonoBehaviour
{
    /// <summary>
    /// Codes are numbered from zero, so MaxCount is 4, the count of the codes before it.
    /// </summary>
    public enum eClientCode
    {
        Kor = 0,
        Inni,
        Cn,
		Global,
        MaxCount,
    }

    static Glocalization ms_Instance = null;

    public static Glocalization instance
    {
        get
        {
            // Only the first access loads and instantiates the prefab; later calls return the
            // cached component.
            if (ms_Instance == null)
            {
                GameObject go = 
                    Instantiate(Resources.Load("System/Glocalization")) as GameObject;
                // Keeps the object alive when scenes change, so the cached reference stays valid
                // for the whole session.
                DontDestroyOnLoad(go);

                ms_Instance = go.GetComponent<Glocalization>();
                // These protected references are filled in only here, so they are set only on the
                // instance this getter creates.
                ms_Instance.m_Server = go.GetComponent<Glocalization_Server>();
                ms_Instance.m_Spec = go.GetComponent<Glocalization_Specification>();
                ms_Instance.m_System = go.GetComponent<Glocalization_System>();
                ms_Instance.m_Address = go.GetComponent<Glocalization_Address>();
                ms_Instance.m_Option = go.GetComponent<Glocalization_Option>();
            }
            return ms_Instance;
        }
    }

    public eClientCode m_ClientCode;
    public SocialPlatformDefines.eSocialPlatform m_SocialPlatform;
    public SocialPlatformDefines.eSocialPlatformExpand m_SocialPlatformExpand;
    public BillingPlatformDefines.eBillingPlatform m_BillingPlatform;
    public BillingPlatformDefines.eBillingPlatformExpand m_BillingPlatformExpand;
    public string m_AndroidUnityPlayerClass;
    
    protected Glocalization_Server m_Server;
    protected Glocalization_Specification m_Spec;
    protected Glocalization_System m_System;
    protected Glocalization_Address m_Address;
    protected Glocalization_Option m_Option;

	public string androidUnityPlayerClass
	{
		get { return m_AndroidUnityPlayerClass; }
	}

	public eClientCode clientCode
    {
        get { return m_ClientCode; }
    }

    public SocialPlatformDefines.eSocialPlatform socialPlatform
    {
        get { return m_SocialPlatform; }
    }

    public SocialPlatformDefines.eSocialPlatformExpand socialPlatformExpand
    {
        get { return m_SocialPlatformExpand; }
    }

    public BillingPlatformDefines.eBillingPlatform billingPlatform
    {
        get { return m_BillingPlatform; }
    }

    public BillingPlatformDefines.eBillingPlatformExpand billingPlatformExpand
    {
        get { return m_BillingPlatformExpand; }
    }

    public Glocalization_Server server
    {
        get { return m_Server; }
    }

    public Glocalization_Specification spec
    {
        get { return m_Spec; }
    }

    /// <summary>
    /// Returns the same component as spec.
    /// </summary>
    public Glocalization_Specification specParameter
    {
        get { return m_Spec; }
    }

    public Glocalization_System system
    {
        get { return m_System; }
    }

    public Glocalization_Address address
    {
        get { return m_Address; }
    }

    public Glocalization_Option option
    {
        get { return m_Option; }
    }
}
