/*
 * Displays one row of last week's ranking: rank number, nickname, car icon, score or a no-score
 * message, profile picture, grand prix badges and class badge. Set stores the given RankData and
 * drives each part from it. The carNo property writes into that data and refreshes the icon. The
 * picture is downloaded in a coroutine after the row is reset to its default material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LastWeekRankScrollUnit : MonoBehaviour
{
    public UISprite grandPrixRank;                  //EVENT : 트로피 1.5배 승리
    public UISprite grandPrixPercent;               //EVENT : 트로피 1.5배

    public UISprite carIcon;
    public UITexture userPicture;                   // 친구가 원하는 이미지
    public UILabel nameLabel = null;
    public UILabel longNameLabel = null;
    public UILabel noScoreLebel = null;

    public SortNumericSprite scoreSprite = null;    // 기록 **
    public SortNumericSprite rankSprite = null;     // 랭크 **

    public UISprite m_ClassSprite;
    //랭킹/////////////////
    CRSystem.RankData rankData = null;

    private int rankNum = 0;
    private int score = 0;
    
    /// <summary>
    /// Captured in Awake so that each Set can restore the prefab's picture material before a new
    /// download starts.
    /// </summary>
    Material defMaterial = null;


    public int carNo
    {
        get
        {
            return rankData.carNo;
        }

        // Writing carNo updates the RankData object itself and immediately rebuilds the icon.
        set
        {
            rankData.carNo = value;
            SetCarIcon();
        }
    }

    void Awake()
    {
        defMaterial = userPicture.material;
    }

    // 사용자 정보 설정하기

    public void Set(CRSystem.RankData data, int idx, int rank, bool isTimeAttack)
    {
        // Passing the same RankData object again does nothing, even if its fields changed since
        // the last call.
        if ((rankData == data))
        {
            return;
        }

        // 사용자 이름 설정
        rankData = data;
        rankNum = rank;
        // The data's own rank field is overwritten with the displayed rank.
        rankData.rank = rank;

        rankSprite.SetNumericSprite(rankNum);

        nameLabel.text = data.nickname;

        //정렬 정상화
        if (nameLabel.text != nameLabel.processedText)
        {
            NGUITools.SetActive(longNameLabel.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(longNameLabel.gameObject, false);
        }

        // 사용자 Icon 설정하기
        carNo = data.carNo;

        // 점수 설정

        SetScore(data.score, isTimeAttack);

        // 초기화
        userPicture.enabled = true;
        // The material is reset first so a reused row does not keep the previous user's picture
        // while the new one loads or if the download fails.
        userPicture.material = defMaterial;

        StartCoroutine(SetUserPicture(data));

        SetGrade();         //그랑프리 리소스 보여줄지말지 정하기
        SetClass();
    }

    void SetClass()
    {
        bool bOn = false;
        if (rankData.eGlobalRankClass != GlobalRankingDefine.eClassType.Unknown)
        {
            bOn = true;
        }
        else
        {
            bOn = false;
        }

        m_ClassSprite.enabled = bOn;

        // The sprite name is built from the enum value's name, and Unknown hides the sprite. After
        // MakePixelPerfect sizes it, the scale is fixed at 90 by 80.
        string spriteName = "GlobalRanking_Grade_" + rankData.eGlobalRankClass;
        m_ClassSprite.spriteName = spriteName;
        m_ClassSprite.MakePixelPerfect();

        m_ClassSprite.transform.localScale = new Vector3(90f, 80f, 1f);
    }

    // 유저 프로필 사진
    IEnumerator SetUserPicture(CRSystem.RankData data)
    {
        // The loop body runs once; the breaks give early exits. An empty URL or a download error
        // leaves the default material in place.
        while (true)
        {
            // 사용자 이미지 , Null이거나 에러떠도 사용자 이미지 설정 포기 ( 디폴드 이미지 )
            if (string.IsNullOrEmpty(data.imageUrl))
            {
                break;
            }

            WWW www = new WWW(data.imageUrl);
            yield return www;

            if (www.error == null)
            {
                Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
                mat.mainTexture = www.texture;

                userPicture.material = mat;
            }

            break;
        }
    }

    // 그랑프리 보여줄지 말지
    private void SetGrade()
    {
        // Grade "000" hides both badges and "001" to "003" pick matching sprite pairs; any other
        // code leaves the badges as they were.
        if (grandPrixRank != null && grandPrixPercent != null)
        {
            // 000 : 그랑프리 아님
            // 001 : 스몰
            // 002 : 미들
            // 003 : 라지

            if (rankData.grade == "000")
            {
                NGUITools.SetActive(grandPrixRank.gameObject, false);
                NGUITools.SetActive(grandPrixPercent.gameObject, false);
            }
            else if (rankData.grade == "001")
            {
                NGUITools.SetActive(grandPrixRank.gameObject, true);
                NGUITools.SetActive(grandPrixPercent.gameObject, true);

                grandPrixRank.spriteName = "PTgrandprix0";
                grandPrixPercent.spriteName = "PTgrandprix00";
            }
            else if (rankData.grade == "002")
            {
                NGUITools.SetActive(grandPrixRank.gameObject, true);
                NGUITools.SetActive(grandPrixPercent.gameObject, true);

                grandPrixRank.spriteName = "PTgrandprix1";
                grandPrixPercent.spriteName = "PTgrandprix11";
            }
            else if (rankData.grade == "003")
            {
                NGUITools.SetActive(grandPrixRank.gameObject, true);
                NGUITools.SetActive(grandPrixPercent.gameObject, true);

                grandPrixRank.spriteName = "PTgrandprix2";
                grandPrixPercent.spriteName = "PTgrandprix22";
            }
        }
    }

    // 선택에 따른 사용자 아이콘 설정
    public void SetCarIcon()
    {
        // A carNo of -1, or one with no car data, hides the icon instead of showing the previous
        // sprite.
        if (rankData.carNo == -1)
        {
            carIcon.alpha = 0;
            return;
        }

        CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex(rankData.carNo);

        if (carData == null)
        {
            carIcon.alpha = 0;
            return;
        }

        carIcon.alpha = 1;

        // 조합해서 넣기
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(carData.carName);
        builder.Append("_");
        builder.Append(rankData.carClass.ToString());

        // 아이콘 아틀라스 등록
        SetAtlasCarIcon(carData);

        // The name is carName, an underscore and carClass. The atlas is assigned just before, so
        // the name is resolved in the car's own atlas.
        carIcon.spriteName = builder.ToString();
    }

    private void SetAtlasCarIcon(CarDynamicData carData)
    {
        carIcon.atlas = AssetBundleManager.instance.GetResourceUIAtlas(carData.carIconAtlasName, carData.carIconAtlasName);
    }

    // 랭킹 고유정보설정
    // isTimeAttack 지금시간보다타임어텍이 더 느리기 때문에   타임어택일경우 score값(시간값을 따로 분리해줌)=  ex> 103641559 => 1042 7055
    private void SetScore(int score, bool isTimeAttack)
    {
        rankData.score = score;

        // A zero score hides the car icon and score digits and shows a text instead, with a
        // separate text for dormant players.
        if (rankData.score == 0)
        {
            if(carIcon)
            {
                carIcon.alpha = 0.0f;
            }
            noScoreLebel.enabled = true;
            if (rankData.isDormancy == true)
            {
                noScoreLebel.text = Localization.instance.Get("SleepCar");
                carIcon.alpha = 0.0f;
            }
            else
            {
                noScoreLebel.text = Localization.instance.Get("ReadyForDrive");
            }
            NGUITools.SetActive(scoreSprite.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(scoreSprite.gameObject, true);


            // 현재시간보다 글로벌 랭킹에서 받아온 시간이 더 느리기떄문에 보여주려면 현재시간기준으로 계산해서 다시보여줌

            if (isTimeAttack == true)
            {
                // Time-attack scores are drawn as a time by SetDateTimeSprite; other scores are
                // drawn as plain digits.
                scoreSprite.SetDateTimeSprite(rankData.score);
            }
            else
            {
                scoreSprite.SetNumericSprite(rankData.score);
            }

            noScoreLebel.enabled = false;
        }
    }
}
