/*
 * Builds the boast list on request and, on exit, moves the result screen on to the rank-change
 * view.
 */
using UnityEngine;

public class BoastControl : MonoBehaviour {

	public ResultManager m_ResultManager;
	public BoastScrollList m_BoastScrollList;

	public void InitBoast()
	{
		m_BoastScrollList.CreateBoastList();	
	}

	void OnExit()
	{
		m_ResultManager.ChangeViewResult( ResultManager.eResultState.ChangeRank ); 	
	}
}
