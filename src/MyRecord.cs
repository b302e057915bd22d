/*
 * Shows a popup listing the player's lifetime records. Awake caches the LocalizePool on the popup
 * object. Create replaces any open instance, keeps the new one in both statics, and calls SetData.
 * SetData writes 22 rows, each as a localized title plus a PlayerDataBase value. ReleaseObject
 * destroys the popup through currentRecord.
 */
using UnityEngine;

public class MyRecord : PopupBase {
    
    /// <summary>
    /// Child-label helper found on this object. SetData calls it, so it relies on Awake having run
    /// on the instantiated popup first.
    /// </summary>
    private LocalizePool local;

    /// <summary>
    /// Set by Create together with currentRecord. ReleaseObject reads only currentRecord.
    /// </summary>
    protected static MyRecord ms_Instance;	// instance

    /// <summary>
    /// The instance ReleaseObject destroys. Create must assign it, or the popup could not be
    /// closed.
    /// </summary>
    static MyRecord currentRecord = null;

    // LifeCircle	================================================================
    // Method		----------------------------------------------------------------
    void Awake() {

        // The pool is fetched and initialised only once per object.
        if (local == null) {
            local = GetComponent<LocalizePool>();
            local.Init();
        }
    }

    // Use this for initialization
    void Start() {
    }

    /// <summary>
    /// Any previous record popup is released before a new one is built.
    /// </summary>
    public static MyRecord Create() {

        ReleaseObject();

        ms_Instance = new MyRecord();

        GameObject go = ms_Instance.SetPopup("UI/Prefabs/MyRecord");

        // The component on the instantiated prefab replaces the temporary instance.
        ms_Instance = go.GetComponent<MyRecord>();

        currentRecord = ms_Instance;

        // Labels are filled once at creation. Values changed later are not refreshed while the
        // popup is open.
        ms_Instance.SetData();

        return ms_Instance;
    }

    /// <summary>
    /// Row n writes "n_Title_Label" with a localized title and "n_Value_Label" with a number. The
    /// names must match children of the prefab. For example, row 3 shows "RecordMaxGold" with
    /// goldMax.
    /// </summary>
    void SetData() {

        // Holds each row's localized title and is overwritten for every row.
        string strValue = "";

        // Row 0 is the maximum distance; row 1 is the total distance.
        strValue = Localization.instance.Get("RecordDistance");
        local.SetLabel("0_Title_Label", strValue);
        local.SetLabel("0_Value_Label", PlayerDataBase.instance.distMax.ToString());

        strValue = Localization.instance.Get("RecordTotalDistance");
        local.SetLabel("1_Title_Label", strValue);
        local.SetLabel("1_Value_Label", PlayerDataBase.instance.distTotal.ToString());

        strValue = Localization.instance.Get("RecordMaxSpeed");
        local.SetLabel("2_Title_Label", strValue);
        local.SetLabel("2_Value_Label", PlayerDataBase.instance.speedMax.ToString());

        strValue = Localization.instance.Get("RecordMaxGold");
        local.SetLabel("3_Title_Label", strValue);
        local.SetLabel("3_Value_Label", PlayerDataBase.instance.goldMax.ToString());

        strValue = Localization.instance.Get("RecordMaxCombo");
        local.SetLabel("4_Title_Label", strValue);
        local.SetLabel("4_Value_Label", PlayerDataBase.instance.comboMax.ToString());

        strValue = Localization.instance.Get("RecordTotalCombo");
        local.SetLabel("5_Title_Label", strValue);
        local.SetLabel("5_Value_Label", PlayerDataBase.instance.comboTotal.ToString());

        strValue = Localization.instance.Get("RecordMaxScore");
        local.SetLabel("6_Title_Label", strValue);
        local.SetLabel("6_Value_Label", PlayerDataBase.instance.scoreMax.ToString());

        strValue = Localization.instance.Get("RecordMaxPoint");
        local.SetLabel("7_Title_Label", strValue);
        local.SetLabel("7_Value_Label", PlayerDataBase.instance.pointMax.ToString());

        // Row 8 shows the current gold balance and row 9 the gold spent.
        strValue = Localization.instance.Get("RecordGoldAmt");
        local.SetLabel("8_Title_Label", strValue);
        local.SetLabel("8_Value_Label", PlayerDataBase.instance.goldAmt.ToString());
        
        strValue = Localization.instance.Get("RecordGoldUse");
        local.SetLabel("9_Title_Label", strValue);
        local.SetLabel("9_Value_Label", PlayerDataBase.instance.goldUse.ToString());

        strValue = Localization.instance.Get("RecordPlayCount");
        local.SetLabel("10_Title_Label", strValue);
        local.SetLabel("10_Value_Label", PlayerDataBase.instance.playTotal.ToString());

        strValue = Localization.instance.Get("RecordCrachCount");
        local.SetLabel("11_Title_Label", strValue);
        local.SetLabel("11_Value_Label", PlayerDataBase.instance.crashTotal.ToString());

        strValue = Localization.instance.Get("RecordMaxSpeedCrashCount");
        local.SetLabel("12_Title_Label", strValue);
        local.SetLabel("12_Value_Label", PlayerDataBase.instance.maxSpeedCrashDeathTotal.ToString());

        strValue = Localization.instance.Get("RecordTotalCarDestroyCount");
        local.SetLabel("13_Title_Label", strValue);
        local.SetLabel("13_Value_Label", PlayerDataBase.instance.carDestroyTotal.ToString());

        strValue = Localization.instance.Get("RecordJumpCount");
        local.SetLabel("14_Title_Label", strValue);
        local.SetLabel("14_Value_Label", PlayerDataBase.instance.jumpTotal.ToString());

        // Rows 15 to 21 show the use counts of items 1 to 7 in order.
        strValue = Localization.instance.Get("RecordItem1Use");
        local.SetLabel("15_Title_Label", strValue);
        local.SetLabel("15_Value_Label", PlayerDataBase.instance.item1Use.ToString());

        strValue = Localization.instance.Get("RecordItem2Use");
        local.SetLabel("16_Title_Label", strValue);
        local.SetLabel("16_Value_Label", PlayerDataBase.instance.item2Use.ToString());

        strValue = Localization.instance.Get("RecordItem3Use");
        local.SetLabel("17_Title_Label", strValue);
        local.SetLabel("17_Value_Label", PlayerDataBase.instance.item3Use.ToString());

        strValue = Localization.instance.Get("RecordItem4Use");
        local.SetLabel("18_Title_Label", strValue);
        local.SetLabel("18_Value_Label", PlayerDataBase.instance.item4Use.ToString());

        strValue = Localization.instance.Get("RecordItem5Use");
        local.SetLabel("19_Title_Label", strValue);
        local.SetLabel("19_Value_Label", PlayerDataBase.instance.item5Use.ToString());

        strValue = Localization.instance.Get("RecordItem6Use");
        local.SetLabel("20_Title_Label", strValue);
        local.SetLabel("20_Value_Label", PlayerDataBase.instance.item6Use.ToString());

        // Row 21 is the last row. Adding a row needs both a matching label pair in the prefab and
        // a new block here.
        strValue = Localization.instance.Get("RecordItem7Use");
        local.SetLabel("21_Title_Label", strValue);
        local.SetLabel("21_Value_Label", PlayerDataBase.instance.item7Use.ToString());

    }


    /// <summary>
    /// Closes without sending any result. This popup has no result handler.
    /// </summary>
    void OnExit() {
        ReleaseObject();
    }

    /// <summary>
    /// With no open popup it returns at once. Otherwise it destroys the popup and clears the
    /// static.
    /// </summary>
    public static void ReleaseObject() {

        if (currentRecord == null)
            return;

        currentRecord.DestroyObj(currentRecord.gameObject);
        currentRecord = null;
    }

}
