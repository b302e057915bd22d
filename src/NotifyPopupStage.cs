/*
 * Base MonoBehaviour for a stage that shows notification popups. Execute starts the DoExecute
 * coroutine, which waits for the subclass's _Execute coroutine and then calls the finish handle
 * set by the manager. Because of this, the manager's queue moves forward only after _Execute ends.
 * Popup callbacks arrive through ResultHandle, which fills PopupStateData, and PopupResultCheck
 * polls that data each frame until a result has arrived.
 */
using System.Collections;
using UnityEngine;

//===================================================================
//
//	ポップアップの表示基底クラス
//
//===================================================================
public class NotifyPopupStage : MonoBehaviour
{
	//===================================================================
	//
	//	終了コールバック
	//
	//===================================================================
	public delegate void FinishHandle( NotifyPopupDatabase.eStageType stageType );
	
	protected NotifyPopupDatabase.eStageType m_eStageType; //シーンタイプ
	protected	FinishHandle				m_FinishHandle; //終了ハンドル

	//　ポップアップの結果待ちクラス
	public class PopupStateData
	{
		/// <summary>
		/// ResultHandle sets this when the popup returns a result.
		/// </summary>
		protected bool			m_IsRecive;
		protected PopupResult	m_Result;
		/// <summary>
		/// Records whether the stage's conditions passed. This class never reads it.
		/// </summary>
		protected bool			m_IsPassCondition;

		public bool isRecive {
			get{ return m_IsRecive; }
			set{ m_IsRecive = value; }
		}

		public PopupResult result {
			get{ return m_Result; }
			set{ m_Result = value; }
		}

		public bool isPassCondition {
			get{ return m_IsPassCondition; }
			set{ m_IsPassCondition = value; }
		}

		/// <summary>
		/// Call this before each new popup; otherwise isRecive left over from the last popup ends
		/// PopupResultCheck at once.
		/// </summary>
		public void Reset()
		{
			m_IsPassCondition = false;
			m_IsRecive = false;
			m_Result = null;
		}
	}

	protected PopupStd.ResultHandle		m_PopupResultHandle;				// ポップアップの戻り値を受け取るハンドル
	protected PopupStateData			m_PopupStateData = new PopupStateData();	// ポップアップの結果待ちクラス
	
	public NotifyPopupStage()
		: base()
	{
		// Bound once to ResultHandle and kept in a field, so the same delegate is handed out each
		// time.
		m_PopupResultHandle = new PopupStd.ResultHandle( ResultHandle );
	}
	
	//===================================================================
	//	シーンタイプ取得
	//===================================================================
	public NotifyPopupDatabase.eStageType stageType
	{
		get
		{
			return m_eStageType;
		}
		set
		{
			m_eStageType = value;
		}
	}

	//===================================================================
	//	ポップアップの結果待ちクラスのリセット
	//===================================================================
	public void	ResetPopupStateData()
	{
		m_PopupStateData.Reset();
	}
	
	//===================================================================
	//	すべてのアクションが終了したときにコールされる
	//===================================================================
	public void SetFinishEvent( FinishHandle handle )
	{
		m_FinishHandle = handle;
	}
	
	//===================================================================
	//	すべてのアクションが終了したときにコールされる
	//===================================================================
	protected void _Finish()
	{
		// Without a handle, nothing learns that the stage ended, and the manager's queue does not
		// move forward.
		if( m_FinishHandle != null )
		{
			m_FinishHandle( m_eStageType );
		}
	}
	
	//===================================================================
	//	ポップアップ実行
	//===================================================================
	public void Execute()
	{		
		this.StartCoroutine( "DoExecute" );
	}
	
	//===================================================================
	//	コルチンのための DoExecute
	//===================================================================
	protected IEnumerator DoExecute()
	{
		// Waits for the whole _Execute coroutine, including any popups it waits on, before
		// reporting that the stage finished.
		yield return this.StartCoroutine( "_Execute" );
		
		_Finish();
	}
	
	//===================================================================
	//	コルチン用実行メソッド
	//===================================================================
	protected virtual IEnumerator _Execute() 
	{ 
		// The default ends after one frame; stages override this with their popup sequence.
		yield return null;
	}
	
	//===================================================================
	//	ポップアップから受け取って戻り値をメンバー変数にセットする
	//===================================================================
	void ResultHandle( PopupResult Result )
	{
		m_PopupStateData.isRecive = true;
		m_PopupStateData.result = Result;
	}
	
	//===================================================================
	//	結果が返ってきていたら処理を抜ける
	//===================================================================
	IEnumerator PopupResultCheck()
	{
		while( true )
		{
			// Yields before the first check, so the wait takes at least one frame even when a
			// result is already in.
			yield return null;
			
			if( m_PopupStateData.isRecive == true ) break;
		}
	}
}


//===================================================================
//
//	Stage用 ポップアップテンプレート
//	ポップアップに引き渡す情報をセット
//	出力を受け取りたい場合はResultHandleを通して
//	m_PopupStateData.resultにセットされる
//
//===================================================================
public class PopupResultData : ResponseResultData
{
	/// <summary>
	/// Text passed to a popup; the other fields come from ResponseResultData.
	/// </summary>
	protected string m_Message;
	
	public PopupResultData()
	{
	}
	
	public string message
	{
		get
		{
			return m_Message;
		}
		set
		{
			m_Message = value;
		}
	}
}
