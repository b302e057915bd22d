public class ThanksgivingDayEventDefine
{
	// 報酬の種別。あとでリスト化してサーバー側対応
	public enum ePrizeType
	{
		gold = 0,			// ゴールド
		trophy,				// トロフィー

		MaxCount
	};

	
}
