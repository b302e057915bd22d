using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A letter of the letter-collection event dropped on the road; taking it gives one of the letters
/// still missing from the word on the letter display.
/// </summary>
public class ItemDropAlphabet : Item
{
	public enum eDropAlphabet
	{
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	}

	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		base.ClashProc(dest, destSpeed, _state);

		DropAlphabetShow show = DropAlphabetShow.CreateUI();
		List<int> missing = new List<int>();
		for (int i = 0; i < show.gatheringAlphabetIndex.Length; ++i)
		{
			bool obtained;
			if (Player.instance.alphabetObtained.TryGetValue(i, out obtained) == false || obtained == false)
			{
				missing.Add(show.gatheringAlphabetIndex[i]);
			}
		}

		if (missing.Count > 0)
		{
			DropAlphabetShow.GetDropAlphabet((eDropAlphabet)missing[CustomRandom.Range(0, missing.Count)]);
		}
	}
}
