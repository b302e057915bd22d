/*
 * Dormancy popup that shows how many tires have been sent and turns on one reward box per
 * threshold reached, after first hiding them all.
 */
using UnityEngine;

public class SendTireToSleep : PopupBase 
{
    public GameObject[] TireSendOkBox;
    public UILabel sendNumLabel;

	private static  SendTireToSleep ms_Instance = null;

	/// <summary>
	/// Destroys any previous instance, loads the prefab at a fixed offset, keeps its component and
	/// fills it at once.
	/// </summary>
	public static SendTireToSleep Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		ms_Instance = new SendTireToSleep();
        GameObject BaseObj = ms_Instance.SetPopupWithPosition("UI/Prefabs/SendTireToSleep", new Vector3(-100.5f, 0.0f, -5.0f));
		ms_Instance = BaseObj.GetComponent<SendTireToSleep>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.CheckSendTireNum();
		return ms_Instance;
	}

    void CheckSendTireNum()
    {
        long sendTire = PlayerDataBase.instance.tireCount;

        for (int i=0; i<TireSendOkBox.Length; ++i)
        {
            TireSendOkBox[i].SetActive(false);
        }

        string countText = string.Format(Localization.instance.Get("dormancyTireSendCount"), sendTire.ToString());
        sendNumLabel.text = countText;

        // The checks are cumulative, not else-if: a count of 35 meets 5, 10 and 30, so boxes 0 to
        // 2 show. Indexes 0 to 4 are used directly.
        if (sendTire >= 5)
        {
            TireSendOkBox[0].SetActive(true);
        }
        if (sendTire >= 10)
        {
            TireSendOkBox[1].SetActive(true);
        }
        if (sendTire >= 30)
        {
            TireSendOkBox[2].SetActive(true);
        }
        if (sendTire >= 50)
        {
            TireSendOkBox[3].SetActive(true);
        }
        if (sendTire >= 100)
        {
            TireSendOkBox[4].SetActive(true);
        }
    }

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
			return;
        
        ms_Instance.DestroyObj(ms_Instance.gameObject);

		ms_Instance = null;
	}

	void OnExit()
	{
		SendResult(PopupResult.eResultType.Done, null);
		ReleaseObject();
	}

}
