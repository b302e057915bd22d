using UnityEngine;



/// <summary>
/// One driver's store and trade info and its synergy bonus with a car.
/// </summary>
public class DriverData
{
    public int      synergyCar;     // 시너지 대상 車 
    /// <summary>
    /// Only types 1 to 5 are described; synergyValue is read according to this type.
    /// </summary>
    public int      synergyType;    // 시너지 效果 類 -> 1: 마그넷, 2: 범퍼 수량 증가, 3: 산소량 감소, 4: 골드 획득, 5: 스킬 레벨 증가 
    public float    synergyValue;   // 시너지 효과 値 

    protected   long    		m_ClientIndex;   // 연결된 신청자의 정보
    protected   long    		m_ServerIndex;   // 서버에서 받아온 순위
    protected   long    		m_RandomIndex; //  서버에서 받아온 순위
    protected   long 			m_Cost;
    protected   long 			m_TradeCost;        // 거래 비용
    protected   bool      		m_IsRandom; //  서버에서 받아온 업데이트 대상 드라이버인지 확인하여, 업데이트된 드라이버를 리셋하기위한 플래그
    protected   bool      		m_IsHidden; // 튜토리얼로 인해 숨겨진 드라이버 플래그
    protected   bool      		m_IsVisibleStore;   // 상점에 노출이 가능한 드라이버인가?
    protected   bool      		m_IsTrade;     // 거래 가능 상품인가?

    // 사실 아이디 와 동의어가 되겠네요 단일 식별자 이기때문에...
    protected   string    		m_DriverName;	// 드라이버 이름

    /// <summary>
    /// Created with the driver, so it is never null unless reassigned.
    /// </summary>
    public      DriverAbility   driverAbility = new DriverAbility();



public long clientIndex     { get{ return m_ClientIndex;    }set{ m_ClientIndex = value;    } }
public long serverIndex     { get{ return m_ServerIndex;    }set{ m_ServerIndex = value;    } }
public long randomIndex     { get{ return m_RandomIndex;    }set{ m_RandomIndex = value; }   }
public long cost            { get{ return m_Cost;           }set{ m_Cost = value; }  }
public bool isRandom        { get{ return m_IsRandom;       }set{ m_IsRandom = value; }   }
public bool isHidden        { get{ return m_IsHidden;       }set{ m_IsHidden = value; }   }
public bool isVisibleStore  { get{ return m_IsVisibleStore; }set{ m_IsVisibleStore = value;} }

public string driverName 
 { 
  get
  {
   return m_DriverName;
  }

  set
  { 
   m_DriverName = value; 
  }

 }

public bool isTrade { get{ return m_IsTrade; } set{ m_IsTrade = value; } }
public long tradeCost { get{ return m_TradeCost; }set { m_TradeCost = value; }  }
}

public class DriverAbility
{
    public enum OilType
    {
        None,
        SubOil,     // [2016.3.9] 산소 소모 데이블 
        SubOilEx,       // [2016.3.9] 산소 소모 데이블 - 신차 관련 
    };

    protected   float   m_MagnetLength;        // 마그넷 범위
	protected   float 	m_CrashPenaltyFactor;	// 충돌 감속 비율(자신의 속도가 100% 일때 충돌 후 감소되는 비율)
    protected   int     m_SubOilCount;      // 광고 아이템 산소 차감량 ( 물론 드라이버 혼자 바뀌지는 않아요 ) 
    /// <summary>
    /// Holds an OilType value stored as an int.
    /// </summary>
    protected   int     m_SubOilType;       // 광고 아이템 산소 차감량 타입 변수 ( OilType )  
    protected   int     m_LimitBumperCount;    // 최대 설치 가능한 금수레이 개수
    protected   int     m_BumperCount;     // 드라이버가 가지고 있는 금수레이 개수
	protected   int 	m_AddTotalScoreMin;		// 추가 획득 스코어(minValue)
	protected   int 	m_AddTotalScoreMax;		// 추가 획득 스코어(maxValue)

  protected float m_GoldGainFactor;     // 골드 획득량 보상 배수 [3/25/2014]
  protected int m_AddSkillLevel;     // [2016.3.9] 차량 스킬 증가량
  


      // MemberFunction
public    float   magnetLength        { get { return m_MagnetLength;       } set { m_MagnetLength = value;     } }
public    float 	crashPenaltyFactor  { get { return m_CrashPenaltyFactor; } set { m_CrashPenaltyFactor = value; } }
public    int   	subOilCount			{ get { return m_SubOilCount;        } set { m_SubOilCount = value;       } }      
public    int     subOilType          { get { return m_SubOilType;         } set { m_SubOilType = value;        } }       
public    int   	limitBumperCount    { get { return m_LimitBumperCount;      } set { m_LimitBumperCount = value;     } }
public    int   	bumperCount         { get { return m_BumperCount;        } set { m_BumperCount = value;       } } 
public    int   	addTotalScoreMin    { get { return m_AddTotalScoreMin;   } set { m_AddTotalScoreMin = value;  } }
public    int   	addTotalScoreMax    { get { return m_AddTotalScoreMax;   } set { m_AddTotalScoreMax = value;  } }
public float goldGainFactor           { get{ return m_GoldGainFactor;    }set { m_GoldGainFactor = value; } }
public int addSkillLevel        { get{ return m_AddSkillLevel;    }set { m_AddSkillLevel = value; } }

}
/// <summary>
/// One driver slot: whether it is filled, which driver it holds, and whether that driver is
/// equipped.
/// </summary>
public class RandomDriverData
{
  private     bool    m_IsHave;				    // 해당 슬롯에 정보가 설정돼 있는지?
  private     bool    m_IsAttached;			    // 장착돼 있는지 정보
  private     DriverData    m_Driverdata;               // SecondDriverData 정보


  // MemberFunction
public    DriverData  driverData     { get{ return m_Driverdata;    } }
public    bool   	isHave    { get{ return m_IsHave;      } }
public    bool   	isAttached { get{ return m_IsAttached;  } }


/// <summary>
/// Marks the slot as filled; Clear is the only way to empty it again.
/// </summary>
public    void  Init(DriverData driverdata, bool isAttached = false)
{
  m_IsHave = true;       
  m_Driverdata = driverdata;   
  m_IsAttached = isAttached;   
}

public    void  Attach(bool isAttached)  
{ 
  m_IsAttached = isAttached;   
}

/// <summary>
/// Resets all three fields, so isHave false always pairs with a null driver.
/// </summary>
public    void  Clear()  
{
  m_IsHave = false;        
  m_Driverdata = null; 
  m_IsAttached = false;    
} 

}

public class DriverEquipSlot
{
    /// <summary>
    /// Reads the state of the first two slot types by their enum names and pushes each into the
    /// shared slot info.
    /// </summary>
    public bool Build(JSONObject jsObject, long driverNo)
    {
        for (int i = 0; i < 2; ++i)
        {
            EquipSlotDefines.eSlotType eSlotType = (EquipSlotDefines.eSlotType)i;
            string strSlotType = eSlotType.ToString();
            string strSlotState = jsObject.GetString(strSlotType);
            PlayerDataBase.driverEquipSlotInfo.SetCurEquipSlot(eSlotType,EquipSlotDefines.GetSlotState(strSlotState));
            PlayerDataBase.driverEquipSlotInfo.SetEquipSlot();
            if (PlayerDataBase.driverEquipSlotInfo.GetCurEquipSlot(eSlotType) == EquipSlotDefines.eSlotState.MaxCount)
            {
                continue;
            }
        }
        return true;
    }
}
