using UnityEngine;

/// <summary>
/// Holds the balance numbers for CarCalculation. Values in the crypto wrappers are stored encoded
/// in memory and read back through the properties below.
/// </summary>
public class Obf_CarCalculation
{
    #region const
    public const float PARTS_MAKE_CONSUME_PER_LEVEL_TIME = 16f;   // 파츠그레이드별 소비되는 시간
    public const float PARTS_MAKE_CONSUME_PER_LEVEL_COIN = 18f;   // 파츠그레이드별 소비되는 코인

    /// <summary>
    /// Upper clamp used for level in ChaChaPoint.
    /// </summary>
    protected const int LEVEL_RESTRICTION_HIGH = 12; // 차간 분석에서 차 레벨에 대한 제한 레벨
    #endregion

    #region 분석 점수 계산
    /// <summary>
    /// Rises by 500 per level; index is level minus one.
    /// </summary>
    protected static int[] partsStatArray = new int[] { 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000,
                       5500, 6000, 6500, 7000, 7500, 8000, 8500, 9000, 9500, 10000 };   // 파츠 스펙표

    /// <summary>
    /// Each entry is a tenth of the stat at the same level; must stay at least as long as the stat
    /// table because it is indexed by its length.
    /// </summary>
    protected static int[] partsSellPriceArray = new int[] { 50, 100, 150, 200, 250, 300, 350, 400, 450, 500,
                               550, 600, 650, 700, 750, 800, 850, 900, 950, 1000};    // 파츠 판매비용

    protected const int GOLD_PER_DIAMOND = 1000; // 다이아 1개 = 골드 1,000개 가치

    /// <summary>
    /// Ascending thresholds against a roll of 0..999; step i is chosen when the roll is at least
    /// WEIGHT_ARRAY[i]. Entry 0 is never read.
    /// </summary>
    protected static int[]  WEIGHT_ARRAY = new int[]{ 0, 125, 250, 375, 500, 625, 750, 875, 1000 };  // 골드매치(난이도 상승) 프로세스 별 확률 가중치
    #endregion

    #region 암호화된 수치
    private static IntCrypto baseChaChaPs                 = new IntCrypto(1000);      // 차차분석 기본 점수
    private static IntCrypto carLevelFactor               = new IntCrypto(20);
    /// <summary>
    /// Percent off per make bonus.
    /// </summary>
    private static IntCrypto partsMakeBonusDecreaseRate   = new IntCrypto(15);
    private static IntCrypto partsMakeBasePrice           = new IntCrypto(600000);
    private static IntCrypto carClassUpPowerScore         = new IntCrypto(120000);
    private static IntCrypto powerScoreMaxBase            = new IntCrypto(200000);
    /// <summary>
    /// Multiplied by level in GetLevelFactor.
    /// </summary>
    private static IntCrypto levelFactor                  = new IntCrypto(5000);
    private static IntCrypto winBonusPrize                = new IntCrypto(750);       // 개인 승리 보상 점수
    private static IntCrypto loseBonusPrize               = new IntCrypto(750);       // 개인 패배 보상 점수
    private static FloatCrypto powerWeeknessWeight        = new FloatCrypto(3.8f);
    private static FloatCrypto duelWinBonusPrize          = new FloatCrypto(500f);
    private static FloatCrypto duelLoseBonusPrize         = new FloatCrypto(750f);
    private static FloatCrypto matchBonusPrize            = new FloatCrypto(3000f);
    private static FloatCrypto teamWinBonusPrize          = new FloatCrypto(250f);
    private static FloatCrypto teamLoseBonusPrize         = new FloatCrypto(625f);
    private static FloatCrypto practiceQuality            = new FloatCrypto(10f);
    private static FloatCrypto bossClearPrize             = new FloatCrypto(20000f);
    private static FloatCrypto raceSelectRateBase         = new FloatCrypto(1100f);
    private static FloatCrypto raceSelectRateMax          = new FloatCrypto(2200f);
    /// <summary>
    /// Must stay equal to the top weight table entry so the highest step can be hit.
    /// </summary>
    private static IntCrypto difficultyRandomSpace        = new IntCrypto(1000);      // 난이도 계산시 랜덤 셋의 크기
    #endregion

    protected static int BASE_CHACHA_PS { get { return baseChaChaPs.Get(); } }

    // 파츠
    protected static int CARLEVEL_FACTOR { get { return carLevelFactor.Get(); } }
    protected static int PARTS_MAKE_BONUS_DECEASE_RATE { get { return partsMakeBonusDecreaseRate.Get(); } }  
    protected static int BASE_PARTS_MAKE_PRICE { get { return partsMakeBasePrice.Get(); } }

    protected static int CARCLASSUPCOUNT_POWERSCORE_INCREASE { get { return carClassUpPowerScore.Get(); } }
    protected static int POWERSCORE_MAX_BASE { get { return powerScoreMaxBase.Get(); } }
    protected static int LEVEL_FACTOR { get { return levelFactor.Get(); } }
    protected static int WIN_BONUS_PRIZE { get { return winBonusPrize.Get(); } }
    protected static int LOSE_BONUS_PRIZE { get { return loseBonusPrize.Get(); } }

    #region 분석 계싼
    protected static float PowerWeeknessWeight { get { return powerWeeknessWeight.Get(); } }
    protected static float DUEL_WIN_BONUS_PRIZE { get { return duelWinBonusPrize.Get(); } }
    protected static float DUEL_LOSE_BONUS_PRIZE { get { return duelLoseBonusPrize.Get(); } }
    protected static float MATCH_BONUS_PRIZE { get { return matchBonusPrize.Get(); } }
    protected static float TEAM_WIN_BONUS_PRIZE { get { return teamWinBonusPrize.Get(); } }
    protected static float TEAM_LOSE_BONUS_PRIZE { get { return teamLoseBonusPrize.Get(); } }
    #endregion
    protected static float PRACTICE_QUALITY { get { return practiceQuality.Get(); } }
    protected static float BOSS_CLEAR_PRIZE { get { return bossClearPrize.Get(); } }
    protected static float RACE_SELECT_RATE_BASE { get { return raceSelectRateBase.Get(); } }
    protected static float RACE_SELECT_RATE_MAX { get { return raceSelectRateMax.Get(); } }

    protected static int DIFFICULTY_RANDOM_SPACE { get { return difficultyRandomSpace.Get(); } }

}
