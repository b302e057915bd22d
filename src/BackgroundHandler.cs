/*
 * Outside time attack, spawns the background prefab as a child of this object on wake and names it
 * Background, dropping the clone suffix.
 */
using UnityEngine;
using static CRSystem;

public class BackgroundHandler : MonoBehaviour {
	public GameObject map;

    private void Awake()
    {
        Init();
    }

    void Init()
    {
		ePlayLevel level = CRSystem.GameCore.PlayLevel;

		if (level != ePlayLevel.TimeAttack)
        {         	
            map = Instantiate(Resources.Load("Map/Background/Background")) as GameObject ;
			GOStatic.SetParent( map, this.gameObject );
			map.name = "Background";
        }
    }
}
