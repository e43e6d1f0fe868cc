using UnityEngine;

/// <summary>
/// The gun in a firing enemy's hand: the shot its fire animation calls for (AIController's
/// animFireEvent) plays the shot sound, flashes the muzzle and hurts the player through its
/// HealthController.
/// </summary>
public class EnemyShooting : MonoBehaviour
{
	public AudioClip shotSound;
	public GameObject muzzleFlash;
	public float flashTime = 0.1f;

	public void Shoot(float damage)
	{
		if (shotSound != null && audio != null)
		{
			audio.PlayOneShot(shotSound);
		}
		if (muzzleFlash != null)
		{
			muzzleFlash.SetActive(true);
			Invoke("HideFlash", flashTime);
		}
		GameObject player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
		if (player != null && player.GetComponent<HealthController>() != null)
		{
			player.GetComponent<HealthController>().getHitWithDamage(damage, 0, true);
		}
	}

	void HideFlash()
	{
		muzzleFlash.SetActive(false);
	}
}
