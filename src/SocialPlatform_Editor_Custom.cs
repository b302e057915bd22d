using UnityEngine;

/// <summary>
/// Adds nothing to the editor platform; exists so the factory returns the custom type.
/// </summary>
public class SocialPlatform_Editor_Custom : SocialPlatform_Editor
{
    public SocialPlatform_Editor_Custom() : base()
    {
    }
}
