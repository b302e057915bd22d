/*
 * A MonoBehaviour whose Awake is empty.
 */
using UnityEngine;

public class StartupGameObject : MonoBehaviour
{
	void Awake() {
	}
}
