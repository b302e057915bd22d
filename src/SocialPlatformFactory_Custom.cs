using UnityEngine;

/// <summary> 소셜 플랫폼 팩토리(커스텀 버전) </summary>
public class SocialPlatformFactory_Custom : SocialPlatformFactory
{
    public SocialPlatformFactory_Custom() : base()
    {
        // NOP
    }

    public override SocialPlatform CreatePlatform()
    {
        // Every build gets the editor social platform from this factory.
        return new SocialPlatform_Editor_Custom();
    }
}
