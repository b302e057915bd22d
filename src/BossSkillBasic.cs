/*
 * Base for boss skills: caches a child collider on wake, while subclasses override how a skill
 * plays and updates.
 */
using UnityEngine;

public class BossSkillBasic : MonoBehaviour {

	protected Collider myCollider = null;

	protected virtual void Awake()
	{
		myCollider = gameObject.GetComponentInChildren<Collider>();
	}
	
	public virtual void PlaySkill()
	{
	}

	protected virtual void Update()
	{
	}
}
