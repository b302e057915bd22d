/*
 * Fills the synergy label and driver portrait for a driver index; an index with no driver data
 * leaves both unchanged.
 */
using UnityEngine;

public class SynergyView : MonoBehaviour {
	
	public UILabel		synergyType;
	public UISprite		synergyDriver;
	
	public void InitSynergyViewer(long idx)	{
		DriverData data = DriverDataBase.inst.GetDriverDataFromClientIndex(idx);
		
		if (data != null)	{
			synergyType.text = string.Format(Localization.instance.Get("synergy_" + data.synergyType), data.synergyValue);
			//드라이버 이미지는 아틀라스에서 인덱스로 가져온다.
			synergyDriver.atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic", "Atlas_DriverPic");
			// The portrait sprite name is a fixed prefix plus the index passed in.
			synergyDriver.spriteName = "PTDriverPc" + idx;
		}
	}
}
