/*
 * Drives the oil display. gauge2 eases toward ebj / Car.defaultOil at up to 1 per second, and a
 * low-oil warning blinks both gauges and plays the warning sound.
 */
using UnityEngine;

public class OilGauge : MonoBehaviour
{

    public UIFilledSprite gauge1;
    public UISlider gauge2;
    private AudioSource oilWarningSound;
    private float elapsedTime;
    private void Awake()
    {
        this.oilWarningSound = base.GetComponent<AudioSource>();
    }

    private void Start()
    {
        this.gauge2.sliderValue = 0f;
    }

    private void Update()
    {
        Player instance = Player.instance;
        if (!instance.isGameStart)
        {
            return;
        }
        float oilRatio = instance.ebj / Car.defaultOil;
        gauge2.sliderValue = Mathf.MoveTowards(gauge2.sliderValue, oilRatio, Time.deltaTime);
        // remaining is ebj * 0.1 * correctedOilmileage * 0.1, and the warning runs only while it
        // lies strictly between 0 and 1.
        float remaining = instance.ebj * 0.1f* (instance.ࢽ.correctedOilmileage * 0.1f);
        if ((remaining > 0f) && (remaining < 1f))
        {
            this.elapsedTime += Time.deltaTime;
            // The blink period is twice remaining but at least 0.5 s: 0.4 gives 0.8 s and 0.2
            // gives 0.5 s. Alpha ramps from 1 to 0 across each period, and the sound replays as
            // the period restarts.
            float blinkInterval = Mathf.Max(remaining * 2f, 0.5f);
            if (this.elapsedTime >= blinkInterval)
            {
                this.oilWarningSound.Play();
                this.elapsedTime = 0f;
            }
            float a = 1f - (this.elapsedTime / blinkInterval);
            gauge2.foreground.GetComponent<UIWidget>().alpha = a;
            gauge1.alpha = a;
        }
        else
        {
            gauge2.foreground.GetComponent<UIWidget>().alpha = 1f;
            gauge1.alpha = 1f;
        }
    }
}
