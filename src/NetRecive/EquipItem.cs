/*
 * Receiver for the equip request; it adds no accessors of its own.
 */
using UnityEngine;

namespace NetRecive
{
	public class EquipItem : NetReciveData
	{
		public enum eType
		{
			MaxCount,
		}
		public EquipItem() {}
	}
}
