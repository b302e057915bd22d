/*
 * Reveals holiday banner pieces one after another and spawns particles at random spots for a few
 * seconds. ShowTotalResult plays the attached audio and starts the reveal coroutine. Separately,
 * Update spawns a particle every 0.2 to 0.5 seconds until m_endCheckTime reaches m_finishTime.
 */
using UnityEngine;
using System.Collections;

public class NewYearEvent : MonoBehaviour {
	public ResultManager m_ResultManager;
	public GameObject[] m_NewyearGroup;
	public UISprite[] m_StarGroup;
	public UILabel m_MeryChristmasLabel;
	public UILabel m_GoldPlus;

	public GameObject m_NewyearParticle;
	
	private float m_ElapsedTime;
	private float m_DelayTime;
	private float m_endCheckTime;
	private float m_finishTime = 3;
	private eNewYearImage m_NewYearImage;

	public enum eNewYearImage
	{
		Star = 0,
		Happy,
		NewYear,
		number,
		ribbonLeft,
		ribbonRight,
		socks,
		cookie,
		bublebox,
		gold,
		goldplus,
		MAXCOUNT
	}

	private bool m_FirstInit = true;

	public void ShowTotalResult()
	{
		if(m_FirstInit){
			m_FirstInit = false;
		}
		StartCoroutine(InitTutorial());
	}

	void Update()
	{
		StartEffect();
	}
	
	IEnumerator InitTutorial()
	{
		audio.Play();
		yield return new WaitForSeconds(0.15f);
		// Indexes 0 to 3 and 8 to 10 appear one per 0.15 s. At 5, pieces 4 and 5 appear together,
		// followed by the label and the gold-plus text. At 7, pieces 6 and 7 appear. Steps 4 and 6
		// do nothing, so m_NewyearGroup needs at least 11 entries.
		for(int i = 0; i < (int)eNewYearImage.MAXCOUNT; i++)
		{
			if(i < 4 || i > 7)
			{
				NGUITools.SetActive(m_NewyearGroup[i],true);
				yield return new WaitForSeconds(0.15f);
			}else if(i == 5)
			{
				NGUITools.SetActive(m_NewyearGroup[i-1],true);
				NGUITools.SetActive(m_NewyearGroup[i],true);
				yield return new WaitForSeconds(0.1f);
				NGUITools.SetActive(m_MeryChristmasLabel.gameObject,true);
				yield return new WaitForSeconds(0.15f);
				NGUITools.SetActive(m_GoldPlus.gameObject,true);
			}
			else if(i == 7)
			{
				NGUITools.SetActive(m_NewyearGroup[i-1],true);
				NGUITools.SetActive(m_NewyearGroup[i],true);
				yield return new WaitForSeconds(0.15f);
			}
		}
	}

	void StartEffect()
	{
		m_ElapsedTime += Time.deltaTime;
		m_endCheckTime += Time.deltaTime;
		// m_endCheckTime counts from the first Update, so spawning stops about 3 seconds after
		// this object becomes active.
		if(m_ElapsedTime >= m_DelayTime && m_endCheckTime < m_finishTime)
		{
			GameObject effect = Instantiate(m_NewyearParticle) as GameObject;
			effect.SetParent(gameObject);
			effect.transform.localPosition = new Vector3(CustomRandom.Range(-640f,640f),CustomRandom.Range(-360f,360f),-250);
			m_ElapsedTime = 0;
			m_DelayTime = CustomRandom.Range(0.2f,0.5f);
		}
	}

}
