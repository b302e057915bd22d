/*
 * Base for player weapons fired at the boss; it caches the transform on wake, and subclasses
 * override firing and per-frame movement.
 */
using UnityEngine;

public class WeaponBasic : MonoBehaviour {

	public enum eWeaponType
	{
		Rocket,
		Gun,
	}

	protected 	Transform	myTrans;
	protected	EnemyBoss	targetBoss;
	protected	bool		isShot;
	protected	float		aliveTime 		= 5.0f;
	
	void Awake()
	{
		myTrans = transform;
	}

	public virtual void CreateWeapon()
	{
	}

	protected virtual void Update()
	{
	}
}
