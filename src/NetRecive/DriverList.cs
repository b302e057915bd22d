/*
 * Parses the character list reply into per-index lookups over the characters array. GetCount,
 * GetIsUse and GetIndex are aliases for characterCount, GetIsSelect and GetCarNo.
 */
using UnityEngine;

namespace NetRecive
{
	public class DriverList : NetReciveData
	{
		public enum eType
		{
			characters,
			characterNo,
			isSelected,
			characterType,
			Count,
		}
		public DriverList() {
			
		}
		public JSONObject[] characters{				get{ return jsonData.GetJSONArray (eType.characters.ToString ());}					}
		/// <summary>
		/// Returns 0 when the characters array is null.
		/// </summary>
		public int characterCount{                get{                                                 if (characters != null){return characters.Length;}return 0;}                    }
		public int GetCarNo(int index){ 
			if(__IsVaildIndex(index) == false) return 0;
			// characterNo is stored 1-based and returned 0-based, so characterNo 3 gives 2. An
			// out-of-range index returns 0 here and false from GetIsSelect.
			return characters[index].GetInt (eType.characterNo.ToString ())-1; }
		
		public int GetCharacterType(int index){ 
			if(__IsVaildIndex(index) == false) return 0;
			return characters[index].GetInt (eType.characterType.ToString ()); }
		public bool  GetIsSelect(int index){ 
			if(__IsVaildIndex(index) == false) return false;
			return characters[index].GetBoolean (eType.isSelected.ToString ()); }

		/// <summary>
		/// Returns true when _iIndex is below the characters length and logs a warning otherwise.
		/// </summary>
		protected bool __IsVaildIndex(int _iIndex)
		{
			if(characters.Length <= _iIndex) {
				UnityEngine.Debug.LogWarning("invelid index");
				return false;
			}
			return true;
			
		}
		public int GetCount() { return characterCount; }
		public bool GetIsUse(int index) { return GetIsSelect(index); }
		public int GetIndex(int index) { return GetCarNo(index); }
	}
}
