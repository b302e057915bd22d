/*
 * Shows a combo count on a SortNumericSprite and hides it again by itself. Play makes every child
 * widget opaque, sets the number and restarts each child tweener. Update then counts time while
 * the component is enabled. After m_MaxShowDelay seconds it sets the widgets' alpha to zero and
 * disables the component, which also stops Update until the next Play.
 */
using UnityEngine;

public class ComboNumeric : MonoBehaviour
{
    private const float m_MaxShowDelay = 2.5f;

    public SortNumericSprite numeric;
    private UIWidget[] widgets;
    private UITweener[] tweeners;
    /// <summary>
    /// Seconds since the last SetEnable call, reset on both show and hide, so each Play restarts
    /// the full 2.5 second window.
    /// </summary>
    private float m_CurShowDelay;

    private void Awake()
    {
        this.widgets = base.GetComponentsInChildren<UIWidget>();
        this.tweeners = base.GetComponentsInChildren<UITweener>();
    }

    private void Start()
    {
        this.SetEnable(false);
    }

    private void Update()
    {
        this.m_CurShowDelay += Time.deltaTime;
        if (this.m_CurShowDelay >= m_MaxShowDelay)
        {
            this.SetEnable(false);
        }
    }

    private void SetAlpha(float a)
    {
        a = Mathf.Clamp(a, 0f, 1f);
        foreach (UIWidget w in this.widgets)
        {
            w.alpha = a;
        }
    }

    private void SetEnable(bool _enable)
    {
        float alpha;
        if (_enable)
        {
            alpha = 1f;
        }
        else
        {
            alpha = 0f;
        }
        this.SetAlpha(alpha);
        this.m_CurShowDelay = 0f;
        base.enabled = _enable;
    }

    public void Play(int n)
    {
        this.SetEnable(true);
        this.numeric.SetNumericSprite(n);
        foreach (UITweener w in tweeners)
        {
            w.Reset();
            w.Play(true);
        }
    }
}
