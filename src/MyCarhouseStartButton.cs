using UnityEngine;

public class MyCarhouseStartButton : MonoBehaviour {

	// 대전 타입에 따른 버튼 색상 변경
	public UISprite m_VersusColorBG;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Shows the versus-colour background only in versus play.
	/// </summary>
	public void UpdateUI(bool isVersusPlayMode)
	{
		if (isVersusPlayMode)
		{
			NGUITools.SetActive(m_VersusColorBG.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(m_VersusColorBG.gameObject, false);
		}
	}
}
