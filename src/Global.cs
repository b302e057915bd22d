/// <summary>
/// Names for the car classes that carry a meaning of their own.
/// </summary>
public class Global
{
	public static class CarClassType
	{
		public const CRSystem.eCarClassType Origin = CRSystem.eCarClassType.R;
	}
}
