/*
 * Builds pools of inactive item objects once in Start, then activates them each frame as the
 * distance read from Player.instance.ebg passes stored thresholds. Update runs DefaultUpdate
 * first, which handles coins, special items, oil checkpoints, speed-ups and alphabet drops. In
 * Normal level it then runs NormalModeUpdate, which adds barricades. After each spawn the matching
 * threshold is moved a fixed or level-based gap ahead of the current distance. Pooled objects are
 * re-Inited instead of instantiated again, and the public methods expose boss weapons, boss
 * rewards and drop items outside the update loop.
 */
using System;
using UnityEngine;

public class ItemGroup : MonoBehaviour
{
    private const int ms_SetCoinCount = 5;
    private const int ms_BombDrumMaxCount = 3;

    /// <summary>
    /// Kept in a BoolCrypto and read or written through Get and Set. When true, SetSpecialItem
    /// raises the gold chance from 30 to 60 and never takes its direct Nitro branch.
    /// </summary>
    public bool firstNitro
    {
        get
        {
            return _firstNitro.Get();
        }
        set
        {
            _firstNitro.Set(value);
        }
    }

    /// <summary>
    /// Distance at which the next oil checkpoint spawns, kept in a FloatCrypto. Its initial 1085 is
    /// overwritten in Start.
    /// </summary>
    private float nextGenerationOil
    {
        get { return _nextGenerationOil.Get(); }
        set { _nextGenerationOil.Set(value); }
    }

    private float OilAdded
    {
        get { return _oilAdded.Get(); }
        set { _oilAdded.Set(value); }
    }

    /// <summary>
    /// Set to CarCalculation.ou(bhl) each time DefaultUpdate spawns an oil checkpoint.
    /// </summary>
    public int checkPoint
    {
        get { return _checkPoint.Get(); }
        set { _checkPoint.Set(value); }
    }

    /// <summary>
    /// SetCoin takes these in groups of five starting at coinStartIndex, so 20 slots give four
    /// rotating groups. ScatterBossReward uses all 20 at once.
    /// </summary>
    private Item[] coinList = new Item[20];
    /// <summary>
    /// Slot i holds the prefab named after enum value i + 6, matching the (int)itemType - 6 lookup
    /// in SetSpecialItem.
    /// </summary>
    private Item[] specialItemList = new Item[10];
    private Item[] speedUpList = new Item[3];
    private Item[] barricadesList = new Item[5];
    private Item[] bombList = new Item[3];
    /// <summary>
    /// Slot i holds the prefab for enum value i + 19, and _SetDropGold maps back with goldType -
    /// 19.
    /// </summary>
    private Item[] randomGoldList = new Item[4];

    private float lastPoint;
    private Item oilItem;
    private Item oilSpots;
    private Item dropAlphabet;
    private Item dropXmasGift;
    private Item weapon;
    private Item star;
    private WeaponBasic[] weaponList;


    private BoolCrypto _firstNitro = new BoolCrypto();

    /// <summary>
    /// Starting distances for the first coin, special item, speed-up and boss weapon spawns. Each
    /// one is later reset from the current distance after a spawn.
    /// </summary>
    private float nextGenerationCoinPoint = 37.5f;
    private float nextGenerationSpecialItemPoint = 100f;
    private float nextGenerationSpeedUpPoint = 700f;
    private float nextGenerationWeapon = 300f;

    private FloatCrypto _nextGenerationOil = new FloatCrypto(1085f);
    private FloatCrypto _oilAdded = new FloatCrypto(150f);
    private IntCrypto _checkPoint = new IntCrypto();

    /// <summary>
    /// First coinList slot of the next coin group, cycling 0, 5, 10, 15 and back to 0.
    /// </summary>
    private int coinStartIndex;
    /// <summary>
    /// Raised while Player.instance.ࠈ holds. On the first frame after that, DefaultUpdate rebases
    /// every threshold on the current distance and clears it.
    /// </summary>
    private bool isInitEndBoss;

    /// <summary>
    /// Starts at 0, so the first barricade row appears on the first Normal-level frame where bhl is
    /// at least 4.
    /// </summary>
    private float nextGenerationBarricades;
    private float nextGenerationDropAlphabet;

    /// <summary>
    /// Threshold of the oil checkpoint last passed; together with nextGenerationOil it bounds the
    /// fraction from GetNextOilLength. It stays 0 until the first checkpoint.
    /// </summary>
    private float prevOilPosition;

    private void Start()
    {
        // TimeAttack level builds no pools, and Update returns early in that level as well.
        if (CRSystem.eej.dlo == CRSystem.ePlayLevel.TimeAttack)
        {
            return;
        }

        // The alphabet drop gap is 80 with the debug-log spec and 290 otherwise; DefaultUpdate
        // uses the same pair.
        if (Glocalization.instance.spec.isDebugLog)
        {
            this.nextGenerationDropAlphabet = 80f;
        }
        else
        {
            this.nextGenerationDropAlphabet = 290f;
        }

        // Each pooled object is instantiated, parented under this object and deactivated, so it
        // stays hidden until a Set method activates and Inits it.
        for (int i = 0; i < this.coinList.Length; i++)
        {
            string coinName = Item.eItemType.Coin.ToString();
            GameObject coinPrefab = ResourceByOption.Load("Prefabs/Item_" + coinName) as GameObject;
            GameObject coinObject = UnityEngine.Object.Instantiate(coinPrefab) as GameObject;
            this.coinList[i] = coinObject.GetComponentInChildren<Item>();
            GOStatic.SetParent(coinObject, base.gameObject);
            NGUITools.SetActive(coinObject, false);
            this.coinList[i].gameObject.name = "Coin" + i;
        }

        for (int i = 0; i < this.specialItemList.Length; i++)
        {
            // Casts i + 6 to eItemType and loads the prefab named after that enum value.
            string itemName = ((Item.eItemType)(i + 6)).ToString();
            GameObject itemPrefab = ResourceByOption.Load("Prefabs/Item_" + itemName) as GameObject;
            GameObject itemObject = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
            this.specialItemList[i] = itemObject.GetComponentInChildren<Item>();
            GOStatic.SetParent(itemObject, base.gameObject);
            NGUITools.SetActive(itemObject, false);
        }

        string oilName = Item.eItemType.Oil.ToString();
        GameObject oilPrefab = ResourceByOption.Load("Prefabs/Item_" + oilName) as GameObject;
        GameObject oilObject = UnityEngine.Object.Instantiate(oilPrefab) as GameObject;
        this.oilItem = oilObject.GetComponentInChildren<Item>();
        GOStatic.SetParent(oilObject, base.gameObject);
        NGUITools.SetActive(oilObject, false);

        string speedUpName = Item.eItemType.SpeedUp.ToString();
        GameObject speedUpPrefab = ResourceByOption.Load("Prefabs/Item_" + speedUpName) as GameObject;
        for (int i = 0; i < this.speedUpList.Length; i++)
        {
            GameObject speedUpObject = UnityEngine.Object.Instantiate(speedUpPrefab) as GameObject;
            this.speedUpList[i] = speedUpObject.GetComponentInChildren<Item>();
            GOStatic.SetParent(speedUpObject, base.gameObject);
            NGUITools.SetActive(speedUpObject, false);
        }

        string xmasName = Item.eItemType.DropXmasItem.ToString();
        // The Xmas, weapon and star items are fetched with GetComponent, so their Item must sit on
        // the prefab root rather than on a child.
        GameObject xmasObject = UnityEngine.Object.Instantiate(ResourceByOption.Load("Prefabs/Item_" + xmasName)) as GameObject;
        this.dropXmasGift = xmasObject.GetComponent<Item>();
        GOStatic.SetParent(xmasObject, base.gameObject);
        NGUITools.SetActive(xmasObject, false);

        string barricadesName = Item.eItemType.Barricades.ToString();
        GameObject barricadesPrefab = ResourceByOption.Load("Prefabs/Item_" + barricadesName) as GameObject;
        for (int i = 0; i < this.barricadesList.Length; i++)
        {
            GameObject barricadesObject = UnityEngine.Object.Instantiate(barricadesPrefab) as GameObject;
            this.barricadesList[i] = barricadesObject.GetComponentInChildren<Item>();
            GOStatic.SetParent(barricadesObject, base.gameObject);
            NGUITools.SetActive(barricadesObject, false);
            this.barricadesList[i].gameObject.name = "Barricades" + i;
        }

        string bombName = Item.eItemType.BombDrum.ToString();
        GameObject bombPrefab = ResourceByOption.Load("Prefabs/Item_" + bombName) as GameObject;
        for (int i = 0; i < this.bombList.Length; i++)
        {
            GameObject bombObject = UnityEngine.Object.Instantiate(bombPrefab) as GameObject;
            this.bombList[i] = bombObject.GetComponentInChildren<Item>();
            GOStatic.SetParent(bombObject, base.gameObject);
            NGUITools.SetActive(bombObject, false);
            this.bombList[i].gameObject.name = "Bomb" + i;
        }

        for (int i = 0; i < this.randomGoldList.Length; ++i)
        {
            string goldName = ((Item.eItemType)(i + 19)).ToString();
            GameObject goldPrefab = ResourceByOption.Load("Prefabs/Item_" + goldName) as GameObject;
            GameObject goldObject = UnityEngine.Object.Instantiate(goldPrefab) as GameObject;
            this.randomGoldList[i] = goldObject.GetComponentInChildren<Item>();
            GOStatic.SetParent(goldObject, base.gameObject);
            NGUITools.SetActive(goldObject, false);
            this.randomGoldList[i].gameObject.name = "DropGold" + i;
        }

        // The alphabet item is created only when the letter event is enabled, the game is online,
        // the ࡌ and ࢡ flags allow it and the level is Normal. Otherwise dropAlphabet stays null
        // and SetAlphabet returns at once.
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.LetterEvent) && !OfflineManager.instance.isOfflineMode)
        {
            if (!CRSystem.eej.ࡌ && CRSystem.eej.ࢡ)
            {
                if (CRSystem.eej.dlo == CRSystem.ePlayLevel.Normal)
                {
                    string alphabetName = Item.eItemType.DropAlphabet.ToString();
                    GameObject alphabetPrefab = ResourceByOption.Load("Prefabs/Item_" + alphabetName) as GameObject;
                    GameObject alphabetObject = UnityEngine.Object.Instantiate(alphabetPrefab) as GameObject;
                    this.dropAlphabet = alphabetObject.GetComponentInChildren<Item>();
                    GOStatic.SetParent(alphabetObject, base.gameObject);
                    NGUITools.SetActive(alphabetObject, false);
                }
            }
        }

        // Boss level adds the weapon pickup, one WeaponBasic per BossDataBase weapon entry (prefab
        // "Weapon_" plus its name) and the star used by ScatterBossReward. In other levels weapon,
        // weaponList and star stay null.
        if (CRSystem.eej.dlo == CRSystem.ePlayLevel.Boss)
        {
            string weaponItemName = Item.eItemType.Weapon.ToString();
            GameObject weaponItemObject =
                UnityEngine.Object.Instantiate(ResourceByOption.Load("Prefabs/Item_" + weaponItemName)) as GameObject;
            this.weapon = weaponItemObject.GetComponent<Item>();
            GOStatic.SetParent(weaponItemObject, base.gameObject);
            NGUITools.SetActive(weaponItemObject, false);

            int weaponCount = BossDataBase.instance.GetWeaponCount();
            this.weaponList = new WeaponBasic[weaponCount];

            for (int i = 0; i < weaponCount; ++i)
            {
                WeaponData weaponInfo = BossDataBase.instance.GetWeaponInfo(i);
                string weaponName = weaponInfo.name;
                GameObject weaponObject =
                    UnityEngine.Object.Instantiate(ResourceByOption.Load("Prefabs/Weapon_" + weaponName)) as GameObject;
                this.weaponList[i] = weaponObject.GetComponent<WeaponBasic>();
                GOStatic.SetParent(weaponObject, base.gameObject);
                NGUITools.SetActive(weaponObject, false);
            }

            string starName = Item.eItemType.Star.ToString();
            GameObject starObject =
                UnityEngine.Object.Instantiate(ResourceByOption.Load("Prefabs/Item_" + starName)) as GameObject;
            this.star = starObject.GetComponent<Item>();
            GOStatic.SetParent(starObject, base.gameObject);
            NGUITools.SetActive(starObject, false);
        }

        // The first oil checkpoint goes 65 before CarCalculation.ov(0), replacing the field's
        // initial value.
        this.nextGenerationOil = CarCalculation.ov(0);
        this.nextGenerationOil -= 65f;
        // Frees assets left unreferenced after all the prefab loads above.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// idx indexes weaponList, which exists only in Boss level and holds GetWeaponCount() entries.
    /// </summary>
    public void GetWeaponItem(int idx)
    {
        this.weaponList[idx].CreateWeapon();
    }

    private void Update()
    {
        if (CRSystem.eej.dlo == CRSystem.ePlayLevel.TimeAttack)
        {
            return;
        }

        // Nothing spawns while paused or in the tutorial; the thresholds simply wait.
        Player instance = Player.instance;
        if (instance.isPause || instance.isTutorial)
        {
            return;
        }

        // DefaultUpdate runs first, so NormalModeUpdate sees any special-item threshold it has
        // just advanced.
        this.DefaultUpdate();
        if (CRSystem.eej.dlo == CRSystem.ePlayLevel.Normal)
        {
            this.NormalModeUpdate();
        }
    }

    private void NormalModeUpdate()
    {
        Player instance = Player.instance;
        float distance = instance.ebg;
        // The gap after a barricade row is 800 minus (bhl - 4) * 10, with the subtraction clamped
        // to 0..400. It shrinks from 800 at bhl 4 to 400 from bhl 44; at bhl 10 it is 800 - 60 =
        // 740.
        if (instance.bhl >= 4 && distance >= this.nextGenerationBarricades)
        {
            this.SetBarricades();
            this.nextGenerationBarricades =
                distance + 800f - Mathf.Clamp((int)((instance.bhl - 4) * 10f), 0, 400);
        }

        // If DefaultUpdate reached its own special-item check this frame, this threshold is
        // already past the distance. This check therefore fires only on frames where DefaultUpdate
        // returned early in its ࠈ or ecd branch.
        if (distance >= this.nextGenerationSpecialItemPoint)
        {
            this.SetSpecialItem();
            this.nextGenerationSpecialItemPoint = distance + 300f;
        }
    }

    private void DefaultUpdate()
    {
        Player instance = Player.instance;
        // While ࠈ holds, the oil item is reset and hidden every frame and DefaultUpdate spawns
        // nothing else.
        if (instance.ࠈ)
        {
            this.isInitEndBoss = true;
            this.oilItem.Init(0, 0);
            NGUITools.SetActive(this.oilItem.gameObject, false);
            return;
        }

        float distance = instance.ebg;
        // While ecd holds, DefaultUpdate spawns only boss weapons, one every 300 distance, and
        // none during crossFadeBoss.
        if (instance.ecd)
        {
            if (instance.crossFadeBoss)
            {
                return;
            }

            if (distance >= this.nextGenerationWeapon)
            {
                this.SetWeapon();
                this.nextGenerationWeapon = distance + 300f;
            }

            return;
        }

        // On the first frame after the ࠈ phase, every threshold is rebuilt from the current
        // distance: coins at +50, special items at +300, speed-ups at +500, and oil at
        // +CarCalculation.ov(bhl + 1).
        if (this.isInitEndBoss)
        {
            if (Glocalization.instance.spec.isDebugLog)
            {
                this.nextGenerationDropAlphabet = distance + 80f;
            }
            else
            {
                this.nextGenerationDropAlphabet = distance + 290f;
            }

            this.nextGenerationCoinPoint = distance + 50f;
            this.nextGenerationSpecialItemPoint = distance + 300f;
            this.nextGenerationSpeedUpPoint = distance + 500f;
            this.nextGenerationOil = distance + CarCalculation.ov(instance.bhl + 1);
            this.isInitEndBoss = false;
        }

        // Each check below spawns at most once per frame. The next threshold is set from the
        // current distance, not the old threshold, so any overshoot is dropped.
        if (distance >= this.nextGenerationCoinPoint)
        {
            this.SetCoin();
            this.nextGenerationCoinPoint = distance + 50f;
        }

        if (distance >= this.nextGenerationSpecialItemPoint)
        {
            this.SetSpecialItem();
            this.nextGenerationSpecialItemPoint = distance + 300f;
        }

        // Passing the oil threshold spawns the checkpoint item, records the passed threshold,
        // stores the new checkPoint value, then sets the next gap from CarCalculation.ov(bhl + 1).
        if (distance >= this.nextGenerationOil)
        {
            this.SetCheckPoint();
            // Saved before nextGenerationOil is overwritten below. Saved afterwards, it would
            // equal the new threshold and leave GetNextOilLength a zero span.
            this.prevOilPosition = this.nextGenerationOil;
            this.checkPoint = CarCalculation.ou(instance.bhl);
            this.nextGenerationOil = distance + CarCalculation.ov(instance.bhl + 1);
        }


        if (distance >= this.nextGenerationSpeedUpPoint)
        {
            this.SetSpeedUpItem();
            this.nextGenerationSpeedUpPoint = distance + 500f;
        }

        // Same conditions as the alphabet setup in Start, checked again each frame.
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.LetterEvent) && !OfflineManager.instance.isOfflineMode)
        {
            if (!CRSystem.eej.ࡌ && CRSystem.eej.ࢡ && CRSystem.eej.dlo == CRSystem.ePlayLevel.Normal &&
                distance >= this.nextGenerationDropAlphabet)
            {
                this.SetAlphabet();
                if (Glocalization.instance.spec.isDebugLog)
                {
                    this.nextGenerationDropAlphabet = distance + 80f;
                }
                else
                {
                    this.nextGenerationDropAlphabet = distance + 290f;
                }
            }
        }
    }

    public void ScatterBossReward(int line, bool isParts)
    {
        // star exists only in Boss level, so isParts is usable only there.
        Vector3 position = new Vector3(0f, 2f, 35f);
        if (isParts)
        {
            NGUITools.SetActive(this.star.gameObject, true);
            this.star.InitScatter(line, position);
        }

        // Index i * 4 + j runs 0 to 19, activating every pooled coin. Each coin gets a lane from a
        // Range(-2, 3) integer times Background.lineSpace, a height of 1.5 to 4 and a depth of 35
        // to 39.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                Item item = this.coinList[i * 4 + j];
                NGUITools.SetActive(item.gameObject, true);
                position.x = CustomRandom.Range(-2, 3) * Background.lineSpace;
                position.y = CustomRandom.Range(1.5f, 4f);
                position.z = 35f + CustomRandom.Range(0f, 4f);
                item.InitScatter(line, position);
            }
        }
    }

    private void SetCoin()
    {
        // Range(0, 5) - 2 centres the lane on 0. All five coins share that lane and take positions
        // 0 to 4 along it.
        int line = CustomRandom.Range(0, 5) - 2;
        for (int i = 0; i < 5; i++)
        {
            Item item = this.coinList[i + this.coinStartIndex];
            NGUITools.SetActive(item.gameObject, true);
            item.Init(line, i);
        }

        // Advances by one group of five; 15 becomes (15 + 5) % 20 = 0, so the oldest group is
        // reused.
        this.coinStartIndex = (this.coinStartIndex + 5) % this.coinList.Length;
    }


    private void SetAlphabet()
    {
        if (this.dropAlphabet == null)
        {
            return;
        }

        int line = CustomRandom.Range(0, 5) - 2;
        NGUITools.SetActive(this.dropAlphabet.gameObject, true);
        this.dropAlphabet.Init(line, 0);
    }


    /// <summary>
    /// weapon exists only in Boss level, and DefaultUpdate calls this only while ecd holds.
    /// </summary>
    private void SetWeapon()
    {
        int line = CustomRandom.Range(0, 5) - 2;
        NGUITools.SetActive(this.weapon.gameObject, true);
        this.weapon.Init(line, 0);
    }


    /// <summary>
    /// The oil item always starts on lane 0 at position 0.
    /// </summary>
    private void SetCheckPoint()
    {
        NGUITools.SetActive(this.oilItem.gameObject, true);
        this.oilItem.Init(0, 0);
    }


    /// <summary>
    /// Picks a special item type in three tiers. A roll under 30 (60 with firstNitro) gives gold.
    /// Otherwise, without firstNitro and outside nitro state, it gives Nitro. In every other case a
    /// weighted draw among Bumper, Magnet, Shadow and Nitro uses the player's PlayerAbility rates.
    /// </summary>
    private Item SetSpecialItem()
    {
        Item.eItemType itemType = Item.eItemType.Gold10;
        int rate = CustomRandom.Range(0, 100);
        int goldChance = 30;
        if (this.firstNitro)
        {
            goldChance = 60;
        }
        if (rate < goldChance)
        {
            // Gold tiers use cumulative thresholds from bhl. At bhl 3, Gold50 is below min(2, 5) =
            // 2, Gold30 below 20 + 2 = 22, Gold20 below 24 + 22 = 46, and Gold10 otherwise. The
            // Gold50 share caps at 5 from bhl 9.
            float level = Player.instance.bhl;
            float gold50Rate = UnityEngine.Mathf.Min((level + 1f) * 0.5f, 5f);
            float gold30Rate = ((level + 1f) * 5f) + gold50Rate;
            float gold20Rate = ((level + 1f) * 6f) + gold30Rate;
            int goldRoll = CustomRandom.Range(0, 100);
            itemType = Item.eItemType.Gold10;
            if (goldRoll < gold50Rate)
            {
                itemType = Item.eItemType.Gold50;
            }
            else if (goldRoll < gold30Rate)
            {
                itemType = Item.eItemType.Gold30;
            }
            else if (goldRoll < gold20Rate)
            {
                itemType = Item.eItemType.Gold20;
            }
        }
        else if (!this.firstNitro && !Player.instance.IsNitroState())
        {
            itemType = Item.eItemType.Nitro;
        }
        else
        {
            // Each type starts at weight 25. A type with a positive ability rate gains rate * 100.
            // Every other type loses totalRate / (4 - boostedCount) * 100, truncated toward zero.
            PlayerAbility ability = Player.instance.Ability;
            float totalRate = ((ability.m_ItemGetBumperRate + ability.m_ItemGetMagnetRate) + ability.m_ItemGetShadowRate) +
                         ability.m_ItemGetNitroRate;
            int boostedCount = 0;
            boostedCount += (ability.m_ItemGetBumperRate > 0f) ? 1 : 0;
            boostedCount += (ability.m_ItemGetMagnetRate > 0f) ? 1 : 0;
            boostedCount += (ability.m_ItemGetShadowRate > 0f) ? 1 : 0;
            boostedCount += (ability.m_ItemGetNitroRate > 0f) ? 1 : 0;
            float penaltyRate = totalRate / (4f - boostedCount);
            int bumperWeight = 25;
            int magnetWeight = 25;
            int shadowWeight = 25;
            int nitroWeight = 25;
            bumperWeight += (int)((ability.m_ItemGetBumperRate > 0f)
                ? (ability.m_ItemGetBumperRate * 100f)
                : (-penaltyRate * 100f));
            magnetWeight += (int)((ability.m_ItemGetMagnetRate > 0f)
                ? (ability.m_ItemGetMagnetRate * 100f)
                : (-penaltyRate * 100f));
            shadowWeight += (int)((ability.m_ItemGetShadowRate > 0f)
                ? (ability.m_ItemGetShadowRate * 100f)
                : (-penaltyRate * 100f));
            nitroWeight += (int)((ability.m_ItemGetNitroRate > 0f)
                ? (ability.m_ItemGetNitroRate * 100f)
                : (-penaltyRate * 100f));
            // The total is taken before the weights become running sums. With only magnet rate
            // 0.2, the others get 25 - 6 = 19 and magnet gets 45, for a total of 102 and bounds
            // 19, 64, 83, 102.
            int totalWeight = (bumperWeight + magnetWeight) + shadowWeight + nitroWeight;
            magnetWeight += bumperWeight;
            shadowWeight += magnetWeight;
            nitroWeight += shadowWeight;
            while (true)
            {
                // The roll is compared against the running sums in order, so with positive weights
                // each type's chance is its weight over totalWeight.
                int roll = CustomRandom.Range(0, totalWeight);
                if (bumperWeight > roll)
                {
                    itemType = Item.eItemType.Bumper;
                }
                else if (magnetWeight > roll)
                {
                    itemType = Item.eItemType.Magnet;
                }
                else if (shadowWeight > roll)
                {
                    itemType = Item.eItemType.Shadow;
                }
                else
                {
                    itemType = Item.eItemType.Nitro;
                }
                // Rerolls while nitro is active or ebi is positive, so nitro and shadow are not
                // handed out then; this loops only while bumper or magnet still has a positive
                // weight.
                if (Player.instance.IsNitroState() || (Player.instance.ebi > 0f))
                {
                    if (((itemType == Item.eItemType.Nitro) || (itemType == Item.eItemType.Shadow)) && (magnetWeight > 0)) continue;
                }
                break;
            }
        }

        // Relies on the chosen type's enum value minus 6 falling within the ten slots built in
        // Start.
        Item item = this.specialItemList[(int) itemType - 6];
        NGUITools.SetActive(item.gameObject, true);
        item.Init(CustomRandom.Range(0, 5) - 2, 0);
        return item;
    }

    private void SetSpeedUpItem()
    {
        for (int line = CustomRandom.Range(0, 2), i = 0;
            i < this.speedUpList.Length && line < 5;
            line += 2, i++)
        {
            Item item = this.speedUpList[i];
            NGUITools.SetActive(item.gameObject, true);
            item.Init(line - 2, 0);
        }
    }

    private void SetBarricades()
    {
        // All five barricades share one random lane and take positions 0 to 4.
        int line = CustomRandom.Range(0, 5) - 2;
        for (int i = 0; i < this.barricadesList.Length; i++)
        {
            Item item = this.barricadesList[i];
            NGUITools.SetActive(item.gameObject, true);
            item.Init(line, i);
        }
    }

    private void SetOilSpots()
    {
        int line = CustomRandom.Range(0, 5) - 2;
        NGUITools.SetActive(this.oilSpots.gameObject, true);
        this.oilSpots.Init(line, 0);
    }

    private void SetBomb(int line, int idx)
    {
        NGUITools.SetActive(this.bombList[idx].gameObject, true);
        this.bombList[idx].Init(line, idx);
    }

    public float GetNextOilLength()
    {
        // Fraction of the way from the last passed checkpoint to the next. With previous 1000,
        // next 2000 and distance 1500 it gives 0.5. Right after a checkpoint it falls back near 0.
        return (Player.instance.ebg - this.prevOilPosition) / (this.nextGenerationOil - this.prevOilPosition);
    }

    public void SetDropItem(Item.eItemType itemtype, int line, Vector3 position)
    {
        switch (itemtype)
        {
            case Item.eItemType.BombDrum:
                this._SetDropBomb(line, position);
                break;

            case Item.eItemType.DropGold10:
            case Item.eItemType.DropGold20:
            case Item.eItemType.DropGold30:
            case Item.eItemType.DropGold50:
                // Any DropGold request picks one of the four gold prefabs at random via Range(19,
                // 23), whatever value was requested.
                this._SetDropGold(line, position, CustomRandom.Range(19, 23));
                break;

            case Item.eItemType.DropXmasItem:
                this._SetDropXmasGift(line, position);
                break;

            default:
                // Other types are only logged, and nothing spawns.
                Debug.LogError("undefined drop item : " + itemtype);
                break;
        }
    }

    private void _SetDropBomb(int line, Vector3 position)
    {
        // Uses the first inactive bomb; when all three are active, the drop is skipped.
        for (int i = 0; i < bombList.Length; ++i)
        {
            if (!NGUITools.GetActive(bombList[i].gameObject))
            {
                NGUITools.SetActive(bombList[i].gameObject, true);
                bombList[i].Init(line, position);
                break;
            }
        }
    }

    private void _SetDropGold(int line, Vector3 position, int goldType)
    {
        // goldType must be 19 to 22, with 19 mapping to slot 0.
        int idx = goldType - 19;
        NGUITools.SetActive(this.randomGoldList[idx].gameObject, true);
        this.randomGoldList[idx].Init(line, position);
    }

    private void _SetDropXmasGift(int line, Vector3 position)
    {
        NGUITools.SetActive(this.dropXmasGift.gameObject, true);
        this.dropXmasGift.Init(line, position);
    }
}
