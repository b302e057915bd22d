/*
 * Creates a popup from the Tutorial_Reward prefab, keeps its Tutorial_Start_Lobby component in
 * ms_Instance and stores the result handle; Init does nothing.
 */
using UnityEngine;

public class Tutorial_Start_Lobby : PopupBase
{
    public static Tutorial_Start_Lobby ms_Instance = null;

    public static Tutorial_Start_Lobby Create(PopupStd.ResultHandle resultHandle)
    {
        Tutorial_Start_Lobby.ms_Instance = new Tutorial_Start_Lobby();
        GameObject gameObject = Tutorial_Start_Lobby.ms_Instance.SetPopup("UI/Prefabs/Tutorial_Reward");
        Tutorial_Start_Lobby.ms_Instance = gameObject.GetComponent<Tutorial_Start_Lobby>();
        Tutorial_Start_Lobby.ms_Instance.m_ResultHandle = resultHandle;
        Tutorial_Start_Lobby.ms_Instance.Init();
        return Tutorial_Start_Lobby.ms_Instance;
    }

    public void Init()
    {
    }

    /// <summary>
    /// Only clears ms_Instance; the popup's game object is not destroyed here.
    /// </summary>
    public static void ReleaseObject()
    {
        if (Tutorial_Start_Lobby.ms_Instance == null)
        {
            return;
        }
            Tutorial_Start_Lobby.ms_Instance = null;
    }
}
