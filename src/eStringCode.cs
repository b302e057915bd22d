/// <summary>
/// Text keys of the title's system messages.
/// </summary>
public static class eStringCode
{
	public const string SystemInitFail = "SystemInitFail";
	public const string disconnectNetwork = "disconnectNetwork";
}
