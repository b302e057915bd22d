using UnityEngine;

/// <summary>
/// The short notice shown after a purchase or an upgrade: the localized message on a tinted
/// background, which closes itself after a few seconds.
/// </summary>
public class CompleteBuyMent : PopupBase
{
	const float m_ShowTime = 3.0f;

	public UILabel m_Label;
	public UISprite m_Back;

	float m_Elapsed = 0.0f;

	public static CompleteBuyMent Create(Vector3 localPosition, Color backColor, string messageKey, params object[] args)
	{
		CompleteBuyMent temp = new CompleteBuyMent();
		GameObject obj = temp.SetPopupWithPosition("UI/Prefabs/CompleteBuyMent", localPosition);
		CompleteBuyMent notice = obj.GetComponent<CompleteBuyMent>();

		string text = Localization.instance.Get(messageKey);
		if (args.Length > 0)
		{
			text = string.Format(text, args);
		}
		notice.m_Label.text = text;
		notice.m_Back.color = backColor;
		return notice;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= m_ShowTime)
		{
			DestroyObj(gameObject);
		}
	}
}
