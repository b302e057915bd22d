/*
 * Base for a chain of title-screen phases, each showing or hiding its child widgets through alpha.
 * A phase shows and runs when RunPhase is called, or at Start when isShowWhenStart is set.
 * NextPhase hides it, clears isRun and runs nextObject, so phases hand over one after another.
 * Subclasses track their own step in mPhase and use panel, the nearest ancestor UIPanel, as a fade
 * target.
 */
using UnityEngine;

public class TitlePhase : MonoBehaviour
{
    public enum ePhase
    {
        Logo,
        Title_Fade,
        Title_Anim,
        Title_ServiceCheck,
        Title_Notice,
        Title_ContentsDown,
        Title_ContentsDownCheck,
        Title,
        Title_KakaoReady,
        Title_KakaoLogin,
        Title_GuestLogin,
        Title_KakaoDataLoading,
        Title_ServerLogin,
        Title_ReadyStart,
        Title_LoadTradeCarValueDB,
        Title_CoroutineNetReciveData,
        Title_MainInteractionProcess,
        Start,
        Done
    }

    protected UIWidget[] widgetList;
    protected UIPanel panel;

    protected bool isRun = false;

    protected ePhase mPhase;
    public bool isShowWhenStart = false;
    public TitlePhase nextObject;

    public UISprite bg;

    protected virtual void Awake()
    {
        widgetList = GetComponentsInChildren<UIWidget>();
        Transform parent = transform.parent;
        // Starts from the parent, not this object, and climbs until some ancestor has a UIPanel,
        // so one is expected to exist.
        while (true)
        {
            UIPanel p = parent.GetComponent<UIPanel>();
            if (p != null)
            {
                panel = p;
                break;
            }
            parent = parent.parent;
        }
    }

    protected virtual void Start()
    {
        float alpha = (isShowWhenStart == true) ? 1f : 0f;
        SetAlpha(alpha);
        isRun = isShowWhenStart && true;
    }

    public virtual void RunPhase()
    {
        isRun = true;
        SetAlpha(1f);
    }

    public virtual void NextPhase()
    {
        isRun = false;
        SetAlpha(0f);

        if (nextObject != null)
        {
            nextObject.RunPhase();
        }
    }

    protected void SetAlpha(float a)
    {
        // Out-of-range input is clamped, so 1.5 becomes 1 and -0.2 becomes 0, before it is applied
        // to every child widget collected in Awake.
        a = Mathf.Clamp(a, 0f, 1f);
        for (int i = 0; i < widgetList.Length; ++i)
        {
            UIWidget w = widgetList[i];
            w.alpha = a;
        }
    }
}
