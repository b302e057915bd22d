using UnityEngine;

/// <summary>
/// A pickup or obstacle on the road. It scrolls with the player's travel and is handed to the
/// player when they touch.
/// </summary>
public class Item : Car
{
	/// <summary>
	/// Values 6 to 15 index ItemGroup's special items and 19 to 22 its drop gold, so those runs
	/// must stay where they are.
	/// </summary>
	public enum eItemType
	{
		Coin = 0,
		Oil,
		SpeedUp,
		Barricades,
		BombDrum,
		DropXmasItem,
		Gold10 = 6,
		Gold20,
		Gold30,
		Gold50,
		Nitro,
		Bumper,
		Magnet,
		Shadow,
		DropAlphabet = 16,
		Weapon,
		Star,
		DropGold10 = 19,
		DropGold20,
		DropGold30,
		DropGold50,
		GoalLine,
		DirectionCollider,
	}

	// Unset until a prefab names it; the Hurdle and drop classes handle their own hits.
	public eItemType itemType = (eItemType)(-1);
	public GameObject getEffectPrefab;
	public bool isDestroy = true;
	public bool isSelfMove = true;
	// A scattered reward falls to the road in an arc; placed items keep their height.
	float m_FallSpeed;
	bool m_IsFalling;

	// Items placed by index stand in a row ahead of the player, one gap apart.
	const float ms_StartZ = 80.0f;
	const float ms_IndexGap = 3.0f;

	public virtual void Init(int line)
	{
		Init(line, 0);
	}

	public virtual void Init(int line, int index)
	{
		Init(line, new Vector3(0f, 0f, ms_StartZ + index * ms_IndexGap));
	}

	public virtual void Init(int line, int pos, int height)
	{
		Init(line, new Vector3(0f, height * 1.75f, pos));
	}

	/// <summary>
	/// The lane decides x; y and z are taken from the position.
	/// </summary>
	public virtual void Init(int line, Vector3 position)
	{
		position.x = Mathf.Clamp(line, -2, 2) * Background.lineSpace;
		InitScatter(line, position);
		m_IsFalling = false;
	}

	/// <summary>
	/// Keeps the whole position, so scattered rewards may land between lanes.
	/// </summary>
	public void InitScatter(int line, Vector3 position)
	{
		mTrans = transform;
		type = eType.Item;
		if (baseData == null)
			baseData = GetComponentInChildren<BaseData>();
		targetLine = mLine = Mathf.Clamp(line, -2, 2);
		mTrans.localPosition = position;
		isDestroy = false;
		isSelfMove = true;
		m_IsFalling = true;
		m_FallSpeed = parabolaSpeed;
		if (!carList.Contains(this))
			carList.Add(this);
	}

	void Update()
	{
		Player player = Player.instance;
		if (player.isPause || player.isTutorial)
			return;

		Vector3 pos = mTrans.localPosition;
		if (pos.z < -5.0f)
		{
			NGUITools.SetActive(gameObject, false);
			isDestroy = true;
			carList.Remove(this);
			return;
		}
		if (isDestroy || !isSelfMove)
			return;

		pos.z -= player.moveLength;
		if (m_IsFalling && pos.y > 0.0f)
		{
			m_FallSpeed -= gravity * Time.deltaTime;
			pos.y = Mathf.Max(0.0f, pos.y + m_FallSpeed * Time.deltaTime);
		}
		mTrans.localPosition = pos;
	}

	public override void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		if (crashSound != null)
			crashSound.Play();
		if (getEffectPrefab != null)
		{
			GameObject effect = Instantiate(getEffectPrefab) as GameObject;
			GOStatic.SetParent(effect, dest.gameObject);
			effect.GetComponent<ParticleSystem>().Play();
		}
		isDestroy = true;
		carList.Remove(this);
		NGUITools.SetActive(gameObject, false);
	}
}
