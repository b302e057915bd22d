/*
 * Behaves exactly like ComboNumeric and declares no members of its own.
 */
using UnityEngine;

public class JewelComboNumeric : ComboNumeric
{
}
