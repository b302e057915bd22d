using UnityEngine;

public class Glocalization_Address : MonoBehaviour 
{
	public string m_MarketURLForAndroid;
	public string m_MarketURLForIOS;
	public string m_AccepTermsURLFirst;
    public string m_AccepTermsURLSecond;
    public string m_GamePolicy;
    public string m_GameFAQ;
    public string m_BlockUserHelpURL;
    public string m_AssetCatalogueURL;
    public string m_AssetPatchURL;

    public string assetCatalogueURL
    {
        get { return m_AssetCatalogueURL; }
    }

    public string assetPatchURL
    {
        get { return m_AssetPatchURL; }
    }

    public string marketURLForAndroid
	{
		get { return m_MarketURLForAndroid; }
	}

	public string marketURLForIOS
	{
		get { return m_MarketURLForIOS; }
	}

	public string accepTermsURLFirst
    {
        get { return m_AccepTermsURLFirst; }
    }

    public string accepTermsURLSecond
    {
        get { return m_AccepTermsURLSecond; }
    }

    public string gamePolicy
    {
        get { return m_GamePolicy; }
    }

    public string gameFAQ
    {
        get { return m_GameFAQ; }
    }

    public string blockUserHelpURL
    {
        get { return m_BlockUserHelpURL; }
    }
	
    /// <summary>
    /// Reads this platform's link through the singleton, not this object's field.
    /// Calling it creates the singleton if it does not exist yet.
    /// </summary>
    public string marketURL
    {
        get 
        {
			string url = string.Empty;
#if UNITY_IPHONE
			url = Glocalization.instance.address.marketURLForIOS;
#else
			url = Glocalization.instance.address.marketURLForAndroid;
#endif
			return url; 
		}
    }
}
