/*
 * Pools the time-attack track items and switches them on as the player's m_PlayTime passes
 * distance thresholds. InitItemManager instantiates each prefab once, parents it under this object
 * and deactivates it. UpdateItem, driven each frame by TimeAttackManager, compares m_PlayTime with
 * a threshold per kind and calls the matching Set method, which reactivates a pooled Item and
 * calls its Init with a lane. Item boxes and speed-up chains repeat by advancing their thresholds,
 * checkpoints stop after four, and the goal line and direction collider fire once behind a flag.
 * SetDropBomb is called from outside and spreads up to three drums around a given lane.
 */
using UnityEngine;

/// <summary>
/// タイムアタック用アイテムマネージャ
/// </summary>
public class TimeAttackItemManager : MonoBehaviour {
	// アイテムを次出現させる場所
	private FloatCrypto _nextGenerationOil = new FloatCrypto(1000.0f);
	private float nextGenerationOil {
		get { return this._nextGenerationOil.Get();}
		set { this._nextGenerationOil.Set(value);}
	}
	/// <summary>
	/// First speed-up threshold. The actual trigger point is this value plus
	/// m_SpeedUpCompositionInterval, so the first speed-up goes out at 250.
	/// </summary>
	private float m_SpeedUpStartLength = 250.0f;

	// アイテム次出現させる割合
	private float m_SpeedUpCompositionInterval;
	/// <summary>
	/// Next item-box threshold; boxes appear at 750, 1500, 2250 and so on.
	/// </summary>
	private float m_ItemBoxCompositionInterval = 750.0f;

	// スピードアップアイテム
	private int m_SpeedUpStartLine;
	/// <summary>
	/// Next slot in m_SpeedUpList to reuse; SetSpeedUpItem advances it and wraps it back to 0.
	/// </summary>
	private int m_SpeedUpIndex;
	
	// スピードアップアイテム配列
	Item[] m_SpeedUpList = new Item[5];

	// ゴールライン
	private FloatCrypto _goalLine = new FloatCrypto(5000.0f);
	/// <summary>
	/// Distance at which the goal line is placed. UpdateItem, GetGoalLength and
	/// TimeAttackPlayerManager all compare m_PlayTime against it.
	/// </summary>
	public float goalLine {
		get { return this._goalLine.Get();}
		set { this._goalLine.Set(value);}
	}
	/// <summary>
	/// Pooled goal-line item; TimeAttackPlayerManager reads its local z to place the finish camera.
	/// </summary>
	public Item	m_GoalLine;
	/// <summary>
	/// Cleared once the goal line is placed, so UpdateItem places it only once.
	/// </summary>
	public bool m_FirstSetGoalLine = true;
	
	// オイル・チェックポイント用アイテム配列
	Item[]	m_OilAndCheckMeterItem = new Item[4];
	
	// 方向ゴールライン
	private Item				m_DirectionCollider;
	/// <summary>
	/// Cleared once the direction collider is placed, so it is shown only once.
	/// </summary>
	private bool				m_FirstSetDirectionCollider = true;
	/// <summary>
	/// Set in InitItemManager to goalLine minus 6 (4994 with the default 5000), so the direction
	/// collider goes out just before the goal line. It is computed only at init, so a later change
	/// to goalLine does not move it.
	/// </summary>
	private float				m_DirectionColliderLength;

	// 爆弾ドラム
	Item[]	m_BombList = new Item[3];	
	
	// アイテムボックス用
	Item[]	m_ItemBox = new Item[3];

	// チェックポイント起動した回数
	private int m_CheckMeterCount;

	// スピードアップアイテム起動した回数(上、横上・・・・)
	private int m_SpeedUpCount;

	// 爆弾ドラム生成処理をしているか
	private int m_DropCount = 1;

	// 最初のニトロ防止
	private BoolCrypto _firstNitro = new BoolCrypto();
	public bool	m_FirstNitro {
		get { return this._firstNitro.Get();}
		set { this._firstNitro.Set(value);}
	}
	
	/// <summary>
	/// アイテムマネージャ初期設定
	/// </summary>
	public void InitItemManager () {
		// TimeAttackモードではない場合リターンする
		if(CRSystem.sharedData.GetCurrentPlayLevel() != CRSystem.ePlayLevel.TimeAttack) return;
		
		// The pools must be filled before UpdateItem runs, because the Set methods use the pooled
		// items directly.
		InitSpeedUpList();
		InitGoalLine ();
		InitOil ();
		InitDropBumb ();
		InitDirectionCollider ();
		InitItemBox ();
		
		this.m_DirectionColliderLength = goalLine-6.0f;
		this.m_FirstNitro = true;
		// Random starting lane for the first speed-up chain.
		this.m_SpeedUpStartLine = CustomRandom.Range(-2, 2+1);
	}
	
	/// <summary>
	/// アイテム更新
	/// </summary>
	public void UpdateItem () {
		// Each check below places at most one item per call. If m_PlayTime jumps past several
		// thresholds at once, the rest are caught up on later frames.
		Player player = Player.instance;

		// アイテムボックスの設置
		if(player.m_PlayTime >= this.m_ItemBoxCompositionInterval){
			SetItemBox();
			this.m_ItemBoxCompositionInterval += 750.0f;
		}
		
		// スピードアップアイテムの設置
		if(player.m_PlayTime >= this.m_SpeedUpStartLength + this.m_SpeedUpCompositionInterval){
			SetSpeedUpItem();
			this.m_SpeedUpCompositionInterval += 25.0f;
			this.m_SpeedUpCount++;
			
			if(this.m_SpeedUpCount == 0){
				this.m_SpeedUpStartLine = CustomRandom.Range(-2,2+1);
			}else if(this.m_SpeedUpCount >= 05){
				this.m_SpeedUpCompositionInterval += 500.0f;	// スピードアップを五回設置した時かなり間隔を開ける
				this.m_SpeedUpCount = 0;
			}
		}
		
		// ゴールラインの設置
		if(player.m_PlayTime >= this.goalLine && this.m_FirstSetGoalLine){
			SetGoalLine();
			this.m_FirstSetGoalLine = false;
		}
		
		// チェックポイントの設置
		if(player.m_PlayTime >= this.nextGenerationOil && this.m_CheckMeterCount <= 03){
			SetCheckPoint();
			this.nextGenerationOil += 1000.0f;
		}
		
		// 方向指示ゴールラインのセット
		if(player.m_PlayTime >= this.m_DirectionColliderLength && this.m_FirstSetDirectionCollider){
			SetDirectionCollider();
			this.m_FirstSetDirectionCollider = false;
		}
	}

	/// <summary>
	/// ゴールライン距離を返す
	/// </summary>
	public float GetGoalLength(){
		// Fraction of the course covered. For example, m_PlayTime 2500 against the default
		// goalLine 5000 gives 0.5. It is not clamped, so it exceeds 1 after the goal.
		return Player.instance.m_PlayTime / this.goalLine;
	}

	/// <summary>
	/// アイテムボックス初期化
	/// </summary>
	void InitItemBox(){
		// Slot order is fixed as 0 Nitro, 1 Shadow, 2 Bumper, and SetItemBox relies on this
		// mapping. Each instance is parented here and kept inactive until a Set method shows it.
		GameObject _load = ResourceByOption.Load("Prefabs/Item_" + Item.eItemType.Nitro.ToString() + "TimeAttack" ) as GameObject;
		GameObject _obj = Instantiate(_load) as GameObject;
		this.m_ItemBox[0] = _obj.GetComponentInChildren<Item>();
		GOStatic.SetParent( _obj, this.gameObject );
		NGUITools.SetActive(_obj, false );

		_load = ResourceByOption.Load("Prefabs/Item_" + Item.eItemType.Shadow.ToString() + "TImeAttack" ) as GameObject;
		_obj = Instantiate(_load) as GameObject;
		this.m_ItemBox[1] = _obj.GetComponentInChildren<Item>();
		GOStatic.SetParent( _obj, this.gameObject );
		NGUITools.SetActive(_obj, false );

		_load = ResourceByOption.Load("Prefabs/Item_" + Item.eItemType.Bumper.ToString() + "TimeAttack" ) as GameObject;
		_obj = Instantiate(_load) as GameObject;
		this.m_ItemBox[2] = _obj.GetComponentInChildren<Item>();
		GOStatic.SetParent( _obj, this.gameObject );
		NGUITools.SetActive(_obj, false );
	}

	/// <summary>
	/// スピードアップアイテムを設定値分だけ生成させる。
	/// </summary>
	void InitSpeedUpList(){
		GameObject _load;
		GameObject _obj;
		// Loads the same speed-up prefab once per slot, filling all five slots.
		for(int i = 0; i < this.m_SpeedUpList.Length; i++) {
			_load  = ResourceByOption.Load("Prefabs/Item_" + Item.eItemType.SpeedUp.ToString() ) as GameObject;
			_obj = Instantiate(_load) as GameObject;
			this.m_SpeedUpList[i] = _obj.GetComponentInChildren<Item>();
			GOStatic.SetParent( _obj, this.gameObject );
			NGUITools.SetActive(_obj, false );
		}
	}

	/// <summary>
	/// ゴールラインを生成
	/// </summary>
	void InitGoalLine(){
		GameObject _load = ResourceByOption.Load("Prefabs/Item_" + Item.eItemType.GoalLine.ToString() ) as GameObject;
		GameObject _obj = Instantiate(_load) as GameObject;
		this.m_GoalLine = _obj.GetComponentInChildren<Item>();
		GOStatic.SetParent( _obj, this.gameObject );
		NGUITools.SetActive(_obj, false );
	}

	/// <summary>
	/// オイル進行達成用生成設定	
	/// </summary>
	void InitOil(){
		GameObject _load;
		GameObject _obj;
		for(int i = 0; i < this.m_OilAndCheckMeterItem.Length; i++ ) {
			// The prefab name comes from the slot index: i=0 gives Item_2000m and i=3 gives
			// Item_8000m.
			string _meter = (i * 2000 + 2000).ToString() + "m";
			_load = ResourceByOption.Load("Prefabs/Item_" + _meter ) as GameObject;
			_obj = Instantiate(_load) as GameObject;
			this.m_OilAndCheckMeterItem[i] = _obj.GetComponentInChildren<Item>();
			GOStatic.SetParent( _obj, this.gameObject );
			NGUITools.SetActive(_obj, false );
		}
	}

	/// <summary>
	/// 爆弾用ドラム生成設定
	/// </summary>
	void InitDropBumb(){
		GameObject _load = ResourceByOption.Load("Prefabs/Item_" + Item.eItemType.BombDrum.ToString() ) as GameObject;
		GameObject _obj;
		for (int i = 0; i < this.m_BombList.Length; i++) {
			_obj = Instantiate(_load) as GameObject;
			this.m_BombList[i] = _obj.GetComponentInChildren<Item>();
			GOStatic.SetParent( _obj, this.gameObject );
			NGUITools.SetActive(_obj, false );
			// Each drum gets a distinct name, Bomb0 to Bomb2.
			this.m_BombList[i].gameObject.name = "Bomb"+i;
		}
	}

	/// <summary>
	/// 方向指示ゴールラインを生成
	/// </summary>
	void InitDirectionCollider(){
		// Loaded from Prefabs/ without the Item_ prefix that the other prefabs use.
		GameObject _load = ResourceByOption.Load("Prefabs/" + Item.eItemType.DirectionCollider.ToString() ) as GameObject;
		GameObject _obj = Instantiate(_load) as GameObject;
		this.m_DirectionCollider = _obj.GetComponentInChildren<Item>();
		GOStatic.SetParent( _obj, this.gameObject );
		NGUITools.SetActive(_obj, false );
	}
	
	/// <summary>
	/// アイテムボックスをセットする。
	/// </summary>
	void SetItemBox(){
		Item.eItemType _itemType = Item.eItemType.Bumper;
		Item _item = null;

		// 取得確率を取得
		PlayerAbility _playerAbility = Player.instance.Ability;
	    //0=bumper,1=shadow,2=nitro
		var _rate = _playerAbility.m_ItemGetBumperRate + _playerAbility.m_ItemGetShadowRate + _playerAbility.m_ItemGetNitroRate;

		var _flagCount = 0;
        //0
        _flagCount += _playerAbility.m_ItemGetBumperRate > 0.0f ? 1 : 0;
        //1
        _flagCount += _playerAbility.m_ItemGetShadowRate > 0.0f ? 1 : 0;
        //2
        _flagCount += _playerAbility.m_ItemGetNitroRate > 0.0f ? 1 : 0;
		
		var _setRate = _rate / (4 - _flagCount);

		// 絶対に0%にしない場合のための割合(25%設定)
		int _d = 25;	// bumper
		int _s = 25;	// shaaow
		int _b = 25;	// nitro

		// 加算
		var _n = _d;
		// Each weight is a base of 25 plus the rate as a percentage. For example, bumper 0.5,
		// shadow 0.25 and nitro 0.25 give weights 75, 50 and 50.
		_n += _playerAbility.m_ItemGetBumperRate > 0.0f ? (int)(_playerAbility.m_ItemGetBumperRate * 100.0f) : (int)(-_setRate*100.0f);
		var _ss = _s;
		_ss += _playerAbility.m_ItemGetShadowRate > 0.0f ? (int)(_playerAbility.m_ItemGetShadowRate * 100.0f) : (int)(-_setRate*100.0f);
		var _bb = _b;
		_bb += _playerAbility.m_ItemGetNitroRate > 0.0f ? (int)(_playerAbility.m_ItemGetNitroRate * 100.0f) : (int)(-_setRate*100.0f);
		
		// つじつま合わせ
		var _sum = _n + _ss + _bb;
		_ss += _n;
		_bb += _ss;
		// The roll is repeated while the player is in nitro or has shadow time left and the pick
		// is Nitro or Shadow, so only a Bumper can come out in that state.
		for(;;){
			var _r = CustomRandom.Range(0,_sum);
			if(_n > _r){
				_itemType = Item.eItemType.Bumper;
			}else if(_ss > _r){
				_itemType = Item.eItemType.Shadow;
			}else{
				_itemType = Item.eItemType.Nitro;
			}
			// 二重チェック(ニトロ実行中、シャドーはアイテムボックスに出ない）
			if(Player.instance.IsNitroState() || Player.instance.m_ShadowPowerTime > 0f){
				if(_itemType == Item.eItemType.Nitro || _itemType == Item.eItemType.Shadow){ continue; }
			}
			break;
		}

		// Maps the chosen kind to its fixed pool slot from InitItemBox.
		if(_itemType == Item.eItemType.Nitro) {
			_item = this.m_ItemBox[0];
		}else if(_itemType == Item.eItemType.Shadow){
			_item = this.m_ItemBox[1];
		}else if(_itemType == Item.eItemType.Bumper){
			_item = this.m_ItemBox[2];
		}
		
		NGUITools.SetActive(_item.gameObject, true );
		// The lane is a random value shifted down by 2 so that it is centred on lane 0.
		_item.Init (CustomRandom.Range (0, 4 + 1) - 2);
	}

	/// <summary>
	/// スピードアップ
	/// </summary>
	void SetSpeedUpItem(){
		// The first item of a chain is placed on m_SpeedUpStartLine unchanged; each later item
		// steps one lane.
		if(this.m_SpeedUpCount == 0){
			Item _item = this.m_SpeedUpList[this.m_SpeedUpIndex++];
			_item.Init (this.m_SpeedUpStartLine);
			NGUITools.SetActive(_item.gameObject, true );
		}else{
			Item _item = this.m_SpeedUpList[this.m_SpeedUpIndex++];
			var _r = CustomRandom.Range(0,1 + 1);
			
			// Forces the step inward at the edges, keeping lanes within -2..2. At lane -2 a left
			// step (r=0) becomes right, giving -1; at lane 2 a right step becomes left.
			if(_r == 0 && this.m_SpeedUpStartLine-1 < -2) {
				_r = 1;
			}else if(_r == 1 && this.m_SpeedUpStartLine+1 > 2) {
				_r = 0;
			}
			
			if(_r == 0){
				// -= and += update m_SpeedUpStartLine itself, so the next item steps from this new
				// lane.
				_item.Init( this.m_SpeedUpStartLine -= 1 );
			}else{
				_item.Init( this.m_SpeedUpStartLine += 1 );
			}
			NGUITools.SetActive(_item.gameObject, true );
		}
		
		// スピードアップアイテムが終わった時繰り返し
		if(this.m_SpeedUpIndex >= this.m_SpeedUpList.Length - 01) {
			this.m_SpeedUpIndex = 0;
		}
	}

	/// <summary>
	/// ゴールラインをセットする。
	/// </summary>
	void SetGoalLine(){
		NGUITools.SetActive(this.m_GoalLine.gameObject, true );
		this.m_GoalLine.Init (0);
	}

	/// <summary>
	/// オイルチェックポイントをセットする。
	/// </summary>
	void SetCheckPoint(){
		NGUITools.SetActive(this.m_OilAndCheckMeterItem[this.m_CheckMeterCount].gameObject, true );
		this.m_OilAndCheckMeterItem[this.m_CheckMeterCount].Init (0);
		// Advancing after use keeps m_CheckMeterCount pointing at the next unused checkpoint.
		this.m_CheckMeterCount++;
	}

	/// <summary>
	/// 方向ゴールラインをセットする。
	/// </summary>
	void SetDirectionCollider(){
		NGUITools.SetActive(this.m_DirectionCollider.gameObject, true );
		this.m_DirectionCollider.Init (0);
	}
	
	/// <summary>
	/// 爆弾をセットする。
	/// </summary>
	public void SetDropBomb(int line, Vector3 position){
		int _fixedLine = line - 1;
		
		// ひとつめの爆弾ドラム配置処理　下か横下か(DropCount = 1 or 2)
		if(this.m_DropCount <= 2){
			for(int i = 0; i < this.m_BombList.Length ; i++ ){
				if(!NGUITools.GetActive(this.m_BombList[i].gameObject)){
					if (_fixedLine + i > 2 || _fixedLine + i < -2) { continue; }
					NGUITools.SetActive(this.m_BombList[i].gameObject, true);
					this.m_BombList[i].Init(_fixedLine + i, position);
				}
			}
			this.m_DropCount++;
			return;

			// ふたつめの爆弾ドラム配置処理　挿入(DropCount = 3 or 4)
		}else if(this.m_DropCount <= 4){
			var _r = CustomRandom.Range(0,1+1);
			
			// 下
			if(_r == 0){
				for(int i = 0; i < this.m_BombList.Length ; i++ ){
					if(!NGUITools.GetActive(this.m_BombList[i].gameObject)){
						if (_fixedLine + i > 2 || _fixedLine + i < -2) { continue; }
						NGUITools.SetActive(this.m_BombList[i].gameObject, true);
						this.m_BombList[i].Init(_fixedLine + i, position);
					}
				}
				
				// 横下	
			}else if(_r == 1){
				for(int i = 0; i < this.m_BombList.Length ; i++ ){
					if(!NGUITools.GetActive(this.m_BombList[i].gameObject)){
						// Skipping the lane equal to line leaves only line-1 and line+1, so the
						// middle lane stays open.
						if (_fixedLine + i > 2 || _fixedLine + i < -2 || _fixedLine + i == line) { continue; }
						NGUITools.SetActive(this.m_BombList[i].gameObject, true);
						this.m_BombList[i].Init(_fixedLine + i, position);
					}
				}
			}
			this.m_DropCount++;
			return;

			// みっつめの爆弾ドラム配置処理(DropCount = 5 or 6)
		}else if(this.m_DropCount <= 6){
			var _r = CustomRandom.Range(0,2+1);
			// 下
			if(_r == 0){
				for(int i = 0; i < this.m_BombList.Length ; i++ ){
					if(!NGUITools.GetActive(this.m_BombList[i].gameObject)){
						if (_fixedLine + i > 2 || _fixedLine + i < -2) { continue; }
						NGUITools.SetActive(this.m_BombList[i].gameObject, true);
						this.m_BombList[i].Init(_fixedLine + i, position);
					}
				}
				// 右下
			}else if(_r == 1){
				for(int i = 0; i < this.m_BombList.Length ; i++ ){
					if(!NGUITools.GetActive(this.m_BombList[i].gameObject)){
						if (_fixedLine + i > 2 || _fixedLine + i < -2 || _fixedLine + i == line) { continue; }
						NGUITools.SetActive(this.m_BombList[i].gameObject, true);
						this.m_BombList[i].Init(_fixedLine + i, position);
					}
				}
				// １つずれた下
			}else if(_r == 2){
				_fixedLine = line - 2;
				for(int i = 0; i < this.m_BombList.Length ; i++ ){
					if(!NGUITools.GetActive(this.m_BombList[i].gameObject)){
						if (_fixedLine + i*2 > 2 || _fixedLine + i*2 < -2) { continue; }
						NGUITools.SetActive(this.m_BombList[i].gameObject, true);
						this.m_BombList[i].Init(_fixedLine + i*2, position);
					}
				}
			}
			this.m_DropCount++;
		}
	}
}
