/*
 * When the NGUI UIRoot is not automatic, sizes it so a 1280x720 layout fits the screen. Records in
 * realScreenRect the largest centred rectangle of that aspect ratio. Awake computes this once, and
 * Update recomputes it whenever the screen size changes.
 */
using UnityEngine;

public class ResolutionFix : MonoBehaviour
{
    public static Vector2 defaultResolution = new Vector2(1280, 720);
    private Rect mScreen;
    public Rect realScreenRect { get { return mScreen; } }
    private UIRoot root;
    private Vector2 oldedScreenSize = Vector2.zero;

    private void Awake()
    {
        root = GetComponent<UIRoot>();
        if (root.automatic == false)
        {
            CalcManualHeight();
        }
    }

    private void Update()
    {
        if (root.automatic == true)
        {
            return;
        }

        if (Mathf.Approximately(oldedScreenSize.x, Screen.width) == false
         || Mathf.Approximately(oldedScreenSize.y, Screen.height) == false)
        {
            CalcManualHeight();
        }
    }

    private void CalcManualHeight()
    {
        float defaultAspectRatio = defaultResolution.x / defaultResolution.y;
        float aspectRatio = (float)Screen.width / (float)Screen.height;

        // Wider screen, 2340x1080: manualHeight is 1280/1.778+0.5, truncated to 720; the rect is
        // 1920 wide with x = 210. Otherwise, 1920x1080: 1080*1280/1920+0.5 = 720.5, truncated to
        // 720.
        if (defaultAspectRatio < aspectRatio)
        {
            root.manualHeight = (int)((Screen.height * defaultResolution.x) / (Screen.height * defaultAspectRatio) + 0.5f);
            mScreen.height = Screen.height;
            mScreen.width = Screen.height * defaultAspectRatio;
            mScreen.x = (Screen.width - mScreen.width) * 0.5f;
            mScreen.y = 0.0f;
        }
        else
        {
            root.manualHeight = (int)((Screen.height * defaultResolution.x) / Screen.width + 0.5f);
            mScreen.width = Screen.width;
            mScreen.height = Screen.width / defaultAspectRatio;
            mScreen.x = 0.0f;
            mScreen.y = (Screen.height - mScreen.height) * 0.5f;
        }

        // Update compares the screen against this stored size; without it the layout would be
        // recalculated every frame.
        oldedScreenSize = new Vector2(Screen.width, Screen.height);
    }
}
