using UnityEngine;


/// <summary>
/// One weapon row from WeaponDB; looked up by list position.
/// </summary>
public class WeaponData
{
	public int index;           // 해당 Index 값
	public string name;         // 무기 이름
    public int damage;      // 무기 데미지
}
