/*
 * Moves a distance marker toward the camera by the player's per-frame move length. Once its z
 * reaches -10 and m_meter is positive, SetMeter relabels the marker and places it ahead again.
 */
using UnityEngine;

//미터표시
public class ShowMeter : MonoBehaviour {
	public GameObject[] numbers;
	private int meter;
	private Transform mTrans;
	
	void Awake()
	{
		mTrans = transform;
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
		
		Player player = Player.instance;
		if( mTrans.localPosition.z <= -10.0f){
			if( player.m_meter > 0){
				SetMeter();
			}
			return;
		}
		
		Vector3 vpos = mTrans.localPosition;
		vpos.z -= player.moveLength;
		mTrans.localPosition = vpos;
	}
	
	//500 단위로 해상도 리셋
	public void SetMeter( ){
		meter += 500;
		int level = ( int )( meter * 2 );
		int i = 0;
		// The || i == 0 term guarantees at least one digit is drawn. Digits are filled least
		// significant first: meter 500 gives level 1000, so numbers[0..3] show 0, 0, 0, 1. An
		// m_meter of 1230 then puts the marker at z 270.
		for(; level != 0 && i < numbers.Length || i == 0; i++){
			int value = level % 10;
			level /= 10;
			Texture tex = Resources.Load("RoadMark/MeterRoad"+value, typeof(Texture)) as Texture;
			NGUITools.SetActiveSelf(numbers[i], true);
			numbers[i].renderer.material.mainTexture = tex;
    	}
		for(; i < numbers.Length; i++){
			NGUITools.SetActiveSelf(numbers[i], false);
		}
		Player player = Player.instance;
		mTrans.localPosition = new Vector3(0.0f, 0.1f, 500.0f - player.m_meter % 500.0f);
	}
}
