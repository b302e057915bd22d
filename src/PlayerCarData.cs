/*
 * Holds a car's base speed and fuel numbers plus its upgrade levels, and derives the values in
 * effect at a given speed. Each corrected figure is a base value plus a per-level CarInfoManager
 * increment times the matching upgrade level. Calc uses the same sums to set currentSPS and
 * recovery.
 */
using UnityEngine;

public class PlayerCarData : MonoBehaviour
{
    public float oilMileage = 0; // 연비
    public float speedPerSecond = 0; // 초당 증가스피드
    public float nextStepSpeed = 0; // 다음단계 도달스피드
    public float NS_SpeedPerSecond = 0;
    public float currentSPS = 0; // 현재 적용중인 초당 스피드
    public float recovery = 0;

    //--------------------------------------------
    // 강화 레벨
    //--------------------------------------------
    public int speedLevelUp = 0;
    public int accelerationLevelUp = 0;
    public int oilmileageLevelUp = 0;

    //--------------------------------------------
    // Define
    //--------------------------------------------
    private float NS_AccelerationDownPerSpeed = 99.3f; // 스피드 업당 가속력의 감소 비율 (현재 가속력 * (이 값 * 0.01f))
	private float NS_SpeedRecoveryAfterClash = 86f; // 충돌 후 회복단계 회복수치
	private float NS_SpeedRecoveryDeltaPerSpeed = 0.08f; // 스피드 업당 회복 감소 비율 (현재 회복률 -= 이 값)
    

    //--------------------------------------------
    // Property
    //--------------------------------------------
    public float correctedOilmileage
    {
        get { return oilMileage + (CarInfoManager.lvOilmileage* oilmileageLevelUp); }
    }

    public float correctedEarlyAcceleration
    {
        get { return speedPerSecond + (CarInfoManager.lvEarlyAcceleration* accelerationLevelUp); }
    }

    public float correctLateAccelration
    {
        get { return NS_SpeedPerSecond + (CarInfoManager.lvLateAcceleration* accelerationLevelUp); }
    }

    /// <param name="spd">Spd.</param>
    public void Calc(float spd)
    {
        int spdIncrement = (int)(spd - Car.defaultSpeed);
        // This is the threshold between early and late acceleration, raised by upgrades; for
        // example, a base of 100 plus 2 per level at level 3 gives 106.
        float stage = nextStepSpeed + (CarInfoManager.lvNextStepSpeed * accelerationLevelUp);
        if (spd < stage )
        {
            currentSPS = speedPerSecond + (CarInfoManager.lvEarlyAcceleration * accelerationLevelUp);
            recovery = 1f;
        }
        else
        {
			spdIncrement = (int)(spd - stage);
            currentSPS = NS_SpeedPerSecond + (CarInfoManager.lvLateAcceleration * accelerationLevelUp);
			recovery = NS_SpeedRecoveryAfterClash;
            // There is one decay step per whole speed unit past the threshold. At 3 units over,
            // late acceleration is multiplied by 0.993 cubed, about 0.979, and recovery becomes
            // (86 - 0.24) * 0.01 = 0.8576. Recovery drops below zero past 1075 units.
            for (int i=0; i<spdIncrement; ++i)
            {
                currentSPS *= NS_AccelerationDownPerSpeed * 0.01f;
				recovery -= NS_SpeedRecoveryDeltaPerSpeed;
            }
			recovery *= 0.01f;
        }

     }
}
