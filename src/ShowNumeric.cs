using UnityEngine;

//숫자를 표시하는 스프라이트들 공통클래스

public class ShowNumeric : MonoBehaviour {
    private UILabel mLabel;

    /// <summary>
    /// Gets the UILabel lazily, so subclasses can use it before Awake order is known.
    /// </summary>
    protected UILabel label{
    	get {
    		if( mLabel == null ){
    			mLabel = GetComponent<UILabel>();
    		}
    		return mLabel;
    	}
    }
	void Start()
    {
    	ProcessNumber();
    }
	
	// Update is called once per frame
	void Update () 
    {
		ProcessNumber();
	}
	
	/// <summary>
	/// Called on Start and on every frame; subclasses put their number formatting here.
	/// </summary>
	protected virtual void ProcessNumber()
	{
	}
	
}
