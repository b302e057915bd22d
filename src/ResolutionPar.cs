/// <summary>
/// The customer service pages, as the web view types that open them.
/// </summary>
public class ResolutionPar
{
	public enum CustomerService_BrowseType
	{
		FAQ = (int)CRSystem.eWebViewType.FAQ,
		INQUIRY = (int)CRSystem.eWebViewType.INQUIRY,
		PRIVACY = (int)CRSystem.eWebViewType.PRIVACYPOLICY,
	}
}
