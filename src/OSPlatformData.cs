/// <summary>
/// Request payloads passed from the OS layer to its plugin sender.
/// </summary>
public class OSPlatformData
{
	public class CreateWebViewData
	{
		public int x;
		public int y;
		public int width;
		public int height;
		public string url;
	}

	public class DestroyWebViewData
	{
		public string url;
	}

	public class SystemAlertDialogData
	{
		public string title;
		public string message;
		public string okButton;
		public string okReturnObject;
		public string okReturnMethod;
		public string cancelButton;
		public string cancelReturnObject;
		public string cancelReturnMethod;
	}
}
