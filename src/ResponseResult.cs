/// <summary>
/// Outcome of an asynchronous request: a success flag, an error code used on failure, and an
/// optional payload fetched by type through GetResultData.
/// </summary>
public class ResponseResultData
{
	protected string m_ResultCode;

	public string resultCode {
		get { return m_ResultCode; }
		set { m_ResultCode = value; }
	}

}

public class ResponseResult
{
	protected bool m_IsSuccess;
	protected string m_ErrorCode;

	ResponseResultData m_ResultData;

	public void InitSuccess( ResponseResultData resultData = null ) {
		m_IsSuccess = true;
		m_ResultData = resultData;
	}

	public void InitFail( string errorCode = "", ResponseResultData resultData = null ) {
		m_IsSuccess = false;
		m_ErrorCode = errorCode;
		m_ResultData = resultData;
	}

	public bool isSuccess {
		get { return m_IsSuccess; }
	}

	public string errorCode {
		get { return m_ErrorCode; }
	}
		
	// 결과 값 받기
	public T GetResultData<T>() where T : ResponseResultData {
		if( m_ResultData == null ) {
			return null;
		}

		// Returns null rather than throwing when the payload is missing or of another type.
		if( m_ResultData is T ) {
			return (T)m_ResultData;
		}

		return null;
    }
}
