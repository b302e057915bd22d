/*
 * Default creation behaviour behind InstanceMaker: plain objects come from
 * Activator.CreateInstance, components from NNUtil.MakeGameObject named after the type.
 */
using UnityEngine;
using System;


public class InstanceMakerDelegate : MonoBehaviour
{
    void Awake()
    {
        // Reading the flag creates the Glocalization singleton if no code has accessed it yet.
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + ": Awake");
    }

    void Start()
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + ": Start");
    }

    public virtual T MakeInstance< T >() where T : new()
    {
        return Activator.CreateInstance< T >();
    }
    
    public virtual T MakeGameObject< T >(GameObject parent, bool dontDestroyOnLoad) where T : MonoBehaviour
    {
        return NNUtil.MakeGameObject< T >(typeof(T).ToString(), parent, dontDestroyOnLoad);
    }
}
