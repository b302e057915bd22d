using UnityEngine;

// 차량구매창에 표시되는 클래스업/Sale 정보.
public class MyCarHouseSaleMark : MonoBehaviour {

	//라벨에 쓰이는 인덱스..
	public enum eMarkLabel
	{
		msgCodeLabel = 0,
		prevValueLabel, //이전값.
		saleValueLabel, //할인된값.
		salePercentageLabel, //퍼센트.
		count,
	}

	//프라이스에 명시되는 코스트 아이콘..
	public enum CostSpriteType
	{
		Gold = 0,   //기본 골드...
		Trophy,     //트로피 할인 이벤트..
		MaxCount,   //카운트..
	}
	
	
	//이벤트 상태..
	public enum eEventState
	{
		event_ClassUp = 0,      //class_up
		event_DiscountCar,      //sale_event
		event_GotyaDiscount,	//gottya_event
		count,
	}

	// 프리팹에 설정된 인덱스.
	public UILabel[]  MarkLabel;
	public UISprite[] CostSprite = new UISprite[(int)CostSpriteType.MaxCount];
	
	public void Set( eEventState eventState, int PrevValue, int SaleValue, int SalePercentage )
	{
		string msgCode;
		if( eEventState.event_ClassUp == eventState ){
			msgCode = string.Format( Localization.instance.Get("SaleEvent_ClassUp_Title") );
		}
		else if( eEventState.event_DiscountCar == eventState ) {
			msgCode = string.Format( Localization.instance.Get("SaleEvent_SaleMessage") );
		}
		else{
			msgCode = string.Format( Localization.instance.Get("SaleEvent_GotyaMessage") );
		}
		
		// Label and sprite slots are indexed by enum value, so the prefab order must match
		// eMarkLabel and CostSpriteType.
		MarkLabel[ (int)eMarkLabel.msgCodeLabel ].text   = msgCode;
		MarkLabel[ (int)eMarkLabel.prevValueLabel ].text = PrevValue.ToString();
		MarkLabel[ (int)eMarkLabel.saleValueLabel ].text = SaleValue.ToString();
		MarkLabel[ (int)eMarkLabel.salePercentageLabel ].text = SalePercentage.ToString();

		//프라이스에 명시되는 코스트 아이콘..
		string strCostSprite = null;

		// Both cost sprites get the same name: a trophy for sale events and the repair icon for
		// class-up.
		if( eEventState.event_DiscountCar == eventState || eEventState.event_GotyaDiscount == eventState ){
			//세일 이벤트는 트로피.
			strCostSprite = "PTTrophy";
		}
		else if( eEventState.event_ClassUp == eventState ) {
			//클래스업 이벤트는 수리아이콘.
			strCostSprite = "PTAddIcon2_02";
		}

		CostSprite[ (int)CostSpriteType.Gold ].spriteName    = strCostSprite;
		CostSprite[ (int)CostSpriteType.Trophy ].spriteName  = strCostSprite;
	}
	
	//가시성 설정.
	public void SetVisible( bool visible ) {	
		NGUITools.SetActive(this.gameObject, visible);
	}
}
