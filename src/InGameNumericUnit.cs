using UnityEngine;

/// <summary>
/// A number that rises from where something happened on the road and fades out, then removes itself.
/// </summary>
public class InGameNumericUnit : MonoBehaviour
{
	public enum NumericType
	{
		GetPoint,
	}

	const float m_ShowTime = 1.0f;
	const float m_RiseSpeed = 60.0f;

	public UILabel label;

	float m_Elapsed = 0.0f;

	public void Init(NumericType type, int num, GameObject transObject)
	{
		label.text = "+" + num;

		Vector3 pos = Camera.mainCamera.WorldToViewportPoint(transObject.transform.position);
		pos.x *= UIRoot.list[0].activeHeight * (Screen.width / (float)Screen.height);
		pos.y *= UIRoot.list[0].activeHeight;
		pos.z = 0.0f;
		transform.localPosition = pos;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= m_ShowTime)
		{
			Destroy(gameObject);
			return;
		}

		label.alpha = 1.0f - m_Elapsed / m_ShowTime;
		Vector3 pos = transform.localPosition;
		pos.y += m_RiseSpeed * Time.deltaTime;
		transform.localPosition = pos;
	}
}
