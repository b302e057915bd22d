/*
 * Drives a center in-game item button that offers either a nitro or an emergency-oil item for a
 * short window and forwards presses to Player. SetItemCode enables it for three seconds when
 * eej.eeq reports owned stock of the code. SetBuyUseItem enables it as a direct-buy emergency-oil
 * offer, showing the talk box and buy label. Update counts showTime down and disables the button
 * when it runs out. It also copies the main sprite's color onto the other widgets and hides the
 * buy label whenever showTime is zero.
 */
using UnityEngine;
using static CRSystem;

public class CenterItemButton : ActiveItemButton
{
	public UISprite nosSprite;
	public UISprite emergencySprite;
	public UISprite talkBox;
	public UILabel directBuy;
	public UILabel itemCommet;
	/// <summary>
	/// Seconds the button stays enabled; zero means no window is running, and Update only counts
	/// down while the button is enabled and this is positive.
	/// </summary>
	private float showTime;
	/// <summary>
	/// True when the item came from owned stock, false for the direct-buy offer; passed to
	/// PressedEmergencyOilButton on press.
	/// </summary>
	private bool boughtItem;

	protected sealed override void Awake()
	{
		base.Awake();
	}

	protected sealed override void Start()
	{
		base.Start();
		showTime = 0;
	}

	protected sealed override void Update()
	{
		// With showTime 3.0 at 60 fps about 0.0167 is taken each frame, so after roughly 180
		// frames it reaches zero, is clamped there and the button is disabled.
		if ( button.isEnabled && showTime > 0.0f )
		{
			showTime -= Time.deltaTime;
			if ( showTime <= 0.0f )
			{
				showTime = 0.0f;
				button.isEnabled = false;
			}
		}
		
		// 색+ 알파
		foreach ( UIWidget w in widgetList )
		{
			// The tween target is skipped so the button's own color tween is not overwritten.
			if ( button.tweenTarget == w.gameObject )
				continue;
			w.color = mainSprite.color;
		}
		
		// The buy label is made fully transparent whenever showTime is exactly zero, so it is
		// hidden once the window ends or the button is used.
		if( directBuy != null &&  showTime == 0.0f )
		{
			directBuy.color = new Color( 0, 0, 0, 0 );
		}
		else
		{
			directBuy.color = new Color( 0, 0, 0, 1 );
		}
	}

	protected sealed override void OnPressed( GameObject sender )
	{
		// 일단 본다. 타당도 검증 + 판정 처리 : Player
		if ( !Player.instance.isGameStart )
			return;
		
		if ( type == eItemCode.Nos )
		{
			Player.instance.PressedNitroOfStartButton();
			// Disabling the button and zeroing showTime after a press allows only one use per
			// window.
			button.isEnabled = false;
			showTime = 0;
		}
		else if ( type == eItemCode.Emergency )
		{
			Player.instance.PressedEmergencyOilButton( boughtItem );
			button.isEnabled = false;
			showTime = 0;
		}
	}

	public void SetItemCode( eItemCode code )
	{
		talkBox.enabled = false;
		directBuy.enabled = false;
		
		itemCommet.text = Localization.instance.Get("GamePlayItemComment");
		
		if ( code == eItemCode.Nos )
		{
			nosSprite.enabled = true;
			emergencySprite.enabled = false;
		}
		else if ( code == eItemCode.Emergency )
		{
			nosSprite.enabled = false;
			emergencySprite.enabled = true;
		}
		else
		{
			// Any code other than Nos or Emergency disables the button and leaves type unchanged.
			button.isEnabled = false;
			showTime = 0;
			return;
		}
		
		type = code;
		
		int ownedItemCount = 0;
		
		if( eej.eeq != null )
		{
			ownedItemCount = eej.eeq.GetItemCount(type); // 보유했던 아이템
		}
		else
		{
			ownedItemCount = 0;
		}
		
		if(ownedItemCount > 0)
		{
			button.isEnabled = true;
			showTime = 3.0f;
			boughtItem = true;
		}
		else
		{
			button.isEnabled = false;
			showTime = 0;
		}
	}

	public void SetBuyUseItem( eItemCode code ) // 현재는 기름 보충밖에 없다.
	{
		if ( code == eItemCode.Emergency ) // nos는 없다.
		{
			button.isEnabled = true;
			nosSprite.enabled = false;
			emergencySprite.enabled = true;
			
			talkBox.enabled = true;
			directBuy.enabled = true;
		
			itemCommet.text = Localization.instance.Get("BuySubOil");
		}
		else
		{
			button.isEnabled = false;
			showTime = 0;
			return;
		}
		
		type = code;
		
		// The buy offer gets the same three-second window, but boughtItem is false because the
		// item is not owned.
		showTime = 3.0f;
		boughtItem = false;
	}

	public void UnVisible()
	{
		showTime = 0;
		button.isEnabled = false;
	}

	public float ShowTime()
	{
		return showTime;
	}
}
