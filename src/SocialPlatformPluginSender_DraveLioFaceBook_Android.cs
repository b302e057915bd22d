using UnityEngine;

/// <summary>
/// Exists only as a distinct type. All sending behaviour comes from the base DraveLio sender.
/// </summary>
public class SocialPlatformPluginSender_DraveLioFaceBook_Android : SocialPlatformPluginSender_DraveLio_Android
{
}
