/*
 * Parses the trial car list reply into per-index reads of the testCars array. Each indexed getter
 * first checks the index and returns -1 or string.Empty when it is too large. The Get* members and
 * onDataCnt are aliases.
 */
using UnityEngine;

namespace NetRecive
{
	public class ExperienceCarList : NetReciveData
	{
		public enum eType
		{
			testCars,
			carNo,
			carClass,
			currentRideCnt,
			maxRideCnt,
			Count,
		}
		public ExperienceCarList() {}
		public JSONObject[] testCars{				get{ return jsonData.GetJSONArray (eType.testCars.ToString ());}					}
		/// <summary>
		/// Returns 0 when testCars is null.
		/// </summary>
		public int testCarCount{               
			get {                                                 
				if (testCars != null) {
					return	testCars.Length;
				}
				return	0;
			}
		}
		/// <summary>
		/// carNo is stored 1-based and returned 0-based, so 3 reads as 2. The range check runs
		/// first, so an out-of-range index returns -1 directly.
		/// </summary>
		public int carNo(int _iIndex){ 
			if(__IsValidNumber(_iIndex) == false) { return -1; }
			return testCars[_iIndex].GetInt (eType.carNo.ToString ()) - 1; }
		public string __carClass(int _iIndex){ 
			if(__IsValidNumber(_iIndex) == false) { return string.Empty; }
			return testCars[_iIndex].GetString (eType.carClass.ToString ()); }
		public int currentRideCnt(int _iIndex){ 
			if(__IsValidNumber(_iIndex) == false) { return -1; }
			return testCars[_iIndex].GetInt (eType.currentRideCnt.ToString ());}
		public int maxRideCnt(int _iIndex){ 
			if(__IsValidNumber(_iIndex) == false) { return -1; }
			return testCars[_iIndex].GetInt (eType.maxRideCnt.ToString ()); }
		
		/// <summary>
		/// Returns true when _iIndex is below the testCars length; otherwise it logs a warning.
		/// </summary>
		protected bool __IsValidNumber(int _iIndex)
		{
			if(testCars.Length <= _iIndex) {
				UnityEngine.Debug.LogWarning("invelid index");
				return false;
			}
			return true;
			
		}
		public string carClass(int _iIndex){return __carClass(_iIndex);}
		public int onDataCnt { get { return testCarCount; } }
		public int GetcarNo(int _iIndex) { return carNo(_iIndex); }
		public string GetcarClass(int _iIndex) { return carClass(_iIndex); }
		public int GetcurrentRideCnt(int _iIndex) { return currentRideCnt(_iIndex); }
		public int GetmaxRideCnt(int _iIndex) { return maxRideCnt(_iIndex); }
	}
}
