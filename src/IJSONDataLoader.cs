/// <summary>
/// Declares loading a JSONObject from a file given by separate path and filename arguments.
/// </summary>
public interface IJSONDataLoader
{
	JSONObject LoadJSON(string path, string filename);
}
