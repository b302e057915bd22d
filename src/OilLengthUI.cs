/*
 * Moves a car icon along a bar toward the next oil checkpoint, or toward the goal in TimeAttack,
 * then blinks once it is reached. The fraction comes each frame from ItemGroup.GetNextOilLength or
 * the time-attack item manager's GetGoalLength. While isInit holds, the icon only moves forward. A
 * drop in the fraction snaps it to the end and switches to blinking, which lasts until Init is
 * called again.
 */
using UnityEngine;

public class OilLengthUI : MonoBehaviour
{
    public UISprite carIcon;
    public UISprite carIconW;
    public UISprite endIconW;
    /// <summary>
    /// The bar runs from x = 105 to 105 + 283 = 388, so a fraction of 0.5 places the icon at 105 +
    /// 141.5 = 246.5.
    /// </summary>
    private readonly float imageLength = 283f;
    private readonly float startPosition = 105f;
    private float prevLength;
    private ItemGroup itemGroup;
    private TimeAttackManager m_TimeAttackManager;
    public UISprite m_EndIcon;
    public UISprite m_TimeAttackEndIcon;
    public UISprite sideUI;
    public Color sideUIColor;
    private float delayTime;
    private bool isInit;

    private void Start()
    {
        this.Init();
        this.itemGroup = (ItemGroup)FindObjectOfType(typeof(ItemGroup));
        // FindObjectOfType returns null when no such object exists, and Update reads only the
        // reference the current level needs.
        this.m_TimeAttackManager = (TimeAttackManager)FindObjectOfType(typeof(TimeAttackManager));
    }

    private void Update()
    {
        // The icon stays put while ࠈ or ecd holds.
        if (Player.instance.ࠈ || Player.instance.ecd)
        {
            return;
        }
        float length;
        if (CRSystem.eej.dlo != CRSystem.ePlayLevel.TimeAttack)
        {
            length = this.itemGroup.GetNextOilLength();
        }
        else
        {
            // Waits until the goal line has been set for the first time.
            if (!this.m_TimeAttackManager.m_ItemManager.m_FirstSetGoalLine)
            {
                return;
            }
            length = this.m_TimeAttackManager.m_ItemManager.GetGoalLength();
        }
        if (this.isInit)
        {
            if (this.prevLength < length)
            {
                Vector3 localPosition = this.carIcon.cachedTransform.localPosition;
                localPosition.x = this.startPosition + (this.imageLength * length);
                this.carIcon.cachedTransform.localPosition = localPosition;
                this.prevLength = length;
            }
            else if (this.prevLength > length)
            {
                // A smaller fraction means a checkpoint was passed and the fraction restarted near
                // 0. The icon is pinned to the bar's end and tracking stops.
                Vector3 endPosition = this.carIcon.cachedTransform.localPosition;
                endPosition.x = this.startPosition + this.imageLength;
                this.carIcon.cachedTransform.localPosition = endPosition;
                this.isInit = false;
            }
        }
        else
        {
            // Every 0.2 s the white car icon toggles, as does the white end icon outside
            // TimeAttack. sideUI switches between white and sideUIColor in step with the car icon.
            this.delayTime += Time.deltaTime;
            if (this.delayTime >= 0.2f)
            {
                this.carIconW.enabled = !this.carIconW.enabled;
                if (CRSystem.eej.dlo != CRSystem.ePlayLevel.TimeAttack)
                {
                    this.endIconW.enabled = !this.endIconW.enabled;
                }
                this.delayTime = 0f;
                this.sideUI.color = this.carIconW.enabled ? Color.white : this.sideUIColor;
            }
        }
    }

    public void Init()
    {
        Vector3 localPosition = this.carIcon.cachedTransform.localPosition;
        localPosition.x = this.startPosition;
        this.carIcon.cachedTransform.localPosition = localPosition;
        this.prevLength = 0f;
        this.delayTime = 0f;
        this.carIconW.enabled = false;
        this.endIconW.enabled = false;
        this.sideUI.color = Color.white;
        this.isInit = true;
        // TimeAttack hides the normal end icons, and other levels hide the time-attack end icon.
        if (CRSystem.eej.dlo == CRSystem.ePlayLevel.TimeAttack)
        {
            NGUITools.SetActive(this.endIconW.gameObject, false);
            NGUITools.SetActive(this.m_EndIcon.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(this.m_TimeAttackEndIcon.gameObject, false);
        }
    }
}
