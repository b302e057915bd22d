/// <summary>
/// The boss's rail weapon; its sounds follow the player's weapon sounds (rocket 0, gun 1).
/// </summary>
public class BossWeaponRail
{
	public enum eRailType
	{
		isChargeSound = 2,
	}
}
