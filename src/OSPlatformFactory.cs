/// <summary>
/// Builds the OS request payloads.
/// </summary>
public class OSPlatformFactory
{
	/// <summary>
	/// param, when given, is appended to the url.
	/// </summary>
	public static OSPlatformData.CreateWebViewData CreateCreateWebViewData(int x, int y, int width, int height, string url, string param = null)
	{
		OSPlatformData.CreateWebViewData data = new OSPlatformData.CreateWebViewData();
		data.x = x;
		data.y = y;
		data.width = width;
		data.height = height;
		data.url = url + param;
		return data;
	}

	public static OSPlatformData.DestroyWebViewData CreateDestroyWebViewData(string url)
	{
		OSPlatformData.DestroyWebViewData data = new OSPlatformData.DestroyWebViewData();
		data.url = url;
		return data;
	}
}
