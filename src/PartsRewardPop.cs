/*
 * Fills and shows a reward popup from a boss result. rewardType picks an item, gold or equipment
 * layout; each layout sets title, icon, name and description from localized strings. The panel is
 * then activated and the result sound played. Equipment rewards first build a dynamic item record
 * from the database entry plus the result's grade and two sub-options, which formats the option
 * lines. OnCloseBtn hides the panel.
 */
using UnityEngine;

public class PartsRewardPop : MonoBehaviour
{
    public GameObject PartsRewardPanel;
    public GameObject EquipIconGroup;
    public UILabel	gainItemTitle;
    public UISprite	rewardIcon;
    public UISprite	rewwarIconGradeBG;
    public UISprite	grade;
    public UILabel	gainItemName;
    public UILabel mainExplane;
    public UILabel	optionExplaneFir;
    public UILabel	optionExplaneSec;

    public AudioSource		resultSound;

    private enum ePartsRewrdItemType
    {
        /// <summary>
        /// Values start at 1 to match the numbers in the result's rewardType. Any value other than
        /// 1 or 2 falls into the equipment branch.
        /// </summary>
        Type_Item = 1,
        Type_Gold,
        Type_Equip,
    }

    private enum eItemType
    {
        /// <summary>
        /// Numbered from 1 so itemType can be cast straight to a name used as a localization key,
        /// e.g. 2 gives Nos.
        /// </summary>
        BestOil = 1,
        Nos,
        Turbo,
        OneShot,
        Emergency,
        FrontSensor,
    }


    public void InitPartReward(NetRecive.BossResult result)
    {
        ePartsRewrdItemType _type = (ePartsRewrdItemType)result.rewardType;
        if( _type == ePartsRewrdItemType.Type_Item )
        {
            string	itemName	= ((eItemType)result.itemType).ToString();
            string	transItemName	= Localization.instance.Get( itemName );
            gainItemTitle.text		= string.Format( Localization.instance.Get( "GainItemTitle" ), transItemName, result.amount);
            // Icon names append the raw number, e.g. itemType 3 gives PTAddIcon_3.
            rewardIcon.spriteName	= "PTAddIcon_" + result.itemType;
            gainItemName.text		= transItemName;
            mainExplane.text		= Localization.instance.Get( itemName + "RewardExp" );
            NGUITools.SetActive( EquipIconGroup, false );
        }
        else if( _type == ePartsRewrdItemType.Type_Gold )
        {
            gainItemTitle.text		= string.Format( Localization.instance.Get( "GainGoldTitle" ), result.amount);
            rewardIcon.spriteName	= "gold";
            // Gold has no separate description, so the title text is reused.
            mainExplane.text		= gainItemTitle.text;
            NGUITools.SetActive( EquipIconGroup, false );
        }
        else
        {
            EquipItem.EquipItemData equipItemData = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(result.equipIndex);
            EquipItemDynamicData _equipItemData = new EquipItemDynamicData();
            _equipItemData.Build(equipItemData);
            _equipItemData.itemGrade	= EquipItemDefines.StrToEnum.GetItemGrade( result.itemGrade );
            _equipItemData.subOptionData.AddSubOption( result.subOption1 );
            _equipItemData.subOptionData.AddSubOption( result.subOption2 );

            string itemName = Localization.instance.Get( equipItemData.itemName );
            gainItemTitle.text		= string.Format( Localization.instance.Get( "GainEquipTitle" ), itemName, result.itemGrade);

            rewardIcon.spriteName	= equipItemData.iconFileName;
            // The grade string builds both sprite names: a grade g gives img_grade_g and
            // img_grade_g_bg.
            grade.spriteName		= string.Format( "img_grade_{0}", result.itemGrade );
            rewwarIconGradeBG.spriteName = string.Format( "img_grade_{0}_bg", result.itemGrade );
            gainItemName.text		= itemName;

            string mainExplain = string.Format( Localization.instance.Get( equipItemData.mainOption.Description ), _equipItemData.GetMainOptionValueDesc() );
            mainExplane.text = mainExplain;

            mainExplain = string.Format( Localization.instance.Get( _equipItemData.subOptionData.GetSubOptionDesc( EquipItemDefines.eOptionCount.Option_1 ) ), _equipItemData.GetOptionVal_Desc_1() );
            // A formatted result equal to SubOptionDesc_0 is treated as no sub-option, and the
            // line is left blank.
            optionExplaneFir.text	= (mainExplain == "SubOptionDesc_0") ? string.Empty : mainExplain;

            mainExplain = string.Format( Localization.instance.Get( _equipItemData.subOptionData.GetSubOptionDesc( EquipItemDefines.eOptionCount.Option_2 ) ), _equipItemData.GetOptionVal_Desc_2() );
            optionExplaneSec.text 	= (mainExplain == "SubOptionDesc_0") ? string.Empty : mainExplain;

            NGUITools.SetActive( EquipIconGroup, true );
        }

        // The panel is activated only after every field for the chosen layout is set.
        NGUITools.SetActive ( PartsRewardPanel, true );
        resultSound.Play();
    }

    /// <summary>
    /// Hides the panel; the filled fields stay until the next InitPartReward.
    /// </summary>
    private void OnCloseBtn()
    {
        NGUITools.SetActive(PartsRewardPanel, false);
    }

}
