// Stands in for the SysFont add-on's UISysFontLabel (an NGUI label drawn with the system font): holds its text.
public class UISysFontLabel : UIWidget
{
	public string Text = "";
}
