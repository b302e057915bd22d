using System.Security.Cryptography;
using BitConverter = System.BitConverter;
using System;


//  일부 변수들에 대해 암호화 시킨다.

public class Obf_BossData
{
    /// <summary>
    /// Keeps boss values behind IntCrypto/BoolCrypto wrappers instead of plain fields.
    /// </summary>
    private IntCrypto	m_Shield = new IntCrypto(0);
    private IntCrypto	m_UnlockPoint = new IntCrypto(0);
	/// <summary>
	/// Second copy of the run gain; the getter compares it with the real value.
	/// </summary>
	private IntCrypto	m_GainUnlockPointCheck = new IntCrypto(0);		//	나중에 생각한 값이지만 어쩔 수 없다. 넌 보여주지 못해.
	private IntCrypto	m_GainUnlockPoint = new IntCrypto(0);		
	private BoolCrypto	m_IsPureBoss = new BoolCrypto(false);	
	

	/// <summary>
	/// 보스 상급 돌파 회수
	/// </summary>
    public static readonly int BOSS_SUPER_NOAH_PROUD_COUNT = 5;

	/// <summary>
	/// 보스 돌파 포인트 Max 값
	/// </summary>
    public static readonly int BOSS_UNLOCK_POINT_MAX = 300;

	/// <summary>
	/// 보스 하급 돌파 포인트 회수
	/// </summary>
    public static readonly int BOSS_NOAH_PROUD_POINT_COUNT = 30;
    public static int unlockPointMax { get { return BOSS_UNLOCK_POINT_MAX; } }
    public static int hiddenGaugeMax { get { return BOSS_NOAH_PROUD_POINT_COUNT; } }
    public static int _distToBoss;



    /// <summary>
    /// 보스 실드 값
    /// </summary>
    public int		shield
    {
        get { return m_Shield.Get(); }
        set { m_Shield.Set(value); }
    }
	
	/// <summary>
    /// 보스 돌파 포인트 저장 변수
    /// 
    /// [2020. 4. 2] byte resol 로는 안될것같은 값들에 대처한다.(300이내니까 int 로 바꿔서 처리)
    /// 
    /// </summary>
    public int	unlockPoint
    {
        get { return m_UnlockPoint.Get(); }
        set { m_UnlockPoint.Set(value); }
    }

	/// <summary>
	/// 보스 주행 포인트 획득 변수
	/// 
	/// [2020. 4. 1] 크기가 유동적인 관계로 int로 처리해보자..(암호화 엿 같네진짜)
	/// </summary>
    public int	gainUnlockPoint
    {
        // If the two stored copies disagree, the gain is reset to 0 through the setter, which also
        // rewrites the check copy.
        get
        {
			// m_GainUnlockPoint == 실제 값, m_GainUnlockPointCheck == 체크값
			if (m_GainUnlockPoint.Get() != m_GainUnlockPointCheck.Get())
			{ 
				gainUnlockPoint = 0;
			}
			return m_GainUnlockPoint.Get();
		}
        set
        {
			m_GainUnlockPoint.Set(value);		
			// The check copy is set together with a tick count plus a random offset from 0 to
			// under 1000. Every write must go through this setter, or the next read zeroes the
			// gain.
			long ticks = DateTime.Now.Ticks;
			int randInt = CustomRandom.Range(0, 1000);
			ticks += randInt;
			m_GainUnlockPointCheck.Set(value, ticks);
      }
    }


	/// <summary>
	/// 보스 주행 시 클론 없이 혼자 시작 여부
	/// </summary>
    public bool isPureBoss
    {
        get { return m_IsPureBoss.Get(); }
        set { m_IsPureBoss.Set(value); }
    }
};
