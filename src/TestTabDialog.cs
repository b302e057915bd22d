/*
 * Switches the dialog to page A or B when that tab's toggle turns on; toggle-off calls do nothing.
 */
using UnityEngine;

public class TestTabDialog : NNTabDialog
{
	protected enum eTabType
	{
		A = 0,
		B,
		MaxCount,
	}

    void OnClickTabButtonA( bool isCheck )
    {
		if( isCheck )
			SetActiveTab( (int)eTabType.A );
    }

    void OnClickTabButtonB(bool isCheck)
    {
		if( isCheck )
			SetActiveTab( (int)eTabType.B );
    }
}
