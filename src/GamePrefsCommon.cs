/// <summary>
/// Stores the guest play count and last play day as ints in NNPrefsUtil, keyed by the enum member
/// names; both read 0 until set.
/// </summary>
public class GamePrefsCommon
{
	protected enum eBaseType {
		GuestPlayCount,				// 게스트 플레이 카운트
		GuestLastPlayDay,			// 게스트 마지막 플레이 날짜

		MaxCount,
	}
		
	public int guestPlayCount {
		get { return NNPrefsUtil.GetInt( eBaseType.GuestPlayCount.ToString(), 0 ); }
		set { NNPrefsUtil.SetInt( eBaseType.GuestPlayCount.ToString(), value ); }
	}

	public int guestLastPlayDay {
		get { return NNPrefsUtil.GetInt( eBaseType.GuestLastPlayDay.ToString(), 0 ); }
		set { NNPrefsUtil.SetInt( eBaseType.GuestLastPlayDay.ToString(), value ); }
	}
}
