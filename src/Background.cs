/*
 * Builds and scrolls an endless road from two map segments. At start it picks a map type and loads
 * every numbered segment of each theme, plus the tunnel segments, as inactive children. SetScroll
 * moves both segments toward negative z; once the next one passes zero, Update retires the current
 * one and fetches a new one at z 100. NextMapTheme switches to the tunnel list, and when that runs
 * out GetNextMap moves on to the following theme.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System;

public class Background : MonoBehaviour
{
    public static readonly float	lineSpace = 1.8f;

    public		GameObject	mapAttachedObject;
    private MapDataBase.MapType curMapType;
    private	GameObject			currentMap;
    private	GameObject			nextMap;
    private MapThemeData[]      mapThemeOrder;
    private int                 mapLoopIndex;
    private int                 selectMapTheme;
    private ArrayList           mapList;

    private string[]            tunnelMapName;
    private ArrayList           tunnelMapRes;
    public bool                 isTunnel;

    private GameObject          birdEffecf;
    private ParticleEmitter[]   groundEffect = new ParticleEmitter[2];

    /// <summary>
    /// Indexed by the map type's integer value, so it needs an entry for each value CreateMap can
    /// pick; each {0} is filled with a theme or tunnel name.
    /// </summary>
    private string[] mapURLStr =
    {
        "Map/Normal/{0}/{0}",
        "Map/Greece/{0}/{0}",
        "Map/Big/{0}/{0}",
    };

    public GameObject GetCurrentMap()
    {
        return currentMap;
    }

    public ParticleEmitter[] groundParticle { get { return groundEffect; } }

    void Start()
    {
        CreateEffect();

        CreateMap();
    }

    #region CreateMap
    public void CreateMap()
    {
        // Stored counts 0, 1 and 2 take the fixed type and become 1, 2 and 3; from the fourth run
        // on a random type 0 to 2 is chosen, since integer Random.Range excludes its upper bound.
        int loadMapCount = PlayerPrefs.GetInt("LoadMapCount", 0);

        if (loadMapCount > 2)
        {
            curMapType = (MapDataBase.MapType)UnityEngine.Random.Range(0, 3);
        }
        else
        {
            curMapType = MapDataBase.MapType.BackgroundType2; // Type1의 경우 11차선이 천리마마트 배경과 달라서 자연스럽지 못함. 디폴트를 Type2로 고정.
            PlayerPrefs.SetInt("LoadMapCount", ++loadMapCount);
        }

        MapData mapData = MapDataBase.instance.GetMapInfo(curMapType);

        mapThemeOrder   = new MapThemeData[mapData.themeList.Count];

        for (int i = 0; i < mapData.themeList.Count; i++)
        {
            mapThemeOrder[i] = new MapThemeData();
            mapThemeOrder[i].themeName  = mapData.themeList[i].name;
            mapThemeOrder[i].loopCount  = mapData.themeList[i].loopCount;
        }


        tunnelMapName   = new string[mapData.tunnelList.Count];

        for (int i = 0; i < mapData.tunnelList.Count; i++)
        {
            tunnelMapName[i] = mapData.tunnelList[i];
        }



        // set map resources
        this.SetMapResources();


        // exist map
        mapList     = mapThemeOrder[selectMapTheme].mapRes;


        // Segments must already be loaded here; each call activates one at z 100 and advances the
        // loop index, and the first is then pulled to the origin while the second waits behind it.
        currentMap = GetNextMap();
        nextMap = GetNextMap();

        currentMap.transform.localPosition = Vector3.zero;
    }

    private void CreateEffect()
    {
        // On low quality neither effect is created, which is why SetScroll skips the emitters in
        // that case.
        if (CRSystem.GameCore.IsQuality(PlayOption.eQuality.Low))
            return;

        if (CRSystem.GameCore.PlayLevel == CRSystem.ePlayLevel.Normal)
        {
            birdEffecf = Instantiate(Resources.Load("_Arts/effect_FX/BirdEffect")) as GameObject;
            GOStatic.SetParent(birdEffecf, gameObject);

            NGUITools.SetActive(birdEffecf, false);
            
        }

        for (int i = 0; i < groundEffect.Length; i++)
        {
            GameObject obj = Instantiate(Resources.Load("_Arts/effect_FX/ground_speed_00")) as GameObject;
            groundEffect[i] = obj.GetComponent<ParticleEmitter>();
            GOStatic.SetParent(obj, gameObject);
        }

        groundEffect[0].transform.localPosition = new Vector3(-5.8f, 1.8f, 0f);
        groundEffect[1].transform.localPosition = new Vector3(5.8f, 1.8f, 0f);
    }

    #endregion CreateMap

    // Update is called once per frame
    void Update()
    {
        if (Player.instance.isPause || Player.instance.isTutorial)
            return;

        // limit
        Transform curTransform = nextMap.transform;
        Vector3 pos = curTransform.localPosition;
        // The next segment reaching negative z means the current one has scrolled past; the
        // overshoot is carried into the new segment by translating it with z doubled, e.g. z -0.3
        // moves it by -0.6.
        if (pos.z < 0)
        {
            // scene change 
            NGUITools.SetActive(currentMap, false);

            currentMap = nextMap;
            nextMap = GetNextMap();

            float offset = pos.z;
            pos.z += offset;
            nextMap.transform.Translate(pos);
        }
    }

    private GameObject GetNextMap()
    {
        // Segments are reused rather than re-instantiated: the same objects are reactivated and
        // reset to x 0, y 0, z 100, and the modulo makes a theme loop through its list.
        GameObject obj = mapList[mapLoopIndex % mapList.Count] as GameObject;
        NGUITools.SetActive(obj, true);

        Transform objTransform = obj.transform;
        Vector3 objPos = objTransform.localPosition;
        objPos.x = 0f;
        objPos.y = 0f;
        objPos.z = 100f;
        objTransform.localPosition = objPos;

        mapLoopIndex++;

        if (isTunnel)
        {
            // Only in tunnel mode does reaching the end of the list move on; the theme index
            // wraps, e.g. with three themes index 2 becomes 0, while regular themes keep looping.
            if (mapList.Count == mapLoopIndex)
            {
                // reset and set anther themp theme
                mapLoopIndex = 0;

                isTunnel = false;

                selectMapTheme = (selectMapTheme + 1) % mapThemeOrder.Length;

                mapList = mapThemeOrder[selectMapTheme].mapRes;
            }
        }

        // 천리마 배경 통과후 2번째 비치 배경에 나는 새모양 이펙트.
        else
        {
            PlayBirdEffect();
        }

        return obj;
    }

    public void NextMapTheme()
    {
        isTunnel    = true;

        mapList     = tunnelMapRes;

        mapLoopIndex= 0;
    }
    public void SetScroll(float _scroll, float _speed)
    {
		currentMap.transform.Translate(new Vector3( 0, 0, -_scroll ) );
		nextMap.transform.Translate(new Vector3( 0, 0, -_scroll ) );
		
		if(!CRSystem.GameCore.IsQuality(PlayOption.eQuality.Low))
		{
			// Particles flow backward at half the scroll speed, and emission grows only above the
			// car's default speed: 100 over it gives a minimum of 3 and a maximum of 3.6.
			groundParticle[0].localVelocity = new Vector3(0f, 0f, -_speed*0.5f);
			groundParticle[0].minEmission = Mathf.Max(_speed - Car.defaultSpeed, 0) * 0.03f;
			groundParticle[0].maxEmission = groundParticle[0].minEmission * 1.2f;
			
			groundParticle[1].localVelocity = groundParticle[0].localVelocity;
			groundParticle[1].minEmission = groundParticle[0].minEmission;
			groundParticle[1].maxEmission = groundParticle[0].maxEmission;
		}
    }

    private void SetMapResources()
    {

        // Appends a two-digit index, so a theme named beach gives paths ending in beach01, beach02
        // and so on; loading stops at the first missing number, so numbering must have no gaps.
        string tempURLStr = mapURLStr[(int)curMapType] + "{1:D2}";

        for (int  i = 0; i < mapThemeOrder.Length; i++)
        {
            int mapResIndex = 1;
            while (true)
            {
                GameObject mapResource = ResourceByOption.Load(string.Format(tempURLStr, mapThemeOrder[i].themeName, mapResIndex)) as  GameObject;
                if (mapResource != null)
                {
                    GameObject mapRes = Instantiate(mapResource) as GameObject;
                    GOStatic.SetParent(mapRes, mapAttachedObject);
                    mapRes.isStatic = true;

                    // The tag depends on the instance name: names containing sand get Sand, all
                    // others Asphalt.
                    if (mapRes.name.IndexOf("sand") >= 0)
                        mapRes.tag = "Sand";
                    else
                        mapRes.tag = "Asphalt";

                    mapThemeOrder[i].mapRes.Add(mapRes) ;
                    
                    NGUITools.SetActive(mapRes, false);
                }
                else
                    break;

                ++mapResIndex;
            }
            
        }

        tunnelMapRes    = new ArrayList();

        tempURLStr      = mapURLStr[(int)curMapType];
		for (int i = 0; i < tunnelMapName.Length; i++ )
		{
			// Tunnel segments use the path without the index suffix, one prefab per tunnel name.
			GameObject tunnelMapRes = Instantiate( ResourceByOption.Load( string.Format(tempURLStr, tunnelMapName[i]) ) ) as GameObject;

			if (tunnelMapRes != null)
			{
				GOStatic.SetParent( tunnelMapRes, mapAttachedObject );
				tunnelMapRes.isStatic = true;

				this.tunnelMapRes.Add( tunnelMapRes );
				NGUITools.SetActive( tunnelMapRes, false );
			}
			else if (Glocalization.instance.spec.isDebugLog)
				Debug.Log("Failed load tunnelMap : " + i);
		}

    }

    private void PlayBirdEffect()
    {
        if (birdEffecf == null)
            return;

        // Runs after the loop index was advanced, so index 2 means the second segment of the list
        // was just handed out; past that the effect is destroyed and the null check makes later
        // calls no-ops.
        if (mapLoopIndex == 2 && mapThemeOrder[selectMapTheme].themeName == "beach")
        {
            NGUITools.SetActive(birdEffecf, true);
            Animation[] birdAnim = birdEffecf.GetComponentsInChildren<Animation>();
            
            foreach (Animation anim in birdAnim)
            {
                anim.Play();
            }

        }
        else if (mapLoopIndex > 2)
        {
            DestroyImmediate(birdEffecf);
        }
    }

    [Serializable]
    public class MapThemeData
    {
        public string          themeName;
        public int             loopCount;
        public ArrayList       mapRes  = new ArrayList();
    }
}
