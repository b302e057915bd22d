/// <summary>
/// Result of a sent message: the plugin's list of the friends it reached.
/// </summary>
public class SendMessageResultData : ResponseResultData
{
	public class ItemData
	{
		protected string m_FBIDList;
		public string FBIDList { get { return m_FBIDList; } set { m_FBIDList = value; } }
	}

	protected ItemData m_ItemData = new ItemData();
	public ItemData itemData { get { return m_ItemData; } }
}
