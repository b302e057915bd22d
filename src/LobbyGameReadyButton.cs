using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// LobbyGameReadyButton.cs
/// 로비화면 하단의 '경  주' 버튼. 
/// 누르면 해당 버튼의 프로세스가 실행된다.
/// </summary>
public class LobbyGameReadyButton : MonoBehaviour
{
	public UILabel[] tbNameLabel;

	// Use this for initialization
	private void Start ()
	{
		CheckToolBoxItem();
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}

	private void OnUIClickReadyButton ()
	{
		CRSystem.eej.ࡌ = false;	//	Item Marking
		GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.MyCarHousePage);
	}

	public void CheckToolBoxItem ()
	{
		int itemCount = CRSystem.eej.eeq.GetItemCount(CRSystem.eItemCode.ToolBox);

		List<string> nameList = new List<string>();
		
		// Up to two labels show owned item names; both are hidden first so old names don't remain.
		for(int i = 0; i < 2; i++)
		{
			tbNameLabel[i].alpha = 0.0f;
		}

		if(itemCount == 0)		return;								//	없으면 바로 리턴

		// Item codes 8 to 18 are checked only when the player has a ToolBox.
		for(int i = 8; i < 19; i++)
		{
			int itemNum = CRSystem.eej.eeq.GetItemCount((CRSystem.eItemCode)i);
			if (itemNum != 0)
			{
				string name = Localization.instance.Get( ((CRSystem.eItemCode)i).ToString());
				nameList.Add(name);
			}
		}
		
		int index = 0;
		foreach( string name in nameList)
		{
			// Names after the first two are left out.
			if( index > 1 )	return;
			
			tbNameLabel[index].text = name;
			tbNameLabel[index].alpha = 1.0f;

			++index;
		}
	}
}
