/*
 * Registers itself with the Player on Start, then spawns floating number units under itself on the
 * UI layer, each initialized with its type, value and target object.
 */
using UnityEngine;

public class InGameNumeric : MonoBehaviour
{
	public GameObject inGameNemericUnit;
	
    void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		Player.instance.numeric = this;
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	public void SetNumerick(InGameNumericUnit.NumericType type, int num, GameObject transObject)
	{
		GameObject Obj = Instantiate(inGameNemericUnit) as GameObject;
		Obj.layer = LayerMask.NameToLayer("UI");
		GOStatic.SetParent(Obj,gameObject);
		Obj.GetComponent<InGameNumericUnit>().Init(type,num, transObject);
	}
}
