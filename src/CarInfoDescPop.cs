/*
 * Shows a popup describing one car: its localized name, acceleration, top speed, fuel mileage and
 * original skill. Create keeps one static instance, fills the labels through SetCarInfo, and
 * OnExit reports Done to the registered result handler before destroying the popup.
 */
using UnityEngine;

public class CarInfoDescPop : PopupBase {

    enum eInfolabel {
        carName = 0,
        originSkill,
        accel,
        speed,
        oil,
    };
   
    enum eContents {
        OriginSkill=0,
        Accel,
        Speed,
        Oil,
        MAXCOUNT
    };


    #region Public member variables

    public UILabel[] m_DescLabels;
    public GameObject[] m_ContentsObj;
    public UIGrid m_ContentsGrid;

    #endregion

    #region Private member variables

    private static CarInfoDescPop   ms_Instance = null;

    #endregion

    #region Create/Release Functions

    /// <summary>
    /// Any open instance is released first, so at most one of these popups exists. The prefab is
    /// placed at (0, -80, -50).
    /// </summary>
    public static CarInfoDescPop Create (CarDynamicData carData, PopupStd.ResultHandle resultHandle) {

        ReleaseObject();

        ms_Instance = new CarInfoDescPop();
        GameObject go = ms_Instance.SetPopupWithPosition("UI/CarInfoDescPop", new Vector3(0, -80, -50));
        // The component on the instantiated prefab becomes the stored instance, so later calls and
        // ReleaseObject act on the live object.
        ms_Instance = go.GetComponent<CarInfoDescPop>();

        // ResultHandle을 알리기 위해 결과 받을 오브젝트 등록
        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.SetCarInfo(carData);

        return ms_Instance;
    }

    public void SetCarInfo(CarDynamicData carData) {

        // The localization key is "CarName_" followed by the car's name.
        string strName = Localization.instance.Get("CarName_" + carData.carName);

        m_DescLabels[0].text = strName;

        // Acceleration and mileage show one decimal, e.g. 3.46 becomes "3.5". Speed uses plain
        // ToString.
        m_DescLabels[(int)eInfolabel.accel].text = string.Format("{0:f1}", carData.GetCurrentLateAccelAbility());
        m_DescLabels[(int)eInfolabel.speed].text = carData.GetCurrentMaxSpeedAbility().ToString();
        m_DescLabels[(int)eInfolabel.oil].text = string.Format("{0:f1}", carData.GetCurrentOilMileageAbility());


        // 초기 스킬 표시
        int originSkillIndex = carData.staticData.originalSkillIndex;
        Skill.SkillData originSkillData = Skill.SkillDataBase.instance.GetSkillDataByIndex(originSkillIndex);

        // The original skill's name key is its nameCode plus "_NoneLv". The label is filled even
        // when the row is hidden below.
        string originSkillName = Localization.instance.Get(originSkillData.nameCode + "_NoneLv");
        m_DescLabels[(int)eInfolabel.originSkill].text = originSkillName;

        // 오리진 클래스가 아닌 경우 초기 스킬 항목을 숨긴다.
        if (carData.currentClassData.carClassType != Global.CarClassType.Origin) {
            // Only Origin-class cars keep the original skill row.
            NGUITools.SetActive(m_ContentsObj[(int)eContents.OriginSkill], false);

            // Asks the grid to re-lay out its children so the hidden row leaves no gap.
            m_ContentsGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// Safe to call repeatedly. With no instance it returns at once.
    /// </summary>
    public static void ReleaseObject() {

        if (ms_Instance == null)
            return;

        ms_Instance.DestroyObj(ms_Instance.gameObject);
        ms_Instance = null;
    }

    void OnExit() {

        // The result goes out while the instance and its handler still exist; ReleaseObject then
        // destroys it.
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }

    #endregion
}
