/*
 * Editor tool that rebuilds a car model's legacy Animation setup from Resources whenever linkNow
 * is set. It removes any Animator and JumpLanding, adds an Animation, then walks each track before
 * MAX_COUNT. Clip paths depend on whether the car is a rideable robot, a player or a generic type.
 * For players it also assigns a class-specific material, falling back to a plain one. It then
 * clears linkNow, so the work runs once per toggle. In play mode the component disables itself at
 * Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CarDataLinker : MonoBehaviour
{
	public enum eAnimTrack
	{
		damage,
		explosion,
		jump,
		race,
		rotate,
		car2robot,
		robot2car,
		MAX_COUNT,
	}

	public enum eAnimType
	{
		CAR_5,
		CAR_200,
		Robot,
		helly,
	}
	
	public bool			linkNow;
	public eAnimType	type;
	public string		carName;
	
	public CRSystem.eCarClassType classType;
	
	public bool			isPlayer;
	public bool			isAddedRobot;
	
	void Start()
	{
		// ExecuteInEditMode lets Update run in the editor; switching it off at runtime keeps
		// linking from running during play.
		if(Application.isPlaying == true)
		{
			enabled = false;
		}
	}
	
	void Update()
	{
		if(linkNow == true)
		{
			if(GetComponent<Animator>() != null)
				DestroyImmediate(GetComponent<Animator>());
			
			if(GetComponent<Animation>() == null)
				gameObject.AddComponent<Animation>();
					
			// JumpLanding is removed up front and re-added only by the tracks that need it, so old
			// sound settings do not carry over.
			if(gameObject.GetComponent<JumpLanding>() != null)
				DestroyImmediate(gameObject.GetComponent<JumpLanding>());
			
			// Tracks are visited in enum order: damage, explosion, jump, race, rotate, then the
			// two transform tracks. MAX_COUNT only bounds the loop.
			for(int i=0; i<(int)eAnimTrack.MAX_COUNT; i++)
			{
				eAnimTrack curTrack = (eAnimTrack)i;
				
				switch(curTrack)
				{
					case eAnimTrack.race:
					{
						//라이딩 가능한 로봇
						if(isAddedRobot == true)
						{
							// Robot race clips load as bare AnimationClip assets, e.g.
							// Car/abc/race for carName "Abc".
							AnimationClip curClip = Resources.Load(string.Format("Car/{0}/{1}", carName.ToLower(), curTrack.ToString())) as AnimationClip;
							// This break leaves only the switch, so a missing clip skips this
							// track and the loop moves on.
							if( null == curClip)
								break;
							
							animation.AddClip(curClip, curTrack.ToString());
							
							animation.clip = curClip;
							
							JumpLanding jl = gameObject.GetComponent<JumpLanding>();
							if(jl == null) jl = gameObject.AddComponent<JumpLanding>();
											
							jl.stepClip = Resources.LoadAssetAtPath("Assets/02_Game/Sounds/Roboca_run.wav", typeof(AudioClip)) as AudioClip;
						}
						
						else
						{
							GameObject result = null;
							// Non-robot tracks come from a per-type prefab, e.g.
							// Car/CAR_5/CAR_5@race for type CAR_5, and the clip is taken from that
							// prefab's Animation component.
							result = Resources.Load(string.Format("Car/{0}/{0}@{1}", type.ToString(),curTrack.ToString())) as GameObject;
							
							if( null == result)
								break;
							
							animation.AddClip(result.animation[curTrack.ToString()].clip, curTrack.ToString());
							
							if(curTrack == eAnimTrack.race)
								animation.clip = result.animation[curTrack.ToString()].clip;
						}
					}
					break;
					
					case eAnimTrack.damage:
					case eAnimTrack.explosion:
					case eAnimTrack.rotate:
					{	
						GameObject result = null;
						if(isAddedRobot == true)
							result = Resources.Load(string.Format("Car/{0}/{0}_robot@{1}", carName.ToLower(), curTrack.ToString())) as GameObject;
						else
							result = Resources.Load(string.Format("Car/{0}/{0}@{1}", type.ToString(), curTrack.ToString())) as GameObject;

						if( null == result)
							break;
						
						animation.AddClip(result.animation[curTrack.ToString()].clip, curTrack.ToString());
							
						if(curTrack == eAnimTrack.race)
							animation.clip = result.animation[curTrack.ToString()].clip;
					}	
					break;
					
					case eAnimTrack.jump:
					{
						// Only non-robot players get a jump clip. helly uses its own clip and all
						// other names share the CAR_5 one. JumpLanding is replaced so it gets a
						// fresh landing sound.
						if(isPlayer == true && isAddedRobot == false)
						{
							AnimationClip result;
							
							if(carName == "helly")
								result = Resources.Load(string.Format("Car/{0}/{1}", eAnimType.helly.ToString(),curTrack.ToString())) as AnimationClip;
							else
								result = Resources.Load(string.Format("Car/{0}/{1}", eAnimType.CAR_5.ToString(),curTrack.ToString())) as AnimationClip;
							
							if( null == result)
								break;
							
							animation.AddClip(result, curTrack.ToString());
							
							if(gameObject.GetComponent<JumpLanding>() != null)
								DestroyImmediate(gameObject.GetComponent<JumpLanding>());
							
							JumpLanding jl = gameObject.AddComponent<JumpLanding>();
							
							jl.landingClip = Resources.LoadAssetAtPath("Assets/02_Game/Sounds/jump landing.wav", typeof(AudioClip)) as AudioClip;
						}
					}
					break;
					
					case eAnimTrack.car2robot:
					case eAnimTrack.robot2car:
					{
						if(isAddedRobot == true && isPlayer == true)
						{
							GameObject result = null;
							
							result = Resources.Load(string.Format("Car/{0}/{0}_robot@{1}", carName.ToLower(), curTrack.ToString())) as GameObject;
							
							if( null == result)
								break;
							
							animation.AddClip(result.animation[curTrack.ToString()].clip, curTrack.ToString());
							
							JumpLanding jl = gameObject.GetComponent<JumpLanding>();
							if(jl == null) jl = gameObject.AddComponent<JumpLanding>();
							
							// Keeps a landing clip already set by an earlier track instead of
							// loading it again.
							if(jl.landingClip == null)
								jl.landingClip = Resources.LoadAssetAtPath("Assets/02_Game/Sounds/jump landing.wav", typeof(AudioClip)) as AudioClip;
						}
					}
					break;
				}
			}
			
			// Added clips must be started explicitly rather than playing on load.
			animation.playAutomatically = false;
			
			if(isPlayer == true)
			{
				// The car is moved to the origin while its material is assigned, then put back at
				// its old position.
				Vector3 pos = transform.position;
				transform.position = Vector3.zero;
				
				string result;
				
				SkinnedMeshRenderer smr = GetComponentInChildren<SkinnedMeshRenderer>();
				
				if(Glocalization.instance.spec.isDebugLog)
				{
					Debug.Log("material size : " + carName.Length + "carName : " + carName);
				}
				Material curMat = null;
				if(isAddedRobot == true)
				{
					// Tries the class-specific material first, e.g.
					// Car/abc/Materials/Abc_robot_<class> and then Car/abc/Materials/Abc_robot.
					// Non-robot paths keep carName's case.
					result = string.Format("Car/{0}/Materials/{1}_robot_{2}", carName.ToLower(), carName, classType.ToString());
					curMat = Resources.Load(result, typeof(Material)) as Material;
					if(curMat == null)
					{
						result = string.Format("Car/{0}/Materials/{1}_robot", carName.ToLower(), carName);
						curMat = Resources.Load(result, typeof(Material)) as Material;
					}
				}
				else
				{
					result = string.Format("Car/{0}/Materials/{1}_{2}", carName, carName, classType.ToString());
					curMat = Resources.Load(result, typeof(Material)) as Material;
					if(curMat == null)
					{
						result = string.Format("Car/{0}/Materials/{1}", carName, carName);
						curMat = Resources.Load(result, typeof(Material)) as Material;
					}
				}
				// If both lookups fail, the renderer is given a null material.
				smr.sharedMaterial = curMat;
				
				transform.position = pos;
			}
			
			linkNow = false;
		}
	}
	
	/// <summary>
	/// Depth-first search for the first transform named Bone_wheel, checking t itself before its
	/// children in order. Returns null when none matches.
	/// </summary>
	GameObject FindRootObject(Transform t)
	{
		GameObject result = null;
		if(t.name == "Bone_wheel")
			return t.gameObject;
				
		for(int i=0; i<t.childCount; i++)
		{
			result = FindRootObject(t.GetChild(i));
			if(result != null)
				return result;
		}
				
		return null;
	}
}
