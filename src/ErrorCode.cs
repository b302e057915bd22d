/// <summary>
/// Error codes the game handles itself; the name is the code the server sends, or the text key shown
/// when no answer came.
/// </summary>
public enum ErrorCode
{
	SVC_9001,
	SVC_9003,
	disconnectNetwork,
}
