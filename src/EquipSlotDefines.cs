/*
 * Defines the sub-slot kinds and their lock state. Its parsers compare a string with each member
 * name exactly and return MaxCount when none matches, including for null input.
 */
using UnityEngine;

public class EquipSlotDefines 
{

	public enum eSlotType
	{
		Slot_sub1 = 0,
		Slot_sub2,

		MaxCount,
	}

	public enum eSlotState
	{
		Lock = 0,
		UnLock,

		MaxCount,

	}

	public static eSlotType GetSlotType( string slotType )
	{
		for(int i = 0; i < (int)eSlotType.MaxCount; ++i)
		{
			eSlotType type = (eSlotType)i;
			if(type.ToString() == slotType)
			{
				return type;
			}
		}
		return eSlotType.MaxCount;
	}

	public static eSlotState GetSlotState( string slotState )
	{
		// サブスロットのみ(Lock, UnLock)
		for(int i = 0; i < (int)eSlotState.MaxCount; ++i)
		{
			eSlotState state = (eSlotState)i;
			if(state.ToString() == slotState)
			{
				return state;
			}
		}

		return eSlotState.MaxCount;
	}

};
