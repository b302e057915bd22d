/*
 * Toggles the achievement, score and login buttons. Achievement and score follow the flag, the
 * login button takes the opposite state, and on iPhone the login button is always hidden.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour {

	public GameObject[] m_btnObject;
	private enum eGameCenterBtn { Archivement, Score, Login, MAXCOUNT }

	void OnArchivementBtn(){
		DraveLioervice.instance.ShowArchBoard();
	}

	void OnScoreBtn(){
		DraveLioervice.instance.ShowLoaderBoard();
	}

	// 아바타 타입 버튼에 로그인 버튼으로 넣도록 요청 들어왔음
	void OnGamecenterLogin(){
		GameCenterManager.instance.GameCenterCheckLogin();
	}

	public void VisibleBtnObjs( bool _isVisible )
	{
		// The loop runs through Login inclusive, covering three buttons; null slots are skipped.
		for( int i =0; i <= (int)eGameCenterBtn.Login; ++i )
		{

			//예외처리. iOS 에서는 로그인 버튼을 없앤다.
			if( i == (int)eGameCenterBtn.Login )
			{
				if( Application.platform == RuntimePlatform.IPhonePlayer  )
				{
					if( m_btnObject[(int)eGameCenterBtn.Login] != null )
						NGUITools.SetActive( m_btnObject[(int)eGameCenterBtn.Login], false);
				}
				else
				{
					if( m_btnObject[i] != null )
						NGUITools.SetActive( m_btnObject[i], !_isVisible);
				}
				continue;
			}
			
			//일반적 예외처리
			if( m_btnObject[i] != null )
				NGUITools.SetActive( m_btnObject[i], _isVisible);
		}
	}

}
