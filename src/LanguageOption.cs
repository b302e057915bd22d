using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LanguageOption : MonoBehaviour
{
	public UISprite[]		checkLanguage;
	public UISprite 		languageSprite;
	public UIButton[]		languageCheckPosition;
	int						curLanguageIdx;

	// Use this for initialization
	void Start ()
	{
		UpdateCheck();
	}

	//언어체크 갱신
	private void UpdateCheck()
	{
		// 선택된 언어 갱신
		// CRSystem에서 미리 설정완료됨

		//로컬에 저장된 언어타입을 읽어온다. 로컬에 언어정보를 찾을수 없다면 단말기 설정의 설정중 언어 설정에 따라 언어 타입을 설정한다.
		int langType = PlayerPrefs.GetInt ("GSPLanguageType", -1);
		// Only values above 0 override; the default -1 keeps the language CRSystem already set,
		// and so does a stored 0.
		if(langType > 0)
		{
			CRSystem.instance.langTyp = (CRSystem.eLanguageType)langType;
		}

		//관리중인 인덱스를 갱신해준다.
		curLanguageIdx = (int)CRSystem.instance.langTyp;

		// 현재 언어에 체크
		languageCheckPosition[curLanguageIdx].isEnabled = false;

		// 언어 
		for (int i=0; i < checkLanguage.Length; ++i)
		{
			// 한번만 변경
			if( i == curLanguageIdx )
				languageSprite.transform.position = languageCheckPosition[i].transform.position - new Vector3( 0.01f, 0, 0);
		}
	}
	
	//언어 선택시 언어에 맞는 버튼 인덱스를 받아온다.
	void OnCheck(GameObject obj)
	{
		// Button names must end in "_<number>", for example "Lang_2" gives index 2; other names
		// make int.Parse throw.
		curLanguageIdx = int.Parse(obj.name.Substring(obj.name.IndexOf('_') + 1)); 
		
		PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnOk", "OnCancel", "Question_ApplyLanguage", CRSystem.instance.langTyp.ToString());
	}

	//확인버튼 누르면 네트웍 체크
	void OnOk()
	{
		StartCoroutine(CheckNetwork());
	}

	//언어 설정을 저장해두었다 복원
	void OnCancel()
	{
		// 저장해둔 백업을 복원
		curLanguageIdx = (int)CRSystem.instance.langTyp;
	}

	//옵션에서 나가기
	void OnExit()
	{
		NGUITools.SetActive(gameObject,false);
	}

	// 실시간 통신 체크
	IEnumerator CheckNetwork()
	{
		//인터넷이 연결된 단말기에서 오프라인 모드 플레이중일때 오프라인모드팝업을 띠우고 종료
		if( OfflineManager.instance.isOfflineMode == true )
		{
			OfflineManager.instance.OfflineFailedPop();
			yield break;
		}

		Loading.Create("CheckNetwork");
		NetQuery.CheckServerConnect query = new NetQuery.CheckServerConnect();
		query.Build();
		NetDispatcherResult netResult =  new NetDispatcherResult();
		// The loading overlay is released before the timeout check, so it closes on both outcomes.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSyncIgnore(query, netResult));
		Loading.ReleaseObject();

		//단말기에서 온라인잡힌 네트워크가 오프라인일때
		if(netResult.isNetOverTime == true)
		{
			OfflineManager.instance.OfflineFailedPop();
			yield break;
		}
		
		// 재시작 전에
		// 언어 설정 시스템에 언어 설정을 저장	 		
		CRSystem.instance.langTyp = (CRSystem.eLanguageType)curLanguageIdx; 
		PlayerPrefs.SetInt ("GSPLanguageType", curLanguageIdx);
		
		//언어 설정 완료후 백업 언어 설정을 갱신한다.
		UpdateCheck();

		//재부팅
		OSPlatform.instance.RebootApplication();
	}

}
