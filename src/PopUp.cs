/*
 * Shows a single message popup with up to four buttons and reports the choice by SendMessage to a
 * target object or through a response handle. The static Create overloads release any tracked
 * popup, instantiate the prefab under the Popup-tagged parent, register it with GameCore, store
 * the text key and arguments and set up the buttons. A phase machine from the base class then
 * drives it: Init fills the label and moves to Process, and a button click sets Release. Only one
 * popup is tracked at a time, in currentPopup.
 */
using UnityEngine;

public class PopUp : PhaseComponent
{
    // ******************** Public Variables ********************
    public GameObject mTarget;			// result delivery target
    public string     mOkMethod;		// call method name when ok click
    public string     mCancelMethod;	// call method name when cancel click

    public string	key;
    /// <summary>
    /// Format arguments for the localized text named by key.
    /// </summary>
    public object[] list;

    public UISysFontLabel	sysFontMentLabel;
    public UILabel			mentLabel;

    public eStyle			style;
    /// <summary>
    /// Indexed by eButtonType, so the array must hold the Ok, Cancel, Done and Question buttons in
    /// that order.
    /// </summary>
    public UIButton[]		button;
    public UISprite[]		buttonBackSprite;

    /// <summary>
    /// Set only by CreateByHandle; when present it receives the result after any SendMessage.
    /// </summary>
    private ResponseHandle.Handle m_ResponseHandle;

    public GameObject popUpObj;

    public int windowSize = 40; // default size
    public int windowPos = -20; // default pos

    public enum eStyle   
    {
        Done,
		OkCancel,
		Exit,
        None,
        YesNo,
        OkQuestion,
        ReBuyCancel,
        VersusMenu,
        Ok,
        GuestLogin,
        AcceptRefuse
    };

    public enum eButtonType 
    {
        Ok,
        Cancel,
        Done,
        Question,

        MAX_COUNT_BUTTON_TYPE
    };

    public enum eButtonStyle
    {
        Orange,
        Blue,
        Green,
        Gray
    };



    // ******************** Private Variables ********************
    private static PopUp currentPopup = null;
    /// <summary>
    /// Returns the most recently created popup, or null after ReleaseObject cleared it.
    /// </summary>
    public static PopUp GetCurrentPopUp()
    {
        return currentPopup;

    }
    // ******************** Unity Function ********************

	protected override void Awake()
	{
		base.Awake();

		// Only the system-font label carries the message; the regular label is hidden here.
		NGUITools.SetActive(sysFontMentLabel.gameObject, true);
		NGUITools.SetActive(mentLabel.gameObject, false);

		m_ResponseHandle = null;
	}

	void Update()
	{
		// Dispatches to the handler for the current phase each frame, so setting phase is how the
		// popup moves between steps.
		phaseProc[(int)phase]();
	}

	public override void Create()
	{
		phase = ePhase.Init;
	}

	public override void Init()
	{
		// The localized text is a format string, so braces in it must match the arguments in list
		// or string.Format throws. Error popups pass no arguments (null).
		string comment = Localization.instance.Get(key);
		comment = string.Format( comment, list ?? new object[0] );
		
		sysFontMentLabel.Text = comment;
		
		SetWindowSize();

		phase = ePhase.Process;
	}

	private void SetWindowSize()
	{
	}

	public override void Process()
	{
	}

	public override void Clear()
	{
	}

	public override void Release()
	{
		// Hands the object back to GameCore, which has tracked it since Create.
		CRSystem.GameCore.Release( gameObject );
	}

	// ******************** Function ********************

	// need auto release
	public static PopUp Create( eStyle type, GameObject target, string ok, string cancel, string commentKey, params object[] param)
	{
		// Closing the previous popup first keeps currentPopup pointing at a single open popup.
		ReleaseObject();
		GameObject res = Instantiate( Resources.Load( "UI/Prefabs/popup" ) ) as GameObject;

		GameObject parent = GameObject.FindGameObjectWithTag( "Popup" );
		// Without a Popup-tagged object the popup stays at the scene root with the prefab's own
		// transform; with one, it sits at z -300 in the Game scene and -430 elsewhere.
		if( parent != null )
		{
			res.transform.parent = parent.transform;
			if(Application.loadedLevelName == "Game")
				res.transform.localPosition = new Vector3( 0, 0, -189-111 );
			else
				res.transform.localPosition = new Vector3( 0, 0, -189-241 );
			res.transform.localRotation = Quaternion.identity;
			res.transform.localScale = Vector3.one;
		}

		PopUp popup = res.GetComponent<PopUp>();
		CRSystem.GameCore.AddGameObject( res );


		popup.key = commentKey;
		popup.list = param;

		popup.mTarget = target;
		popup.mOkMethod = ok;
		popup.mCancelMethod = cancel;
		// SetType runs immediately, so button visibility and labels are set before the first
		// Update.
		popup.SetType( type );
		currentPopup  = popup;
		return popup;
	}

	public static PopUp Create(Vector3 transform, eStyle type, GameObject target, string ok, string cancel, string commentKey, params object[] param)
	{
		PopUp popup = PopUp.Create( type, target, ok, cancel, commentKey, param );
		
		// Applied after the base overload, so it overrides the scene-dependent z offset.
		popup.transform.localPosition = transform;

		return popup;
	}

	
	// 버튼색 추가
	// need auto release
	public static PopUp Create( eStyle type, eButtonStyle buttonStyle, GameObject target, string ok, string cancel, string commentKey, params object[] param)
	{
		PopUp popup = PopUp.Create( type, target, ok, cancel, commentKey, param );

		// Every back sprite gets the same sprite name; the style does not vary per button.
		switch( buttonStyle )
		{
		case eButtonStyle.Blue:
			for(int i = 0; i < popup.buttonBackSprite.Length; i++)
			{
				popup.buttonBackSprite[i].spriteName = "BTMyCar0_blue";
			}
			break;
		case eButtonStyle.Gray:
			for(int i = 0; i < popup.buttonBackSprite.Length; i++)
			{
				popup.buttonBackSprite[i].spriteName = "BTMyCar0_grey";
			}
			break;
		case eButtonStyle.Orange:
			for(int i = 0; i < popup.buttonBackSprite.Length; i++)
			{
				popup.buttonBackSprite[i].spriteName = "BTMyCar0";
			}
			break;

		case eButtonStyle.Green:
			for(int i = 0; i < popup.buttonBackSprite.Length; i++)
			{
				popup.buttonBackSprite[i].spriteName = "BTMyCar0_green";
			}
			break;
		default:
			break;
		}

		return popup;
	}
	
    // need auto release
    public static PopUp Create(eStyle type, eRange range, GameObject target, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popup = PopUp.Create( type, target, ok, cancel, commentKey, param );

        UIWidget.Pivot EssentialPivot = popup.sysFontMentLabel.pivot;

		switch (range)
		{
		    case eRange.Right:
			EssentialPivot = UIWidget.Pivot.Right;
			break;
		case eRange.Left:
			EssentialPivot = UIWidget.Pivot.Left;
			break;
		case eRange.BottomRight:
			EssentialPivot = UIWidget.Pivot.BottomRight;
			break;
		case eRange.BottomLeft:
			EssentialPivot = UIWidget.Pivot.BottomLeft;
			break;
		case eRange.TopLeft:
			EssentialPivot = UIWidget.Pivot.TopLeft;
			break;
		case eRange.TopRight:
			EssentialPivot = UIWidget.Pivot.TopRight;
			break;
		case eRange.Center:
			EssentialPivot = UIWidget.Pivot.Center;
			break;
		case eRange.Bottom:
			EssentialPivot = UIWidget.Pivot.Bottom;
			break;
		default:
			break;
		}

        return popup;
    }
    public static PopUp CreateByHandle( eStyle type, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        return CreateByHandle( type, eRange.Center, handle, ok, cancel, commentKey, param );
    }
    public static PopUp CreateByHandle(eStyle type, eRange range, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        // Passes no target, so only the handle receives the result.
        PopUp popup = PopUp.Create(type, range, null, ok, cancel, commentKey, param);
        popup.m_ResponseHandle = handle;

        popup.ReRangeNow(range);
        
        return popup;
    }

    public static PopUp CreateByHandle(Vector3 transform, eStyle type, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popup = PopUp.CreateByHandle(type, handle, ok, cancel, commentKey, param);
        
        popup.transform.localPosition = transform;

        return popup;
    }

    public static PopUp CreateByHandle(Vector3 transform, eRange range, eStyle type, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popup = PopUp.CreateByHandle(type, range, handle, ok, cancel, commentKey, param);
        
        popup.transform.localPosition = transform;

        return popup;
    }

    public void    ReRangeNow(eRange range)
    {

        // Starts from the label's current pivot, so a range with no case here, TopLeft or
        // TopRight, leaves the pivot unchanged.
        UIWidget.Pivot EssentialPivot = sysFontMentLabel.pivot;
        switch (range)
        {
            case eRange.Right:
			EssentialPivot = UIWidget.Pivot.Right;
			break;
		case eRange.Left:
			EssentialPivot = UIWidget.Pivot.Left;
			break;
		case eRange.BottomRight:
			EssentialPivot = UIWidget.Pivot.BottomRight;
			break;
		case eRange.BottomLeft:
			EssentialPivot = UIWidget.Pivot.BottomLeft;
			break;
		case eRange.Center:
			EssentialPivot = UIWidget.Pivot.Center;
			break;
		case eRange.Bottom:
			EssentialPivot = UIWidget.Pivot.Bottom;
			break;
        }
        sysFontMentLabel.pivot = EssentialPivot;
    }

    public enum eRange
    {
        Left,
		Right,
		BottomLeft,
		BottomRight,
		TopLeft,
		TopRight,
		Center,
		Bottom,
	}

	/// <summary>
	/// Releases the tracked popup through GameCore and clears currentPopup; nothing happens when
	/// none is tracked or it has already reached its Release phase.
	/// </summary>
	public static void ReleaseObject()
	{
		if( currentPopup == null )
		{
			return;
		}

		if( currentPopup.phase == ePhase.Release )
		{
			return;
		}
		
		CRSystem.GameCore.Release( currentPopup.gameObject );
		currentPopup = null;
	}

    public static void SetTransform(Vector3 popTransform)
    {
        // Requires a tracked popup; currentPopup must not be null.
        PopUp.currentPopup.gameObject.transform.localPosition = popTransform;
    }

    // ******************** Private Function ********************

    // set button type
	private void SetType(eStyle type)
	{
        // All buttons are hidden first, so each style shows only the buttons it names; styles
        // without a case, such as Exit, and None show none.
        UnVisibleButton();

		switch( type )
		{
		    case eStyle.Done:
                VisibleButton( eButtonType.Done, true, "Ok" );
			break;
		case eStyle.OkCancel:
			VisibleButton( eButtonType.Ok, true, "Ok" );
			VisibleButton( eButtonType.Cancel, true, "Cancel" );
			break;
		case eStyle.None:
			break;

		case eStyle.YesNo:
			VisibleButton( eButtonType.Ok, true, "Yes" );
			VisibleButton( eButtonType.Cancel, true, "No" );
			break;

		case eStyle.OkQuestion:
			VisibleButton( eButtonType.Ok, true, "Ok" );
			VisibleButton( eButtonType.Question, true, "Question" );
			break;

		case eStyle.ReBuyCancel:
			VisibleButton( eButtonType.Ok, true, "ReBuyToolBox" );
			VisibleButton( eButtonType.Cancel, true, "Cancel" );
			break;

		case eStyle.VersusMenu:
			VisibleButton( eButtonType.Done, true, "VersusPopupButton" );
			break;

		case eStyle.Ok:
			VisibleButton( eButtonType.Done, true, "MessageOkBtn" );
			break;

        case eStyle.GuestLogin:
            VisibleButton(eButtonType.Ok, true, "Join");
            VisibleButton( eButtonType.Cancel, true, "After" );
            break;

		case eStyle.AcceptRefuse:
			VisibleButton(eButtonType.Ok, true, "Accept_Btn");
			VisibleButton(eButtonType.Cancel, true, "Refuse_Btn");
			break;
		}
        
	}
    private void UnVisibleButton()
    {
        foreach (UIButton btn in button)
        {
            NGUITools.SetActive(btn.gameObject, false);
        }
    }
    // set button visibility
	private void VisibleButton(eButtonType type, bool flag, string stringKey)
	{
		// The label text is a localization key looked up here; a button without a child label is
		// only shown or hidden.
		NGUITools.SetActive( button[(int)type].gameObject, flag );
		UILabel label = button[(int)type].GetComponentInChildren<UILabel>();

		if( label != null )
		{
			label.text = Localization.instance.Get(stringKey);
		}
	}

	// ok button call back function
	private void OnOkClick()
	{
		// DontRequireReceiver means a target without the named method is ignored instead of
		// logging an error.
		if( mTarget != null && !string.IsNullOrEmpty( mOkMethod ) )
		{
			mTarget.SendMessage( mOkMethod, SendMessageOptions.DontRequireReceiver );
		}

		if (m_ResponseHandle != null)
		{
			// The handle gets a success result whose message is the ok method name, so the caller
			// tells ok from cancel by that string rather than by success or failure.
			ResponseResult _Result = new ResponseResult();

			PopupResultData _data = new PopupResultData();
			_data.message = mOkMethod;

			_Result.InitSuccess(_data);

			m_ResponseHandle(_Result);
		}

		// Moving to Release also makes a later ReleaseObject call skip this popup.
		phase = ePhase.Release;
	}

	// cancel button call back function
	private void OnCancelClick()
	{
		if( mTarget != null && !string.IsNullOrEmpty( mCancelMethod ) )
		{
			mTarget.SendMessage( mCancelMethod, SendMessageOptions.DontRequireReceiver );
		}

		if (m_ResponseHandle != null)
		{
			ResponseResult _Result = new ResponseResult();

			PopupResultData _data = new PopupResultData();
			_data.message = mCancelMethod;

			_Result.InitSuccess(_data);

			m_ResponseHandle(_Result);
		}

		phase = ePhase.Release;
	}

	public void SetLabelSize( float x, float y)
	{
		if( sysFontMentLabel != null )
		{
			// Scales the label's transform rather than its font, keeping z at 1.
			sysFontMentLabel.transform.localScale = new Vector3( x,y, 1f);
		}
	}

	/// <summary>
	/// Counts lines as newline characters plus one, e.g. "a\nb" gives 2 and an empty text gives 1.
	/// </summary>
	private int GetLineNum()
	{
		// start from one
		int result = 1;
		char newLine = '\n';
		
		for(int i = 0; i < sysFontMentLabel.Text.Length; i++)
		{
			if(sysFontMentLabel.Text[i] == newLine)
			{
				result++;
			}
		}
		
		return result;
	}

	public static void Show_AlreadyHaveGotYaCar()
	{
		// Empty method names make the click handlers skip SendMessage, so this popup only closes.
		PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "GotYaPopMessage" );

	}
}
