using UnityEngine;

/// <summary>
/// The gun in a firing enemy's hand: the shot its fire animation calls for (AIController's
/// animFireEvent) is fired as EnemyGunFire fires it.
/// </summary>
public class EnemyShooting : EnemyGunFire
{
	public void Shoot(float damage)
	{
		OnGunFired(damage);
	}
}
