using UnityEngine;

// 차 밸런스 관련 계산을 여기서! 잡탕으로 계산하지 않는다!
public class CarCalculation : Obf_CarCalculation
{
    #region 분석 계산
    #region 차차분석 점수

    // 구간 차차분석 점수 계산
    public static int ChaChaPoint(float powerScore, float powerScoreMax, int level, CRSystem.eCarClassType carClass)
    {
        // Level is clamped to 0..12, so a level above 12 scores like 12 and a negative level gives
        // no weakness term.
        int clampLevel = Mathf.Clamp( level, 0, Obf_CarCalculation.LEVEL_RESTRICTION_HIGH );
        // Only the amount by which powerScore exceeds powerScoreMax counts; at or below the max
        // this is zero and the result is just the base score.
        float powerScoreWeekness = Mathf.Max( 0.0f, powerScore - powerScoreMax );

        // Example: excess 100 at level 5 with weight 3.8 gives 1900, plus base 1000 for 2900.
        // carClass is not used.
        float result = powerScoreWeekness * clampLevel * PowerWeeknessWeight;
        result += Obf_CarCalculation.BASE_CHACHA_PS;

        return (int)result;
    }

    public static int GetPowerScoreMaxBase()
    {
        int result = Obf_CarCalculation.POWERSCORE_MAX_BASE;
        return result;
    }
    #endregion

    public static int LevelPowerScore(int currLevel, int startCarLevel)
    {   
        return currLevel + startCarLevel + 1;
    }

    #endregion
    #region 파츠 제작

    // 파츠 제작가격 반환
    public static int GetPartsMakePrice(int partsLev)
    {
        // Integer math, so the division by 100 truncates. At level 1: 600000 + 600000*20*1/100 =
        // 720000. Large levels or counts can overflow int.
        int tempDecreaseRate = Obf_CarCalculation.BASE_PARTS_MAKE_PRICE+ Obf_CarCalculation.BASE_PARTS_MAKE_PRICE * Obf_CarCalculation.CARLEVEL_FACTOR* partsLev / 100;
        // Each make-bonus counts 15 percent off; at 7 or more bonuses the discount reaches or
        // passes 100 percent and the price goes to zero or below.
        int result = tempDecreaseRate - tempDecreaseRate * Obf_CarCalculation.PARTS_MAKE_BONUS_DECEASE_RATE * Player.instance.partsMakeBonusCount / 100;

        return result;
    }

    // 파츠의 스탯(성능치)가격 반환
    public static int GetPartsStat(int partsLev)
    {
        // Level 1 maps to index 0; levels at or below 1 and above the table length are clamped to
        // the ends.
        int clampedPartsLev = Mathf.Clamp(partsLev-1, 0, Obf_CarCalculation.partsStatArray.Length-1);
        int result = Obf_CarCalculation.partsStatArray[clampedPartsLev];

        return result;
    }

    // 파츠의 카드 판매 가격
    public static int GetPartsSellPrice(int partsLev)
    {
        // Clamped against the stat table length, so the sell table must be at least as long as the
        // stat table.
        int clampedPartsLev = Mathf.Clamp(partsLev - 1, 0, Obf_CarCalculation.partsStatArray.Length - 1);
        int result = Obf_CarCalculation.partsSellPriceArray[clampedPartsLev];

        return result;
    }

    // 레벨 가중치 반환
    public static float GetLevelFactor(int level)
    {
        float result = Obf_CarCalculation.LEVEL_FACTOR * level;

        return result;
    }
    #endregion

    #region 개별 차량 패스 계산
    // 차 구간 패스 점수 계산
    public static int CarPassingPoint(float playerCarPowerScore, float otherCarPowerScore, int level, bool isLowLevelCar, bool isEqualLevelCar)
    {
        // The doubled semicolon is an empty statement with no effect. The default multiplier
        // applies to cars of higher class.
        float diffPoint = (level <= 1) ? 4.0f : 2.0f;;

        if (isLowLevelCar)
        {   // 차급이 나보다 낮은 차
            // Both branches are 1.2, so lower-class cars use 1.2 at any level.
            diffPoint = (level <= 1) ? 1.2f : 1.2f;
        }
        else if (isEqualLevelCar)
        {   // 상대 차급이 같은 차
            diffPoint = (level <= 1) ? 2.0f : 1.0f;
        }

        // A weaker player never gets a negative score; the difference is floored at zero before
        // truncation.
        int result = (int)Mathf.Max((playerCarPowerScore - otherCarPowerScore) * diffPoint, 0);

        return result;
    }

    // 승리시 보상
    public static int GetWinPrize(int level)
    {
        // Example: level 3 gives 750 * 1.3 = 975.
        int result = (int)(WIN_BONUS_PRIZE * (1.0f + level * 0.1f));

        return result;
    }

    // 패배시 보상
    public static int GetLosePrize(int level)
    {
        // The factor of two makes a loss at the same level pay twice a win: level 3 gives 1950.
        int result = (int)(LOSE_BONUS_PRIZE * (1.0f + level * 0.1f) * 2f);

        return result;
    }

    #endregion // 개별 차량 패스 계산

    #region 대결 보상
    // 대결 승리시 보상
    public static int GetDuelWinPrize(float playerPowerScore, float otherPowerScore, int carLevel)
    {
        float result = Obf_CarCalculation.DUEL_WIN_BONUS_PRIZE + Mathf.Max((playerPowerScore - otherPowerScore) * 1f * carLevel, 0f);

        return (int)result;
    }

    // 대결 패배시 보상
    public static int GetDuelLosePrize(float playerPowerScore, float otherPowerScore, int carLevel)
    {
        float result = Obf_CarCalculation.DUEL_LOSE_BONUS_PRIZE + Mathf.Max((playerPowerScore - otherPowerScore) * 1.5f * carLevel, 0f);

        return (int)result;
    }
    #endregion

    #region 개별차량 매칭 계산

    /// <param name="powerScore"> 개별차량 파워지수 </param>
    /// <param name="oppPowerScore"> 매칭후보 개별차량 파워지수 </param>
    /// <param name="oppoCarLv"> 매칭후보 개별차량 레벨 </param>
    public static int JumpClashPoint(float powerScore, float oppPowerScore, int oppoCarLv, float ratio)
    {
        // ratio is not used. The difference term is truncated to int before the floor at zero.
        float result = Obf_CarCalculation.MATCH_BONUS_PRIZE + Mathf.Max((int)((powerScore - oppPowerScore) * 2 * oppoCarLv), 0);

        return (int)(result);
    }


    #endregion
    #region 팀 승리 / 패배 보상
    // 승리시 보상
    public static int GetTeamWinPrize(float playerPowerScore, float powerScoreMax, int carLevel)
    {
        // Only a score above powerScoreMax adds to the win prize.
        int result = (int)(Obf_CarCalculation.TEAM_WIN_BONUS_PRIZE + Mathf.Max((playerPowerScore - powerScoreMax) * 1.2f*(int)carLevel,0));

        return result;
    }

    // 패배시 보상
    public static int GetTeamLosePrize(float powerScoreMax, float playerPowerScore, int carLevel)
    {
        // Arguments are in reverse order to the win prize: the shortfall below powerScoreMax adds
        // to the loss prize.
        int result = (int)(Obf_CarCalculation.TEAM_LOSE_BONUS_PRIZE + Mathf.Max((powerScoreMax - playerPowerScore) * 3 * carLevel, 0));

        return result;
    }
    #endregion

    #region 학습
    public static float GetPracticePrize(float divPrize, float divTime, float practiceTime)
    {
        // When divTime plus practiceTime is zero the float division yields infinity or NaN, not an
        // exception.
        float result = divPrize * (Obf_CarCalculation.PRACTICE_QUALITY / (divTime + practiceTime));

        return result;
    }

    #endregion

    #region 보스전

    // 보스 클리어시 기본 보상 점수
    public static int GetBossClearPrize(int currentRaceWin)
    {
        // Adds 5000 per race win to the base 20000; example: 2 wins give 30000.
        int result = (int)(Obf_CarCalculation.BOSS_CLEAR_PRIZE + GetLevelFactor(currentRaceWin));

        return result;
    }
    #endregion

    #region 스토리(AI 매칭확률 계산)
    // 매칭후보에서 나 자신을 뽑을 비교용 수치
    public static float GetMyRaceSelectRate(int count)
    {
        float baseRate = Obf_CarCalculation.RACE_SELECT_RATE_BASE;
        float addtive = count * 150f;
        // Grows by 150 per count from 1100 and stops at 2200, reached at count 8 (1100 + 8*150 =
        // 2300 capped).
        return Mathf.Min(baseRate + addtive, Obf_CarCalculation.RACE_SELECT_RATE_MAX);
    }


    #endregion

    #region 게임방식

    // 토탈 레이스 점수 계산
    public static int TotalResultScore(int goalInGold, int bonusInDia, int bonusRate, CRSystem.ePlayLevel playMode)
    {
        float goalInGoldF = goalInGold;
        // bonusRate is a percentage; 10000 gold at rate 20 adds 2000.
        float bonusGoldF = goalInGoldF * bonusRate * 0.01f;
        goalInGoldF += bonusGoldF; 
        

        // Diamond bonus converts at 1000 gold each and applies only in Normal play.
        if ((int)playMode == (int)CRSystem.ePlayLevel.Normal)
        {   // 노멀에서만! 라스베거스 모드 시나리오 요청사항
            goalInGoldF += bonusInDia * GOLD_PER_DIAMOND;
        }

        return (int)goalInGoldF;
    }

    #endregion

    #region 골드 매치
    public static int CalcDifficultyWithRandom(int hardBase, int difficultCount)
    {
        int result = 0;
        // Roll is 0..999, as Range takes an exclusive upper bound for ints.
        int randomValue = CustomRandom.Range(0, Obf_CarCalculation.DIFFICULTY_RANDOM_SPACE);

        // Steps run from the highest step above hardBase down to 1; steps past the weight table
        // end are skipped.
        for (int i = (difficultCount - hardBase); i > 0; --i)
        {
            if (i >= Obf_CarCalculation.WEIGHT_ARRAY.Length)
                continue;

            if (randomValue >= Obf_CarCalculation.WEIGHT_ARRAY[i])
            {   // 높은 난이도부터 확인하여 걸리는 값이 나오면 끝냄
                // The first step whose weight the roll meets wins, so higher steps take priority;
                // step 0 is never checked.
                result = i + hardBase;
                break;
            }
        }

        // With no hit the result 0 is raised to hardBase. If difficultCount is below hardBase,
        // Mathf.Clamp returns the lower bound.
        return Mathf.Clamp(result, hardBase, difficultCount);
    }
    #endregion

    #region 車差分析ポイント
    public static int ChaChaPointVer1(float powerScore_Player, float powerScore_Computer, int computerCarLevel, CRSystem.eCarClassType playerCarType, int playerCarLevel)
    {
        // 유저 차량 계급에 따른 상대 차량 레벨 상한
        int playerCarUpperLimit = 3; // 계급 D
        // Class types other than B, A and S keep the limit 3.
        if (playerCarType == CRSystem.eCarClassType.B)
        {
            playerCarUpperLimit = 5;  // 계급 C
        }
        else if (playerCarType == CRSystem.eCarClassType.A)
        {
            playerCarUpperLimit = 7; // 계급 B
        }
        else if (playerCarType == CRSystem.eCarClassType.S)
        {
            playerCarUpperLimit = 10;
        }

        // The level term is counted twice, the second time offset by one. Example: limit 5, level
        // 3, equal scores gives 300 + 200 = 500 before the level factor.
        int ChaChaPoint = (Mathf.Clamp(computerCarLevel, 0, playerCarUpperLimit)) * 100 + (int)((powerScore_Player-powerScore_Computer) * 0.2f )
            + (Mathf.Clamp((computerCarLevel -1) , 0, (playerCarUpperLimit -1))) * 100;

        // Level factor is 5000 per level, so level 0 always gives zero and the result grows very
        // quickly; large inputs can overflow int.
        ChaChaPoint = (int)(ChaChaPoint * GetLevelFactor(playerCarLevel));

        return ChaChaPoint;
    }
    #endregion

    #region 縁ポイント
    public static int CarPassingPointVer1(float powerScore_Player, float powerScore_Computer, int computerCarLevel, int playerCarLevel, bool isJump)
    {   
        // A jump multiplies the base by 1.5 and drops the score term: 30 becomes 45, 10 becomes
        // 15.
        int result = (computerCarLevel <= 1)?30:10;

        if ( isJump == true )
        {
            result = (int)(result * 1.5f);
        }
        else
        {
            result += Mathf.Max((int)((powerScore_Player - powerScore_Computer ) * 0.2f), 0);
        }

        // As in ChaChaPointVer1, level 0 gives zero.
        result = (int)(result * GetLevelFactor(playerCarLevel));

        return result;
    }
    #endregion

    #region 스테이지 보상 포인트
    public static int StagePointVer1(int basePoint, int gradeUpCount)
    {
        int result = basePoint;
        // Adds 10 percent, truncated: 95 becomes 104.
        result += (int)(result * 0.1f);

        if (CRSystem.eventRuleControl.bossMatchGrade == CRSystem.eBossMatchGradeType.NOD)
        {
            // Only for NOD boss grade, each grade-up adds the random space size of 1000.
            result += (gradeUpCount * Obf_CarCalculation.DIFFICULTY_RANDOM_SPACE);
        }

        return result;
    }
    #endregion



    #region 스테이지
    // Distance from one oil checkpoint to the next at a stage level.
    public static float ov(int stageLevel)
    {
        return 1000f + 100f * stageLevel;
    }

    // Number shown on the checkpoint that ends a stage level.
    public static int ou(int stageLevel)
    {
        return stageLevel + 1;
    }

    // Score for each rival beaten.
    public static int GetRivalScore()
    {
        return WIN_BONUS_PRIZE;
    }

    // Unlock points after a boss race at the given level, up to the maximum.
    public static int GetBossUnlockPoint(int gainUnlockPoint, int bossLevel)
    {
        return Mathf.Min(gainUnlockPoint + bossLevel + 1, Obf_BossData.unlockPointMax);
    }
    #endregion

}
