/*
 * Provides a persistent singleton, loaded from a Resources prefab, that forwards object and
 * GameObject creation to an InstanceMakerDelegate, whose virtual methods a subclass on the prefab
 * can override.
 */
using UnityEngine;


public class InstanceMaker : MonoBehaviour
{
    #region singleton
    protected static InstanceMaker ms_Instance = null;
    
    public static InstanceMaker instance
    {
        get
        {
            if (ms_Instance == null) 
            {    
                GameObject go = Instantiate(Resources.Load("CommonUnityPackage/InstanceMaker")) as GameObject;
                // Replaces the name Instantiate gives, which ends in (Clone).
                go.name = "InstanceMaker";
                DontDestroyOnLoad(go);
                
                ms_Instance = go.GetComponent< InstanceMaker >();
                
                // Falls back to a plain InstanceMakerDelegate when the prefab has none assigned,
                // so the forwarding calls below have a target.
                if (ms_Instance.m_Delegate == null)
                    ms_Instance.m_Delegate = go.AddComponent< InstanceMakerDelegate >();
            }
            return ms_Instance;
        }
    }
    #endregion
    
    public InstanceMakerDelegate m_Delegate;


    public T MakeInstance< T >() where T : new()
    {
        return m_Delegate.MakeInstance< T >();
    }
    
    public T MakeGameObject< T >(GameObject parent, bool dontDestroyOnLoad) where T : MonoBehaviour
    {
        return m_Delegate.MakeGameObject< T >(parent, dontDestroyOnLoad);
    }
}
