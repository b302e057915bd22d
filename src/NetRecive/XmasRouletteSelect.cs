/*
 * Reads the roulette select reply: a flat object with a section number, a point value, a remaining
 * trophy count and one present's type, quantity and item number. The alternate names at the end
 * forward to these, with wheelId returning remainTrophyCnt.
 */
namespace NetRecive
{
	public class XmasRouletteSelect : NetReciveData
	{
		public enum eType
		{
			sectionNo,
			/// <summary>
			/// The key is read as CurrentPoint with a capital C, unlike currentPoint in
			/// XmasRouletteInfo.
			/// </summary>
			CurrentPoint,
			remainTrophyCnt,
			presentType,
			presentQty,
			itemNo,
		
			MAXCOUNT
		}
	
		public XmasRouletteSelect () : base ()
		{
		}
		
		public int sectionNo
		{
			get
			{
				return jsonData.GetInt(eType.sectionNo.ToString());
			}
		}
		
		public int CurrentPoint
		{
			get
			{
				return jsonData.GetInt(eType.CurrentPoint.ToString());
			}
		}
		
		public int remainTrophyCnt
		{
			get
			{
				return jsonData.GetInt(eType.remainTrophyCnt.ToString());
			}
		}
		
		public string presentType
		{
			get
			{
				return jsonData.GetString(eType.presentType.ToString());
			}
		}		
		
		public int presentQty
		{
			get
			{
				return jsonData.GetInt(eType.presentQty.ToString());
			}
		}		
		
		public int itemNo
		{
			get
			{
				return jsonData.GetInt(eType.itemNo.ToString());
			}
		}		
		
		public int itemCount { get { return presentQty; } }
		public int sliceNo { get { return sectionNo; } }
		public int wheelId { get { return remainTrophyCnt; } }
	}
}
