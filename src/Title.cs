/// <summary>
/// Adds nothing of its own; all behaviour comes from Generic_Title.
/// </summary>
public class Title : Generic_Title
{
}
