/*
 * Parser for the withdrawal reply. It defines no fields of its own.
 */
namespace NetRecive
{
	public class WithDrawal : NetReciveData
	{
		public enum eType
		{		
			MaxCount,
		}
		public WithDrawal () : base ()
		{
		}
	}
}
