/*
 * Displays a new-record score and launches fireworks over it. In Start, the total-record variant
 * shows CRSystem.eej.dop applied to ebq. Other levels show ebq as a number, and TimeAttack shows
 * it as a time. For the first 2 seconds Update launches a random small or big firework every 0.2
 * to 0.5 seconds. Once HideScore has collected the score widgets and set targetAlpha to 0, Update
 * fades them toward it.
 */
using UnityEngine;

public class NewRecord : MonoBehaviour
{
    public bool m_bTotalRecord;
    private UIWidget[] widgets;
    public float targetAlpha = 1f;
    public GameObject fireworksParticleS;
    public GameObject fireworksParticleB;
    public SortNumericSprite scoreSprite;
    private float delayTime;
    private float elapsedTime;
    /// <summary>
    /// Seconds since updates began; fireworks stop once this reaches 2.
    /// </summary>
    private float destroyTime;

    private void Start()
    {
        if (this.m_bTotalRecord)
        {
            this.scoreSprite.SetNumericSprite(CRSystem.eej.dop(Player.instance.ebq));
            return;
        }
        if (CRSystem.eej.dlo != CRSystem.ePlayLevel.TimeAttack)
        {
            this.scoreSprite.SetNumericSprite(Player.instance.ebq);
        }
        else
        {
            this.scoreSprite.SetDateTimeSprite(Player.instance.ebq);
        }
    }

    private void Update()
    {
        this.destroyTime += Time.deltaTime;
        // widgets stays null until HideScore fills it, so no fading happens before then.
        if (this.widgets != null)
        {
            foreach (UIWidget widget in this.widgets)
            {
                widget.alpha = Mathf.MoveTowards(widget.alpha, this.targetAlpha, Time.deltaTime * 10f);
            }
        }
        if (this.destroyTime < 2f)
        {
            this.elapsedTime += Time.deltaTime;
            // delayTime starts at 0, so the first firework launches on the first frame.
            if (this.elapsedTime >= this.delayTime)
            {
                bool isBig = CustomRandom.Range(0, 2) == 1;
                GameObject prefab;
                if (isBig)
                {
                    prefab = this.fireworksParticleB;
                }
                else
                {
                    prefab = this.fireworksParticleS;
                }
                var firework = Instantiate(prefab) as GameObject;
                GOStatic.SetParent(firework, base.gameObject);
                // Random spot within ±640 by ±360 local units, at z -10.
                firework.transform.localPosition = new Vector3(
                    CustomRandom.Range(-640f, 640f),
                    CustomRandom.Range(-360f, 360f),
                    -10f);
                // Big fireworks get twice the size jitter of small ones, and maxSize moves ten
                // times as far as minSize.
                if (isBig)
                {
                    float sizeOffset = CustomRandom.Range(-0.01f, 0.01f);
                    firework.particleEmitter.minSize += sizeOffset;
                    firework.particleEmitter.maxSize += sizeOffset * 10f;
                }
                else
                {
                    float sizeOffset = CustomRandom.Range(-0.005f, 0.005f);
                    firework.particleEmitter.minSize += sizeOffset;
                    firework.particleEmitter.maxSize += sizeOffset * 10f;
                }
                this.elapsedTime = 0f;
                this.delayTime = CustomRandom.Range(0.2f, 0.5f);
            }
        }
    }

    private void HideScore()
    {
        this.widgets = scoreSprite.GetComponentsInChildren<UIWidget>();
        this.targetAlpha = 0f;
        base.collider.enabled = false;
    }
}
