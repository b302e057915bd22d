/*
 * Creates a single XClassOriginSkillUnit from the originSkillUnit prefab under this object and
 * passes the car's original skill on to it.
 */
using UnityEngine;
using System.Collections.Generic;
using Skill;
using NetData;

public class Xclass_OriginSkillAddUnit : MonoBehaviour
{
	public GameObject originSkillUnit;
	public GameObject skillItem;
	protected XClassOriginSkillUnit m_OriginalSkillUint;

    public List<XClassOriginSkillUnit> itemList = new List<XClassOriginSkillUnit>();
    public void Init( )
	{
        CreateOriginSkillUnit();
	}
	
	/// <summary>
	/// Needs Init to have created the unit first; otherwise m_OriginalSkillUint is null and this
	/// throws.
	/// </summary>
	public void SetOriginalkill( SkillDynamicData skillData)
	{
		m_OriginalSkillUint.Init( skillData);
	}

    public void CreateOriginSkillUnit()
    {
        GameObject ItemU = Instantiate(originSkillUnit) as GameObject;
        ItemU.transform.parent = this.transform;
        ItemU.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        ItemU.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_OriginalSkillUint = ItemU.GetComponent<XClassOriginSkillUnit>();
    }
    public void Reset()
	{	
		m_OriginalSkillUint.Reset();
	}
}
