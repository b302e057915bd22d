/*
 * Receiver for the ladder reward resource request; it declares no members of its own.
 */
using UnityEngine;


namespace NetRecive
{
	public class GlobalRankingRoulletResource : NetReciveData
	{
	}
}
