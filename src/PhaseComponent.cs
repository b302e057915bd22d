/*
 * Base component for objects run through a fixed set of phases. Awake fills phaseProc with one
 * delegate per ePhase, indexed by the enum value, so callers can invoke a phase by number while
 * subclasses override the empty virtual handlers. Visible toggles the whole game object.
 */
using UnityEngine;


public class PhaseComponent : MonoBehaviour
{
	public enum ePhase
	{
		Create,					//	생성
		Init,					//	초기화
		Process,				//	처리
		Clear,					//	삭제
		Release,				//	해제
		Connecting,				//	접속다시시도(로비처음)

		MAX_COUNT_PHASE,
	}

	public ePhase phase;										//	현재 페이즈

	public PhaseProc[]				phaseProc = new PhaseProc[(int)ePhase.MAX_COUNT_PHASE];

	public delegate void PhaseProc();

	/// <summary>
	/// Overrides must call base.Awake, or phaseProc keeps null entries.
	/// </summary>
	protected virtual void Awake()
	{
		phaseProc[(int)ePhase.Create]		= Create;
		phaseProc[(int)ePhase.Init]			= Init;
		phaseProc[(int)ePhase.Process]		= Process;
		phaseProc[(int)ePhase.Clear]		= Clear;
		phaseProc[(int)ePhase.Release]		= Release;
		phaseProc[(int)ePhase.Connecting]	= Connecting;
	}

	public virtual void Create()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void Process()
	{
	}
	
	public virtual void Clear()
	{
	}

	public virtual void Release()
	{
	}

	public virtual void Connecting() {

	}
	
	public virtual void Visible(bool flag)
	{
		NGUITools.SetActive(gameObject, flag);
	}

	public virtual void ReFresh()
	{
	}
}
