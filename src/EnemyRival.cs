/*
 * Rival car that races the player until one result is reported through Player.OnRivalResult. Init
 * starts it in a retry phase. _CalcTargetSpeed then alternates between chasing a lead distance and
 * cruising at the car's own max speed. _Update counts down the time limit and forces a runaway
 * when it reaches zero.
 */
using UnityEngine;
using static CarData.InfoDB;

public class EnemyRival : Enemy {
	public enum ResultRecord {
		Unkown,
		Success_Pass,
		Success_Bumper,
		Success_Nitro,
		Success_Push,
		Success_Jump,
		Fail_Runaway
	};

	public float[] retryFrontAIDistance;
	public AudioSource hornSound;
	public AudioSource speedingSound;
	public GameObject CautionEffect;

	public float firstMaxSpeedFactor = 1.15f;
	public float retryMaxSpeedFactor = 1.05f;
	public float runawayMaxSpeedFactor = 1.15f;

	public float maxTimeLimit = 30.0f;
	public float retryBackAIDistance = -1.0f;
	public float passDestroyDistance = -7.5f;

	private int maxRetryCount;
	private int curRetryCount;
	private float curTimeLimit;
	private bool isRetrying;
	private bool isFixedSpeed;
	private bool isRacing;

	// public function
	public override void Init(int _line) {
		base.Init(_line);

		resistanceCrash = true;

		curTimeLimit = maxTimeLimit;

		isRetrying = true;
		// With three threshold entries, maxRetryCount is 2. The rival tries to pull ahead past
		// thresholds 0, 1 and 2 in turn, and after the third pass it no longer retries.
		maxRetryCount = retryFrontAIDistance.Length - 1;
		curRetryCount = maxRetryCount;

		isFixedSpeed = false;
		isRacing = true;

		hornSound.Play();
		speedingSound.Play();

		// Racing Caution
		NGUITools.SetActive(CautionEffect.gameObject, true);

		Player.instance.OnRivalStart();
	}

	// private function
	protected override void _InitSpeed() {
		speed = Player.instance.GetLimitMaxSpeed() * firstMaxSpeedFactor;
		targetSpeed = speed;
	}

	protected override void _Update() {
		if (isRacing == true) {
			// Crashes are resisted only until the rival first pulls ahead.
			resistanceCrash = ((curRetryCount == maxRetryCount) ? true : false);

			if (curTimeLimit <= 0) {
				speed = Player.instance.GetLimitMaxSpeed() * runawayMaxSpeedFactor;
				targetSpeed = speed;

				NGUITools.SetActive(CautionEffect.gameObject, false);
				
				// Freezes the target speed; _OnTimeOver ends racing, so this branch runs once.
				isFixedSpeed = true;
				_OnTimeOver();
			}

			curTimeLimit -= Time.deltaTime;
			curTimeLimit = Mathf.Clamp(curTimeLimit, 0, maxTimeLimit);
		}
	}

	protected override float _CalcCurrentSpeed () {
		float speedVal = speed;

		// Each frame the speed closes a fraction of the gap and slows at half that rate: a gap of
		// 20 at dt 0.02 adds 0.4, and a gap of -20 subtracts 0.2.
		float addSpeed = ((targetSpeed * addMaxSpeedFactor) - speedVal) * Time.deltaTime;
		if (addSpeed < 0)
			addSpeed *= 0.5f;
		speedVal += addSpeed;

		speedVal = Mathf.Max(speedVal, 0.0f);
		return speedVal;
	}

	protected override void _CalcTargetSpeed() {
		if (isFixedSpeed == true)
			return;

		float newSpeed = 0;

		float pz = Player.instance.transform.localPosition.z;
		float z = mTrans.localPosition.z;
		float dist = z - pz;

		if (isRetrying == true) {
			// Pulling ahead of the current threshold uses up one retry and ends the retry phase.
			if (dist > retryFrontAIDistance[maxRetryCount - curRetryCount]) {
				newSpeed = baseData.maxSpeed;
				curRetryCount--;
				isRetrying = false;
			}	

			if (curRetryCount == maxRetryCount)
				newSpeed = Player.instance.GetLimitMaxSpeed() * firstMaxSpeedFactor;
			else
				newSpeed = Player.instance.GetLimitMaxSpeed() * retryMaxSpeedFactor;
		}
		else {
			newSpeed = baseData.maxSpeed;

			// Falling behind retryBackAIDistance restarts the chase while retries remain.
			if (dist < retryBackAIDistance && curRetryCount >= 0) {
				isRetrying = true;
				speedingSound.Play();
			}
		}

		targetSpeed = newSpeed;
	}

	// destroy_zone
	protected override bool _IsDestroyZone(Vector3 p) {
		bool isDestroyZone = false;

		// Falling behind the pass line counts as a pass, and getting more than 100 ahead counts as
		// a runaway.
		if (p.z < passDestroyDistance) {
			_OnMissionCompleted(ResultRecord.Success_Pass);
			isDestroyZone = true;
		}

		if (p.z > 100.0f) {
			_OnMissionCompleted(ResultRecord.Fail_Runaway);
			isDestroyZone = true;
		}

		return isDestroyZone;
	}

	// result event
	private void _OnTimeOver() {
		float pz = Player.instance.transform.localPosition.z;
		float z = mTrans.localPosition.z;

		// Being ahead of or level with the player at time-out counts as a runaway.
		if (z >= pz) {
			_OnMissionCompleted(ResultRecord.Fail_Runaway);
		}
		else {
			_OnMissionCompleted(ResultRecord.Success_Pass);
			ImmediateRemove();
		}
	}

	private void _OnMissionCompleted(ResultRecord _result)
	{
		// Only the first result counts; later calls return here.
		if (isRacing == false)
			return;

		Player.instance.OnRivalResult(_result);

		resistanceCrash = true;
		isRacing = false;
	}
	
	protected override void _OnDestroyEvent(Car.eDestoryEvent _event) {
		// Destruction events other than these four report no result.
		switch (_event) {
			case Car.eDestoryEvent.Nitro:
				_OnMissionCompleted(ResultRecord.Success_Nitro);
				break;
			
			case Car.eDestoryEvent.Bumper:
				_OnMissionCompleted(ResultRecord.Success_Bumper);
				break;

			case Car.eDestoryEvent.Pushing:
				_OnMissionCompleted(ResultRecord.Success_Push);
				break;

			case Car.eDestoryEvent.Jump:
				_OnMissionCompleted(ResultRecord.Success_Jump);
				break;
		}
	}
}
