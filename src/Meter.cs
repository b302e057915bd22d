/*
 * Writes twice Player.instance.ebg, as an integer, followed by ebo into its UILabel every frame.
 */
using System.Text;
using UnityEngine;

public class Meter : MonoBehaviour
{
    private UILabel label;
    private StringBuilder mStr = new StringBuilder();

    private void Awake()
    {
        this.label = base.GetComponent<UILabel>();
    }

    private void Start()
    {
    }

    private void Update()
    {
        // Clears and reuses one StringBuilder rather than building a new one each frame.
        this.mStr.Remove(0, this.mStr.Length);
        this.mStr.Append(((int)(Player.instance.ebg * 2f)).ToString());
        this.mStr.Append(" : ");
        this.mStr.Append(Player.instance.ebo.ToString());
        this.label.text = this.mStr.ToString();
    }
}
