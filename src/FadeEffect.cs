using UnityEngine;

/// <summary>
/// A full-screen colour overlay under a parent object whose alpha runs from one value to another
/// over a time; isEnded is set and the receiver's method is called when it is done. The overlay stays
/// until its owner destroys it or the scene changes.
/// </summary>
public class FadeEffect : MonoBehaviour
{
	public bool isEnded = false;

	UITexture m_Overlay;
	float m_From;
	float m_To;
	float m_Duration;
	float m_Elapsed;
	GameObject m_Receiver;
	string m_Method;

	public static FadeEffect Shot(GameObject parent, Color color, float from, float to, float duration, bool isDontDestroy = false)
	{
		return ShotLoading(parent, null, null, color, from, to, duration, isDontDestroy);
	}

	/// <summary>
	/// With isDontDestroy the overlay outlives a scene load started at the same time.
	/// </summary>
	public static FadeEffect ShotLoading(GameObject parent, GameObject receiver, string method, Color color, float from, float to, float duration, bool isDontDestroy)
	{
		GameObject obj = new GameObject("FadeEffect");
		if (parent != null)
		{
			obj.transform.parent = parent.transform;
			obj.layer = parent.layer;
		}
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
		if (isDontDestroy)
		{
			DontDestroyOnLoad(obj);
		}

		FadeEffect fade = obj.AddComponent<FadeEffect>();
		fade.m_Overlay = obj.AddComponent<UITexture>();
		fade.m_Overlay.color = color;
		fade.m_Overlay.alpha = from;
		fade.m_From = from;
		fade.m_To = to;
		fade.m_Duration = duration;
		fade.m_Receiver = receiver;
		fade.m_Method = method;
		return fade;
	}

	void Update()
	{
		if (isEnded)
		{
			return;
		}

		m_Elapsed += Time.deltaTime;
		float rate = m_Duration > 0.0f ? Mathf.Clamp(m_Elapsed / m_Duration, 0.0f, 1.0f) : 1.0f;
		m_Overlay.alpha = Mathf.Lerp(m_From, m_To, rate);

		if (rate >= 1.0f)
		{
			isEnded = true;
			if (m_Receiver != null)
			{
				m_Receiver.SendMessage(m_Method, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
