/*
 * Switches the result background's title between the per-mode result label and the total result
 * label, depending on the result state passed in.
 */
using UnityEngine;

public class BackgroundControl : MonoBehaviour {

	public enum eLabelType
	{
		ResultNameLabel,
		TotalNameLabel,

		Max,
	}

	/// <summary>
	/// Indexed by casting eLabelType, so the array order must follow the enum: the result label at
	/// 0, the total label at 1.
	/// </summary>
	public	UILabel[]		m_Labels;

	public void SetTopTitleName(ResultManager.eResultState _state)
	{
		// Any other state leaves both labels as they were.
		switch( _state )
		{
			case ResultManager.eResultState.ModeResult:
				NGUITools.SetActive( m_Labels[ (int)eLabelType.ResultNameLabel ].gameObject, true );
				NGUITools.SetActive( m_Labels[ (int)eLabelType.TotalNameLabel ].gameObject, false );
				
				break;

			case ResultManager.eResultState.TotalResult:
				NGUITools.SetActive( m_Labels[ (int)eLabelType.ResultNameLabel ].gameObject, false );
				NGUITools.SetActive( m_Labels[ (int)eLabelType.TotalNameLabel ].gameObject, true );
 
				break;
		}
	}

}
