/*
 * An enemy that paces the player at 0.6 of its speed, never below 50, until it comes within
 * dropDistance along z. It then drops one item at its rounded lane: a random entry of dropItemType
 * outside TimeAttack, or a bomb in TimeAttack. After the drop it stops pacing until Init resets
 * isDrop.
 */
using UnityEngine;

public class EnemyDrop : Enemy
{
	private ItemGroup itemGroup;
	private bool isDrop;
	private TimeAttackManager m_TimeAttackManager;
	public float dropDistance = 30.0f;
	public float relativeTargetSpeed = 0.6f;
	public Item.eItemType[] dropItemType;
	public AudioSource dropSound;
	
	private void Awake()
	{
		itemGroup = FindObjectOfType(typeof(ItemGroup)) as ItemGroup;
		m_TimeAttackManager = FindObjectOfType(typeof(TimeAttackManager)) as TimeAttackManager;
	}
	
	public override void Init(int _line)
	{
		base.Init(_line);
		isDrop = false;
	}
	
	/// <summary>
	/// Called from Enemy.Update on every unpaused frame; once isDrop is set, it returns
	/// immediately.
	/// </summary>
	protected override void _Update()
	{
		if (isDrop)
		{
			return;
		}

		Car player = Player.instance;

		targetSpeed = player.speed * 0.6f;
		targetSpeed = Mathf.Max(targetSpeed, 50.0f);
		
		Vector3 playerPos = player.mTrans.position;
		Vector3 myPos = mTrans.position;
		float distance = Mathf.Abs(playerPos.z - myPos.z);
		if (distance <= dropDistance)
		{
			int ln;
			float l = myPos.x / Background.lineSpace;
			ln = (int)(l + (l < 0 ? -0.5f : 0.5f));

			if (CRSystem.Instance.StageLevel != CRSystem.ePlayLevel.TimeAttack)
			{
				itemGroup.SetDropItem(dropItemType[CustomRandom.Range(0, dropItemType.Length)], ln, myPos);
			}
			else if (CRSystem.Instance.StageLevel == CRSystem.ePlayLevel.TimeAttack)
			{
				m_TimeAttackManager.m_ItemManager.SetDropBomb(ln, myPos);
			}
			
			Player.instance.SendMessage("OnShowTutorial", TutorialManager.eMessageType.PTTutorial9);
			if (dropSound)
			{
				dropSound.Play();
			}
			
			isDrop = true;
		}
	}
}
