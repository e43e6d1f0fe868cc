using UnityEngine;

/// <summary>
/// A weapon's (or fist's, or foot's) hit collider. The attack animation events switch it on while
/// the attack lasts; a trigger with the other side while it can hit deals hitDamage through that
/// side's HealthController. The player's weapons hit enemies, an enemy's weapon hits the player.
/// </summary>
public class WeaponCollisionCheck : MonoBehaviour
{
	public bool canHit;
	public float hitDamage = 10f;
	public bool isPlayer = true;
	bool isDownAnim;
	bool isEnemyAttack;

	void Start()
	{
		// Weapons that AttackAnimationEventReciever never tells take the side of their owner.
		AttackAnimationEventReciever owner = GetComponentInParent<AttackAnimationEventReciever>();
		if (owner != null)
			isPlayer = owner.isPlayer;
	}

	public void SetIsPlayer(bool player)
	{
		isPlayer = player;
	}

	/// <summary>
	/// While its owner plays the down (defence) animation the weapon hits nothing.
	/// </summary>
	public void SetIsDownAnim(bool down)
	{
		isDownAnim = down;
	}

	/// <summary>
	/// An enemy's weapon hits only while the enemy's attack lasts.
	/// </summary>
	public void setEnemyAttack(bool attacking)
	{
		isEnemyAttack = attacking;
	}

	public void enableCollider()
	{
		SetCollider(true);
	}

	public void disableCollider()
	{
		SetCollider(false);
	}

	void SetCollider(bool on)
	{
		Collider weaponCollider = GetComponent<Collider>();
		if (weaponCollider != null)
			weaponCollider.enabled = on;
	}

	void OnTriggerEnter(Collider other)
	{
		if (!canHit || isDownAnim || (!isPlayer && !isEnemyAttack))
			return;
		string targetTag = isPlayer ? Constants.TANK3D_TAG_ENEMY : Constants.TANK3D_TAG_PLAYER;
		HealthController target = other.GetComponentInParent<HealthController>();
		if (target == null || !target.CompareTag(targetTag))
			return;
		target.getHitWithDamage(hitDamage, 0, true);
	}
}
