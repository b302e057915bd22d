/*
 * Shows the player's combo count in the attached label each frame, or 0 while no Player instance
 * exists.
 */
using UnityEngine;

public class SlashCombo : MonoBehaviour {

    UILabel label;
	void Awake () {
        label = GetComponent<UILabel>();
	}
    void Update()
    {
        Player player = Player.instance;
        if( player == null )
        {
            label.text = "0";
            return;
        }

        label.text = player.m_combo.ToString();
    }
}
