using UnityEngine;

/// <summary>
/// Reuses ComboNumeric unchanged under its own type name.
/// </summary>
public class ChaComboNumeric : ComboNumeric
{
}
