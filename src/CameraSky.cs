/*
 * Turns the camera's skybox on only in boss levels.
 */
using UnityEngine;

public class CameraSky : MonoBehaviour{

    public Skybox skyBox;

    void Awake()
    {
        if (CRSystem.sRoot.gameLevel == CRSystem.ePlayLevel.Boss)
            skyBox.enabled = true;
        else
            skyBox.enabled = false;
    }
}
