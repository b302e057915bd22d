namespace Skill
{
	/// <summary>
	/// The skill definitions as the skill views name them: the global ones, and the cost types of
	/// skill purchases and upgrades.
	/// </summary>
	public class SkillDefines : global::SkillDefines
	{
		public static class eCostType
		{
			public const CRSystem.eCostType Gold = CRSystem.eCostType.Gold;
		}

		public static class eUpgradeCost
		{
			public const CRSystem.eCostType Gold = CRSystem.eCostType.Gold;
		}
	}
}
