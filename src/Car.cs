/*
 * Base for racing vehicles. Lane, speed, HP and boss tuning values live in crypto wrapper fields
 * and are exposed through plain properties, alongside a static list of cars, collider bounds
 * access and particle helpers. The three ClashProc overloads funnel into the three-argument one,
 * which subclasses override; the four-argument one then also runs the destroy event hook.
 * ResetCryptoValue rebuilds only the lane, speed and bumper wrappers plus the static oil default.
 */
using UnityEngine;
using System.Collections;

public class Car : MonoBehaviour
{
	public static	ArrayList	carList = new ArrayList();
	
	public	BaseData		baseData;
	public	AudioSource		skidSound;
	public	AudioSource		crashSound;

	protected Collider		mCollider;

	public enum eType
	{
		Player	,
		Enemy	,
		Item
	}
	public eType			type;
	
	public	Transform		            mTrans;
	
	// 충돌 상태 플래그
	public enum eClashState
	{
		None = 0,
		Front,
		Back,
		Left,
		Right,
		Edge,
		Nitro,
		Boom,
		Big,
		HurdleClash,
		AccidentEnemy,
		BladeWheel,
		Beam,
		Bomb,
	}

	public enum eDestoryEvent
	{
		None = 0,
		Bumper,
		Pushing,
		Jump,
		Nitro,
	}

	
	protected	IntCrypto		_mLine				= new IntCrypto();
	protected	IntCrypto		_targetLine			= new IntCrypto();
	protected	FloatCrypto    	_speed				= new FloatCrypto();
	protected	FloatCrypto	    _targetSpeed		= new FloatCrypto();
	protected	BoolCrypto		_skipBumbper		= new BoolCrypto( false );

				FloatCrypto 	_CarHP				= new FloatCrypto(100.0f);
				FloatCrypto 	_TotalHP			= new FloatCrypto(100.0f);

				IntCrypto		_BossIndex			= new IntCrypto(0);
				IntCrypto		_BossLevel			= new IntCrypto(1);
	protected	FloatCrypto		_BossSpeed			= new FloatCrypto(430.0f);
	protected	FloatCrypto		_BossTimeLimit		= new FloatCrypto(90.0f);
	protected	FloatCrypto		_BossRunwaySpeed	= new FloatCrypto(500.0f);

	protected	FloatCrypto		_ParabolaSpeed		= new FloatCrypto(3.16f);
	protected	FloatCrypto		_Gravity			= new FloatCrypto(9.8f);
	protected	FloatCrypto		_ParabolaHalf		= new FloatCrypto(0.5f);

	protected int mLine {
		get{ return _mLine.Get();}
		set{ _mLine.Set(value);}
	}

	
	public int targetLine {
		get{ return _targetLine.Get();}
		// Lanes run from -2 to +2, and assigned targets are clamped, so 5 becomes 2 and -9 becomes
		// -2. The current lane is not clamped here.
		set{ _targetLine.Set(Mathf.Clamp(value,-2,+2));}
	}
		
	public int currentLine {
		get{ return mLine; }
	}

	public float speed {
		get{ return _speed.Get();}
		set{ _speed.Set(value);}
	}
	
	/// <summary>
	/// Unlike defaultOil, this static is a plain writable float.
	/// </summary>
	public static float defaultSpeed = 80.0f;
	
	static FloatCrypto _defaultOil = new FloatCrypto(40.0f);
	public static float defaultOil {get{ return _defaultOil.Get(); } }
	
	protected float targetSpeed {
		get{ return _targetSpeed.Get();}
		set{ _targetSpeed.Set(value);}
	}

	public bool skipBumper {
		get { return _skipBumbper.Get(); }
		set { _skipBumbper.Set(value); }
	}

	public float carHP
	{
		get{return _CarHP.Get();}
		set{_CarHP.Set(value);}
	}

	public float totalHP
  	{
    	get{return _TotalHP.Get();}
    	set{_TotalHP.Set(value);}
  	}

	public int bossIndex
	{
		get {return _BossIndex.Get();}
		set {_BossIndex.Set(value);}
	}

  	public int bossLevel
  	{
    	get {return _BossLevel.Get();}
    	set {_BossLevel.Set(value);}
  	}

  	public float bossSpeed
  	{
    	get {return _BossSpeed.Get();}
    	set {_BossSpeed.Set(value);}
  	}

  	public float bossTimeLimit
  	{
    	get {return _BossTimeLimit.Get();}
    	set {_BossTimeLimit.Set(value);}
  	}

  	public float bossRunwaySpeed
  	{
    	get {return _BossRunwaySpeed.Get();}
    	set {_BossRunwaySpeed.Set(value);}
  	}

  	public float parabolaSpeed
  	{
    	get {return _ParabolaSpeed.Get();}
    	set {_ParabolaSpeed.Set(value);}
  	}

  	public float gravity
  	{
    	get {return _Gravity.Get();}
    	set {_Gravity.Set(value);}
  	}

  	public float parabolaHalf
 	{
    	get {return _ParabolaHalf.Get();}
    	set {_ParabolaHalf.Set(value);}
  	}

	BoolCrypto _IsAppearBoss = new BoolCrypto( false );
  	public bool	isAppearBoss
	{
		get{ return _IsAppearBoss.Get();}
		set{ _IsAppearBoss.Set(value); }
	}

	/// <summary>
	/// Converts km/h to metres covered this frame, then halves it: at 100 km/h and deltaTime 0.02,
	/// 100 × 0.27778 × 0.5 × 0.02 ≈ 0.278.
	/// </summary>
	public static float CalcSpeedToLength(float speed)
	{
		// 1km/h = 0.27778m/s
		return speed * 0.27778f * 0.5f * Time.deltaTime;
	}

	/// <summary>
	/// HP, boss and parabola wrappers keep their values. Because _defaultOil is static, rebuilding
	/// it here affects every car.
	/// </summary>
	protected void ResetCryptoValue()
	{
		_mLine						= new IntCrypto();
		_targetLine					= new IntCrypto();
		_speed						= new FloatCrypto();
		_defaultOil					= new FloatCrypto(40.0f);
		_targetSpeed				= new FloatCrypto();
		_skipBumbper				= new BoolCrypto(false);
	}

	public virtual Bounds GetBounds()
	{
		// The collider is looked up on the first call and cached. DisableBounds and EnableBounds
		// read mCollider without this lookup, so it must already be set, for example by an earlier
		// GetBounds call.
		if( mCollider == null )
			mCollider			= GetComponentInChildren<Collider>();
		return mCollider.bounds;
	}

	public void DisableBounds()
	{
		mCollider.enabled = false;
	}

	public void EnableBounds()
	{
		mCollider.enabled = true;
	}
	
	public void PlayParticleEffect( ParticleSystem particleEffect, bool isShow )
	{
		if( particleEffect == null )
			return;

		// Includes the given system and every system under it, so one call starts or stops a whole
		// nested effect.
		ParticleSystem[] particleSystems	= particleEffect.GetComponentsInChildren<ParticleSystem>();
		
		if( isShow )
		{	
			for( int i = 0 ; i < particleSystems.Length ; ++i )
			{
				particleSystems[i].Play();
			}
		}
		else
		{
			for( int i = 0 ; i < particleSystems.Length ; ++i )
			{
				particleSystems[i].Stop();
			}
		}
	}

	/// <summary>
	/// Runs after a four-argument ClashProc and does nothing by default.
	/// </summary>
	protected virtual void _OnDestroyEvent( eDestoryEvent _event ){}	

	public virtual void ClashProc(Car dest, float destSpeed)
	{
		ClashProc(dest, destSpeed, eClashState.None);
	}

	public virtual void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
	}

	public virtual void ClashProc(Car dest, float destSpeed, eClashState _state, eDestoryEvent _event)
	{
		// Clash handling runs before the destroy event, so the hook sees the state left by the
		// collision.
		ClashProc(dest, destSpeed, _state);
		_OnDestroyEvent(_event);
	}
}
