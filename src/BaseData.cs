/*
 * Drives a single racing car's animations and its sideways tilt. The `model` and `robot`
 * properties find the car body and the optional added robot among the direct children, caching
 * each on first use. `Awake` links to the parent `Car`, then looks up a bone under each of them.
 * Each frame, `Update` restarts the looping race clip on any idle animation. It then turns the car
 * a little toward a yaw that depends on its drift from the target lane and on the direction last
 * set by `SetDirection`.
 */
using UnityEngine;

public class BaseData : MonoBehaviour {

	public enum eAnimName {
		race = 0,
		damage = 1,
		explosion = 2,
		rotate = 3,
		jump = 4,
		car2robot = 5,
		robot2car = 6,
		drop = 7,
		destroy = 8,
		attack = 9,
		skill = 10,
	}

	public enum eDirection {
		Front = 0,
		Left = 1,
		Right = 2,
	}

	/// <summary>
	/// Cached car body child. `ResetLink` clears it so the next `model` read searches the children
	/// again.
	/// </summary>
	GameObject mObject;
	GameObject mRobot;
	eDirection mPrevDir;
	eDirection mDir;
	/// <summary>
	/// When true, `Update` does not restart the race loop on the model once a clip ends. Only the
	/// `Play(eAnimName, bool)` overload changes it, and the flag stays set across later calls.
	/// </summary>
	bool isNoBasicAnim;
	public int weight;
	public int maxSpeed;
	Transform mTrans;
	Transform mParentTrans;
	PlayerCarData pcData;
	Car mCar;
	GameObject rootObject;
	GameObject robotRootObject;
	public GameObject DummyObject;
	public bool isTransformRobot;
	public bool isExternalRotate;
	/// <summary>
	/// Target local Euler rotation. `Update` sets only its y component; `SetDirection` sets it back
	/// to zero when the direction changes.
	/// </summary>
	Vector3 mTargetRotation = Vector3.zero;

	public GameObject model {
		get {
			if(mObject == null) {
				// With a single child, that child is the model whether or not it has a linker.
				if(transform.childCount == 1) {
					mObject = transform.GetChild(0).gameObject;
				} else if(transform.childCount > 1) {
					for(int i = 0, count = transform.childCount; i < count; i++) {
						CarDataLinker linker = transform.GetChild(i).GetComponent<CarDataLinker>();
						// With several children, the first child that has no `CarDataLinker`, or
						// whose linker is not flagged as an added robot, is the model.
						if(linker == null || !linker.isAddedRobot) {
							mObject = transform.GetChild(i).gameObject;
							break;
						}
					}
				} else {
					// With no children, `Debug.Break` pauses the editor and the getter returns
					// null.
					Debug.Break();
				}
			}
			return mObject;
		}
	}

	public GameObject robot {
		get {
			// The robot is only looked for when there are at least two children, so a lone child
			// is always treated as the model. The result stays null, and the search reruns on
			// every read, while no child is linked as a robot.
			if(mRobot == null && transform.childCount > 1) {
				for(int i = 0, count = transform.childCount; i < count; i++) {
					CarDataLinker linker = transform.GetChild(i).GetComponent<CarDataLinker>();
					if(linker != null && linker.isAddedRobot) {
						mRobot = transform.GetChild(i).gameObject;
						break;
					}
				}
			}
			return mRobot;
		}
	}

	public GameObject rootBone {
		get { return rootObject; }
	}

	public GameObject robotRootBone {
		get { return robotRootObject; }
	}

	public float GetCorrectedMaxSpeed(float spdFactor) {
		// Example: `maxSpeed` 100 with 10 bonus gives 110. A speed level-up count of 5 at
		// `lvSpeed` 2 adds 10 for 120. A `spdFactor` of 0.25 then scales that to 150.
		float baseSpeed = maxSpeed + Player.instance.bonusSpeed;
		float speed;
		if(pcData == null) {
			speed = baseSpeed;
		} else {
			speed = baseSpeed + CarInfoManager.lvSpeed * pcData.speedLevelUp;
		}
		speed *= 1f + spdFactor;
		return speed;
	}

	void Awake() {
		// `ResetLink` must run first, because it clears the cached model before the bone search
		// reads it.
		ResetLink();
		rootObject = FindRootObject(model.transform);
		if(robot != null) {
			robotRootObject = FindRootObject(robot.transform);
		}
	}

	GameObject FindRootObject(Transform t) {
		// Depth-first search: each node is tested before its children, and children are visited in
		// index order. The first transform named "Bone_wheel" or "effect" wins; null means neither
		// name exists.
		if(t.name == "Bone_wheel") {
			return t.gameObject;
		}
		if(t.name == "effect") {
			return t.gameObject;
		}
		for(int i = 0; i < t.childCount; i++) {
			GameObject found = FindRootObject(t.GetChild(i));
			if(found != null) {
				return found;
			}
		}
		return null;
	}

	void Update() {
		Player player = Player.instance;
		// While paused or in the tutorial, neither animation restarts nor tilting happens.
		if(player.isPause || player.isTutorial) return;

		if(model.animation != null && !model.animation.isPlaying && !isNoBasicAnim) {
			Play(eAnimName.race);
		}
		if(robot != null && !robot.animation.isPlaying) {
			PlayRobot(eAnimName.race);
		}
		if(mCar == null) return;

		if(mCar.speed > 0f && !isExternalRotate) {
			// Division binds first, so this is the target lane minus the current lane position.
			// Example: target lane 2 with x equal to 1.5 lane spaces gives a gap of 0.5.
			float lineGap = mCar.targetLine - mParentTrans.localPosition.x / Background.lineSpace;
			// Maximum degrees turned this frame. Example: speed 40 at 0.02 s per frame turns at
			// most 0.4 degrees.
			float rotateStep = Time.deltaTime * (mCar.speed * 0.5f);
			float horizon = 0f;
			if(player.baseData == this) {
				horizon = player.CalcTargetHorizon(mDir, lineGap);
			} else if(lineGap > 0f || mDir == eDirection.Right) {
				horizon = 10f;
			} else if(lineGap < 0f || mDir == eDirection.Left) {
				horizon = -10f;
			}
			mTargetRotation.y = horizon;
			// Facing front and within 0.3 lane of the target, the car straightens regardless of
			// the computed horizon.
			if(mDir == eDirection.Front && Mathf.Abs(lineGap) < 0.3f) {
				mTargetRotation.y = 0f;
			}
			// A NaN or zero step would leave the rotation unchanged, so the call is skipped.
			if(!float.IsNaN(rotateStep) && rotateStep != 0f) {
				mTrans.localRotation = Quaternion.RotateTowards(mTrans.localRotation, Quaternion.Euler(mTargetRotation), rotateStep);
			}
		}
	}

	public void ResetLink() {
		mTrans = transform;
		// Re-reads the components and parent links, so it can be called again after the object is
		// moved under a different parent.
		pcData = GetComponent<PlayerCarData>();
		if(mTrans.parent != null) {
			mParentTrans = mTrans.parent;
			mCar = mParentTrans.GetComponent<Car>();
		}
		mObject = null;
	}

	public void Play(eAnimName _animName, bool isNoBasic) {
		isNoBasicAnim = isNoBasic;
		Play(_animName, 1f);
	}

	public void Play(eAnimName _animName) {
		Play(_animName, 1f);
	}

	public void Play(eAnimName _animName, float _playSpeed) {
		string clipName = _animName.ToString();
		// A model with no `Animation` component makes every `Play` overload do nothing.
		if(model.animation == null) return;

		if(model.animation.GetClip(clipName) == null) {
			// A missing "jump" clip falls back to "jump2". Other missing clips only log, and only
			// when debug logging is on.
			if(_animName == eAnimName.jump) {
				clipName += "2";
				if(model.animation.GetClip(clipName) == null) {
					if(Glocalization.instance.spec.isDebugLog) {
						Debug.Log("Don't Have Anim : " + clipName);
					}
					return;
				}
			} else {
				if(Glocalization.instance.spec.isDebugLog) {
					Debug.Log("Don't Have Anim : " + clipName);
				}
				return;
			}
		}

		model.animation[clipName].speed = _playSpeed;
		if(_animName == eAnimName.damage) {
			// The clip speed is already set at this point; the damage clip just does not interrupt
			// a playing attack clip.
			if(model.animation.IsPlaying(eAnimName.attack.ToString())) return;
		}

		// Only the race and explosion clips loop. Every other clip plays once, so `Update` later
		// switches the model back to the race loop.
		if(_animName == eAnimName.race || _animName == eAnimName.explosion) {
			model.animation[clipName].wrapMode = WrapMode.Loop;
		} else {
			model.animation[clipName].wrapMode = WrapMode.Once;
		}

		// `CrossFade` blends from whatever is playing; `Play` starts at once when the model is
		// idle.
		if(model.animation.isPlaying) {
			model.animation.CrossFade(clipName);
		} else {
			model.animation.Play(clipName);
		}
	}

	public void Stop(eAnimName _animName) {
		// Stops every clip on the model, whatever name is passed.
		model.animation.Stop();
	}

	public bool IsPlaying(eAnimName _animName) {
		return model.animation.IsPlaying(_animName.ToString());
	}

	public void PlayRobot(eAnimName _animName) {
		PlayRobot(_animName, 1f);
	}

	public void PlayRobot(eAnimName _animName, float _playSpeed) {
		// Unlike `Play`, a missing robot clip returns silently, with no jump fallback and no
		// attack check.
		if(robot == null) return;

		string clipName = _animName.ToString();
		if(robot.animation.GetClip(clipName) == null) return;

		robot.animation[clipName].speed = _playSpeed;
		if(_animName == eAnimName.race || _animName == eAnimName.explosion) {
			robot.animation[clipName].wrapMode = WrapMode.Loop;
		} else {
			robot.animation[clipName].wrapMode = WrapMode.Once;
		}

		if(robot.animation.isPlaying) {
			robot.animation.CrossFade(clipName);
		} else {
			robot.animation.Play(clipName);
		}
	}

	public void StopRobot(eAnimName _animName) {
		robot.animation.Stop();
	}

	public bool IsPlayingRobot(eAnimName _animName) {
		return robot.animation.IsPlaying(_animName.ToString());
	}

	public void SetDirection(eDirection _dir) {
		mPrevDir = mDir;
		mDir = _dir;
		if(mPrevDir != mDir) {
			mTargetRotation = Vector3.zero;
		}
	}
}
