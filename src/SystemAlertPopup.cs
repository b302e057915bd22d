/*
 * Component whose Start and Update methods run no code.
 */
using UnityEngine;

public class SystemAlertPopup : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
