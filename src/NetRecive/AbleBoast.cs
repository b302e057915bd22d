/*
 * Response object for NetQuery.AbleBoast; it reads no fields, and eType holds only Count.
 */
using UnityEngine;

namespace NetRecive
{
	public class AbleBoast : NetReciveData
	{
		public enum eType{
			Count,
		}
	}
}
