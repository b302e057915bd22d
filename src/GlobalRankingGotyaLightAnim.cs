/*
 * Toggles a set of TweenAlpha components as one light animation: Start switches them all off, and
 * AnimationStart turns them all back on.
 */
using UnityEngine;

public class GlobalRankingGotyaLightAnim : MonoBehaviour
{
	public TweenAlpha[] tweenalpha;
	// Use this for initialization
	void Start () {
		AnimationStop();
	}

	public void AnimationStart()
	{
		for(int i = 0; i < tweenalpha.Length; ++i)
		{
			tweenalpha[i].enabled = true;
		}
	}

	public void AnimationStop()
	{
		for(int i = 0; i < tweenalpha.Length; ++i)
		{
			tweenalpha[i].enabled = false;
			
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("/////////// animationStop");
			}
		}
	}
}
