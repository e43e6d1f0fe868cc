using UnityEngine;

/// <summary>
/// The firing enemy's gun: each shot AIController asks for plays the shot sound, flashes the
/// muzzle and hurts the player through its HealthController.
/// </summary>
public class EnemyGunFire : MonoBehaviour
{
	public AudioClip fireSound;
	public GameObject muzzleFlash;
	public float flashTime = 0.1f;

	public void OnGunFired(float damage)
	{
		if (fireSound != null && audio != null)
		{
			audio.PlayOneShot(fireSound);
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
