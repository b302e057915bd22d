/*
 * Holds one boss's setup as public fields, with int arrays for HP, cooldowns and damage, and flags
 * and counts for the player's progress with it.
 */
using UnityEngine;

public class BossData : Obf_BossData
{
    public enum eAppearType
    {
        SideInJump,
        DownExplosion
    }

    public enum eAttackType
    {
        MakeClone,
        FireBall
    }

    public enum eSKillType
    {
        Laser,
        FireWall,
        Bombing
    }

    public int index;
    public string name;
    public eAppearType appearType;
    public eAttackType attackType;
    public eSKillType skillType;
    public bool isMoveBoss;
    public bool isAttackMotion;
    public float shieldCooltime;
    public int unlockRewardCar;
    public int[] HP;
    public int[] attackCooltime;
    public int[] attackDamage;
    public int[] skillCooltime;
    public int[] skillDamage;

    public bool isComplateMission;
    public bool isInitOpenBossCar;
    public bool isOpen;
    public int practiceLevel;
    public int shieldPercent;
    public int gotCount;
    /// <summary>
    /// Reads and writes the base class's gainUnlockPoint, so prefs and gainUnlockPoint are always
    /// the same value.
    /// </summary>
    public int prefs { get { return gainUnlockPoint; } set { gainUnlockPoint = value; } }
}
