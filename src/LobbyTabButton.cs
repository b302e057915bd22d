using UnityEngine;

public class LobbyTabButton : MonoBehaviour
{
	public UISprite	m_MainImage;
	public GameObject m_NewMarkObject;

	public void SetMainImageName(string imageName)
	{
		m_MainImage.spriteName = imageName;
	}

	public void SetVisibleNewMark(bool visible)
	{
		// Some tab buttons have no new-mark object, so this does nothing for them.
		if(m_NewMarkObject == null)
			return;
		NNUtil.SetActive(m_NewMarkObject, visible);
	}

	private void Awake()
	{
		// Every tab starts with no new mark until its owner turns it on.
		SetVisibleNewMark(false);
	}

	// Use this for initialization
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
}
