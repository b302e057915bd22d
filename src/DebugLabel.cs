/*
 * Exposes four UILabel fields for nitro, ChaCha, checkpoint and jewel scores.
 */
using UnityEngine;

public class DebugLabel : MonoBehaviour
{
	public UILabel lbNitroScore;
	public UILabel lbChaChaScore;
	public UILabel lbCheckScore;
	public UILabel lbJewelScore;

	void Start()
	{
	}

	public void Show()
	{
	}
}
