/*
 * Shows a short-lived sprite with a random "Kang" sprite name and a random tilt of up to 30
 * degrees either way. Each frame spriteAlpha is copied to the sprite, and LateUpdate destroys the
 * object once that alpha is exactly 0.
 */
using UnityEngine;

public class KangEffect : MonoBehaviour
{
    private UISprite sprite;
    private Transform mTrans;
    public float spriteAlpha = 1f;

    private void Awake()
    {
        this.sprite = base.GetComponentInChildren<UISprite>();
        this.mTrans = base.transform;
    }

    private void Start()
    {
        this.sprite.spriteName = "Kang" + CustomRandom.Range(0, 3);
        this.sprite.MakePixelPerfect();
        this.mTrans.localRotation = Quaternion.Euler(0f, 0f, CustomRandom.Range(-30f, 30f));
    }

    private void Update()
    {
        this.sprite.alpha = this.spriteAlpha;
    }

    private void LateUpdate()
    {
        if (this.sprite.alpha == 0f)
        {
            Destroy(base.gameObject);
        }
    }
}
