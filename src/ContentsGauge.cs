/*
 * Once initContentsGauge has run, copies the asset-bundle download progress from
 * AssetBundleManager into a slider and a percentage label whenever the progress changes. It also
 * cycles a dot animation on a comment label every half second.
 */
using UnityEngine;

public class ContentsGauge : MonoBehaviour
{
    public UISlider         m_Slider;
    public UILabel          m_GaugeText;

    public UILabel          m_CommentLabel;
    public UILabel          m_StateLabel;
    private string[]        aniString = new string[]{"", ".", "..", "..."};
    private int             index = 0;
    private bool            m_IsStartUpdate = false;

    private float           m_AniTime = 0.5f;
    public void initContentsGauge()
    {
        m_Slider.sliderValue = 0f;
        m_IsStartUpdate = true;
    }

    private void Update()
    {
        if (m_IsStartUpdate)
        {
            //サーバーデータのバーを数字に変更
            if ( m_Slider.sliderValue != AssetBundleManager.instance.m_DownloadSliderValue ) {
                m_Slider.sliderValue = AssetBundleManager.instance.m_DownloadSliderValue;

                // Truncates rather than rounds, so a progress of 0.996 shows as "99 %". The state
                // label therefore switches only when progress reaches 1.0.
                int intValue = (int)(AssetBundleManager.instance.m_DownloadSliderValue * 100);
                m_GaugeText.text = string.Format( "{0} %", intValue ) ; 

                if ( intValue >= 100 ) {                
                    m_StateLabel.text = "VALIDATION" ;                   
                }
            }

            //ドット入り点滅形状                    
            m_AniTime -= Time.deltaTime;
            if (m_AniTime < 0f)
            {
               m_CommentLabel.text = aniString[index++];
               // index runs 0 to 3 over the four dot strings. After the longest string is shown it
               // becomes 4 and wraps back to 0, so the cycle restarts from the empty string.
               if (index > 3) 
               {
                    index = 0;
               }
               m_AniTime = 0.5f;
            }
        }
    }
}
