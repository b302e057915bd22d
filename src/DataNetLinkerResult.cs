/// <summary>
/// The outcome of a car or skill request handed to the views: success, or the server's error code.
/// </summary>
public class DataNetLinkerResult
{
	public bool isSuccess;
	public string errorCode;

	public static DataNetLinkerResult Make(bool isSuccess, string errorCode)
	{
		DataNetLinkerResult result = new DataNetLinkerResult();
		result.isSuccess = isSuccess;
		result.errorCode = errorCode;
		return result;
	}
}
