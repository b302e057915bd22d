/*
 * Lists the selectable event packages and holds which one this object has selected.
 */
using UnityEngine;

public class EventPackage : MonoBehaviour 
{
    public enum eSelectType
    {
        /// <summary>
        /// Numbering starts at 1, so Package15 is 15, the GotYa entries run from 16 to 21, and
        /// MAX_COUNT_PACKAGE is 22.
        /// </summary>
        Package1 = 1,
        Package2,
        Package3,
        Package4,
        Package5,
        Package6,
        Package7,
        Package8,
        Package9,
        Package10,
        Package11,
        Package12,
        Package13,
        Package14,
        Package15,
		GotYaCyclone,
        GotYaHurricane,
		GotYaPhoenix,
		GotyaHeavySuricar,
		GotYaSuperEmperor,
		GotYaThunder,
        MAX_COUNT_PACKAGE
    }

	/// <summary>
	/// 어느패키지가 선택되었는지를 저장하는 변수.
	/// </summary>
	public eSelectType selectPackage = eSelectType.MAX_COUNT_PACKAGE;
	
    void Start () 
    {
            
    }
}
