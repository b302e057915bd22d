/*
 * Shows collected stars. On wake it paints the first collectNum stars gold. Each ViewCollection
 * call runs a coroutine that golds the next star, fades the panel in, flashes and grows that
 * star's effect sprite, then fades the panel out.
 */
using UnityEngine;
using System.Collections;

public class CollectParts : MonoBehaviour
{
	public GameObject bgSprite;
	public UISprite[] starList;
	public UISprite[] effectStartList;
	
	string goldSpr = "gold_star";
	
	void Awake()
	{
		int count = Player.instance.collectNum;
		for (int i = 0; i < count; ++i)
		{
			starList[i].spriteName = goldSpr;
		}
	}

	public void ViewCollection()
	{
		StartCoroutine(CollectEffect());
		++Player.instance.shineCollectNum;
	}
	
	IEnumerator CollectEffect()
	{
		// Post-increment: with collectNum 2, star index 2 lights and the counter becomes 3.
		int index = Player.instance.collectNum++;
		starList[index].spriteName = goldSpr;
		TweenAlpha.Begin(gameObject, 0.5f, 1.0f);
		yield return new WaitForSeconds(0.5f);
		TweenAlpha.Begin(effectStartList[index].gameObject, 0.05f, 0.7f);
		yield return new WaitForSeconds(0.05f);
		TweenAlpha.Begin(effectStartList[index].gameObject, 1.2f, 0f);
		TweenScale.Begin(effectStartList[index].gameObject, 0.6f, new Vector3(41f, 41f, 1f));
		yield return new WaitForSeconds(0.6f);
		TweenScale.Begin(effectStartList[index].gameObject, 0.4f, new Vector3(61f, 61f, 1f));
		yield return new WaitForSeconds(1.0f);
		TweenAlpha.Begin(gameObject, 0.5f, 0f);
	}
}
