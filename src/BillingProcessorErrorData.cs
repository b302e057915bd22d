/// <summary>
/// Error payload for a failed billing step, pairing an eErrorType category with a string code; the
/// properties are read-only, so the values are set through Create.
/// </summary>
public class BillingProcessorErrorData : ResponseResultData
{
	public enum eErrorType
	{
		BillingSystemFail,			//결제 시스템 에러
		NetworkError,				//네트워크 에러
		GameServerFail,				//게임서버 에러
		UserCancel,					//사용자 취소

		MaxCount,
	}

	protected eErrorType m_eErrorType;
	protected string m_ErrorCode;

	public static BillingProcessorErrorData Create( eErrorType errorType, string errorCode ) {
		BillingProcessorErrorData data = new BillingProcessorErrorData();
		data.m_eErrorType = errorType;
		data.m_ErrorCode = errorCode;
		return data;
	}

	public eErrorType errorType
	{
		get { return m_eErrorType; }
	}

	public string errorCode
	{
		get { return m_ErrorCode; }
	}
}
