/*
 * Scrolls the background by recycling pre-instantiated map pieces. Start creates the ground
 * particle effects, then CreateMap picks a random name for the first theme and loads every
 * numbered piece of every theme as inactive children. It then takes two pieces of the selected
 * theme as current and next. SetScroll moves both pieces toward negative z and drives the
 * particles from the speed, while Update swaps the pieces when the next one passes z 0 and fetches
 * another from the list in a loop. A sub map placed behind is hidden once the game starts.
 */
using UnityEngine;
using System;
using System.Collections;

using NGUI_InternalObjectController;


public class TimeAttackBackground : MonoBehaviour
{
	public GameObject mapAttachedObject;
	public GameObject m_StartLineObject;
	
	public static readonly float lineSpace = 1.8f;
	
	private GameObject currentMap;
	private GameObject nextMap;
	private GameObject m_SubMap;

	private GameObject birdEffecf;
	/// <summary>
	/// Both entries stay null on Low quality, and SetScroll skips the particles on Low as well.
	/// </summary>
	private ParticleEmitter[] groundEffect = new ParticleEmitter[2];
	public GameObject GetCurrentMap()
	{
		return currentMap;
	}
	
	public ParticleEmitter[] groundParticle
	{
		get {
			return groundEffect;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// The order matters: CreateEffect creates the bird effect that GetNextMap uses, and
		// CreateMap sets the theme name that CreateSubMap reads.
		CreateEffect();
		CreateMap();		
		CreateSubMap();
	}
	
	public void CreateMap()
	{
		// The random name must be set before loading, because the load paths are built from
		// themeName.
		SetRandomMapName();
		
		SetMapResources();
		
		mapList = mapThemeOrder[selectMapTheme].mapRes;
		
		// GetNextMap puts each piece at z 100; current is then moved to 0, so next starts 100
		// ahead.
		currentMap = GetNextMap();
		nextMap = GetNextMap();
		currentMap.transform.localPosition = Vector3.zero;
		m_StartLineObject.transform.Translate(new Vector3(0f,0f, 5f));
	}
	
	private void CreateEffect()
	{
		if(CRSystem.g_Instance.g_data.IsQuality(PlayOption.eQuality.Low) == false)
		{
			if(CRSystem.g_Instance.g_data.playLevel == CRSystem.ePlayLevel.StageMode)
			{
				birdEffecf = Instantiate(Resources.Load("_Arts/effect_FX/BirdEffect")) as GameObject;	
				
				GOStatic.SetParent(birdEffecf, gameObject);
				NGUITools.SetActive(birdEffecf, false);
					
			}
			
			for(int i = 0 ; i < groundEffect.Length ; i++) 
			{
				var ground = Instantiate(Resources.Load("_Arts/effect_FX/ground_speed_00")) as GameObject;
				groundEffect[i] = ground.GetComponent<ParticleEmitter>();
				GOStatic.SetParent(ground, gameObject);
								
			}

			groundEffect[0].transform.localPosition = new Vector3(-5.8f, 1.8f, 0);
			groundEffect[1].transform.localPosition = new Vector3(5.8f, 1.8f, 0);
		}
	}
	
	private void CreateSubMap()
	{
		// The sub map is piece 02 of the first theme, e.g. beach02, or beach02_LOW on Low quality,
		// loaded from the asset bundle.
		string prefix = string.Format("{0}{1:D2}", mapThemeOrder[0].themeName, 2);
		if (CRSystem.g_Instance.g_data.IsQuality(PlayOption.eQuality.Low)) {
			prefix += "_LOW";
		}
		var go = AssetBundleManager.instance.GetResourceGameObject(mapThemeOrder[0].themeName, prefix);
		m_SubMap = Instantiate(go) as GameObject;
		GOStatic.SetParent(m_SubMap, mapAttachedObject);
		m_SubMap.name = "SubMap";
		m_SubMap.transform.localPosition = new Vector3(0, 0, -100);
	}
	
	void Update()
	{   	
		// Pausing or a tutorial stops both the swapping and the sub-map check.
		if(Player.instance.isPause || Player.instance.isTutorial){
		    return;
		}
	
		var transform = nextMap.transform;
		var pos = transform.localPosition;
		// Swapping happens once SetScroll has moved the next piece past z 0: the old current is
		// hidden, next becomes current, and a new piece is fetched.
		if(pos.z < 0)
		{
			// While the player's m_DontDestroyObj is set, the swap is postponed to a later frame.
			if(Player.instance.m_DontDestroyObj)
				return;
				
			NGUITools.SetActive(currentMap, false);
			currentMap = nextMap;
			nextMap = GetNextMap();
			
			var old = pos.z;
			// pos.z is negative here and is doubled; an overshoot to -2 gives -4, translating the
			// new piece from 100 to 96.
			pos.z += old;
			
			nextMap.transform.Translate(pos);	
		}
		
		
		if(Player.instance.isGameStart == true) 
		{
			// The active check keeps SetActive from being called every frame once the sub map is
			// hidden.
			if(NGUITools.GetActive(m_SubMap) == true){
				NGUITools.SetActive(m_SubMap, false);
			}
		}
		
		
	}
	
	[Serializable]
	public class MapThemeData
	{
		public string themeName;
		public int loopCount;
		/// <summary>
		/// SetMapResources fills this list with the instantiated pieces in number order, and
		/// mapList refers to the selected theme's list.
		/// </summary>
		public ArrayList mapRes = new ArrayList();
	}
		
	/// <summary>
	/// SetRandomMapName casts a CustomRandom.Range(0, 5) result to this enum and uses its name as
	/// the theme name.
	/// </summary>
	public enum eTypeMapName
	{
		beach = 0,
		aqua,
		sand,
		bridge,
		city,
	}

	public MapThemeData[] mapThemeOrder;
	/// <summary>
	/// This counts the pieces handed out; GetNextMap wraps it with a modulo, and PlayBirdEffect
	/// reads it.
	/// </summary>
	private int mapLoopIndex                = 0;
	private int selectMapTheme              = 0;
	private ArrayList mapList;
	
	
	private GameObject GetNextMap()
	{
		// Pieces cycle in order, so with three pieces the indices go 0, 1, 2, 0; the theme must
		// hold at least one piece.
		var go = mapList[mapLoopIndex % mapList.Count] as GameObject;
		NGUITools.SetActive(go, true);
		
		var transform = go.transform;
		var localPos = transform.localPosition;
		localPos.x = 0;
		localPos.y = 0;
		localPos.z = 100;
		transform.localPosition = localPos;
	
		// The count rises after each fetch, so PlayBirdEffect sees 1 after the first piece and 2
		// after the second.
		mapLoopIndex++;
		
		PlayBirdEffect();
		
		return go;
	}
	
	// 現在の移動距離を更新する
	public void SetScroll(float _scroll, float _speed)
	{
		if(currentMap != null)
		{
			currentMap.transform.Translate(new Vector3(0, 0, -_scroll));
		}
		if(nextMap != null)
		{
			nextMap.transform.Translate(new Vector3(0, 0, -_scroll));	
		}	
	
		if(CRSystem.g_Instance.g_data.IsQuality(PlayOption.eQuality.Low) == false)
		{
			if(groundParticle[0] != null)
			{
				groundParticle[0].localVelocity	= new Vector3(0, 0, -(_speed * 0.5f));
				// Emission grows by 0.03 per unit of speed above Car.defaultSpeed and is 0 at or
				// below it; 100 above gives a minimum of 3 and a maximum of 3.6.
				groundParticle[0].minEmission = Mathf.Max(_speed - Car.defaultSpeed, 0) * 0.03f;
				groundParticle[0].maxEmission = groundParticle[0].minEmission * 1.2f;
			}	

			if(groundParticle[1] != null)
			{
				// The right emitter copies the left one's values, so it relies on
				// groundParticle[0] being set.
				groundParticle[1].localVelocity	= groundParticle[0].localVelocity;
				groundParticle[1].minEmission = groundParticle[0].minEmission;
				groundParticle[1].maxEmission = groundParticle[0].maxEmission;
			}				
			
		}
	}
	
	//テーマの読み込み
	private void SetMapResources()
	{	
		for(int p = 0  ; p < mapThemeOrder.Length ; p++)
		{
		    int i = 1;
		    while(true) 
		    {
		        // Pieces are numbered from 01, as in Map/Normal/beach/beach01, and the first
		        // number that fails to load ends the theme.
		        var res = ResourceByOption.Load(string.Format("Map/Normal/{0}/{0}{1:D2}", mapThemeOrder[p].themeName, i)) as GameObject;
		        
				if(res != null)
				{
					var go = Instantiate(res) as GameObject;
					GOStatic.SetParent(go, mapAttachedObject);
					go.isStatic = true;
					
					// A piece whose instantiated name contains sand is tagged Sand; every other
					// piece is tagged Asphalt.
					if(go.name.IndexOf("sand") >= 0)
					{
						go.tag = "Sand";
					}
					else 
					{
						go.tag = "Asphalt";
					}
					
					
					mapThemeOrder[p].mapRes.Add(go);
					NGUITools.SetActive(go, false);
				}
				else 
				{
					break;
				}
		        
		        i++;
		    }
		}
		
		//動的にロードしてったので一度アンロード実行
		Resources.UnloadUnusedAssets();
	}


	private void PlayBirdEffect()
	{
		if(birdEffecf == null) {
			return;
		}
		
		// Birds play only on the second fetch in a beach theme. The next fetch destroys the
		// effect, and later calls return at the null check.
		if(mapLoopIndex == 2 && mapThemeOrder[selectMapTheme].themeName == "beach") {
			NGUITools.SetActive(birdEffecf, true);
			
			var birdAnims = birdEffecf.GetComponentsInChildren<Animation>();
			foreach(Animation anim in birdAnims) {
				anim.Play();
			}
		}
		else if(mapLoopIndex > 2) {
			DestroyImmediate(birdEffecf);
		}
	}
	
	//マップテーマをランダムに選択
	private void SetRandomMapName()
	{		
		int ran = CustomRandom.Range(0, 5);
		mapThemeOrder[0].themeName = ((eTypeMapName)ran).ToString();
	}
}
