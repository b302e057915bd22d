/*
 * Loads time-attack grade bands from the TimeAttackRankDB resource into a list and turns the
 * player's stored record into a grade and a prize. The instance property creates the persistent
 * prefab object and loads the list on first use, so GetGradeToTime always sees loaded data. Row 0
 * is the default grade, and the later rows are time bands.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeAttackRankDataBase : MonoBehaviour
{
	public string 					m_EditModePath 		= string.Empty;
	public string 					m_Filename			= string.Empty;
	
    protected static TimeAttackRankDataBase ms_Instance = null;

	private struct TimeAttackRankInfo
	{
		public string grade;
		public int prize;
		public int underTime;
		public int overTime;
	}
	
	private List<TimeAttackRankInfo> m_RankPrize;
    public static TimeAttackRankDataBase instance
    {
        get
        {
            if (ms_Instance == null)
            {
                GameObject gameObject = Instantiate(Resources.Load("DataBase/TimeAttackRankDataBase")) as GameObject;
                DontDestroyOnLoad(gameObject);
                ms_Instance = gameObject.GetComponent<TimeAttackRankDataBase>();
                ms_Instance.LoadDataBase();
            }
            return ms_Instance;
        }
    }
	
    private void LoadDataBase()
    {
        string dataFile = AssetBundleManager.instance.GetResourceDBFile("TimeAttackRankDB");
        JSONObject jsObject = new JSONObject(dataFile);
        
        JSONObject jsRoot = jsObject.GetJSONObject("TimeAttackRankDB");
        JSONObject[] arrayJson = jsRoot.GetJSONArray("TimeAttackRankDataArray");

        string strGradeOfTime = "grade";
        string strPrize = "prize";
        string strUnderTime = "underTime";
        string strOverTime = "overTime";

        m_RankPrize = new List<TimeAttackRankInfo>();
        // Reused for every row: each field is set before Add, which satisfies definite assignment,
        // and Add stores a copy of the struct.
        TimeAttackRankInfo temp;
        
        for (int i = 0; i < arrayJson.Length; ++i)
        {
            temp.grade = arrayJson[i].GetString(strGradeOfTime);
            temp.prize = arrayJson[i].GetInt(strPrize);
            temp.underTime = arrayJson[i].GetInt(strUnderTime);
            temp.overTime = arrayJson[i].GetInt(strOverTime);
            m_RankPrize.Add(temp);
        }
    }

    public string GetGradeToTime(int time, out int prize)
    {
        int owner = Player.instance.timeAttackRecord;

        // A record of 0 skips the band search and returns row 0.
        if (0 != owner)
        {
            // Rows from index 1 onward are checked in order, and the first with overTime <= record
            // < underTime wins. For example, a band of 60 to 90 matches a record of 75 but not one
            // of 90.
            for (int i = 1; i < m_RankPrize.Count; ++i)
            {
                if (m_RankPrize[i].overTime <= owner)
                {
                    if (owner < m_RankPrize[i].underTime)
                    {
                        prize = m_RankPrize[i].prize;
                        return m_RankPrize[i].grade;
                    }
                }
            }
        }

        // The fallback when the record is 0 or matches no band; it needs at least one loaded row.
        prize = m_RankPrize[0].prize;
        return m_RankPrize[0].grade;
    }
}
