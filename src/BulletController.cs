/*
 * Short-lived projectile that destroys itself 0.5 s after spawning, or on its first collision with
 * anything not tagged "Rocket". Hitting an enemy applies this damage through HealthController and
 * raises that enemy's AIController runThreshold to 100.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
   	
	public GameObject explosionParticle;
	/// <summary>
	/// FireController overwrites this with its own damage value on each spawned shot.
	/// </summary>
	public float damage = 3.0f; // damage caused to player
	public float timeOut = 5.0f; // time to die in seconds
	
	
	
	public bool IsBullet;
	
	
	
	void Start()
	{
		Invoke("DestroyBullet",0.5f);
	}
	
	void OnCollisionEnter(Collision target){
		// Rocket contacts are ignored, so the bullet stays alive until its 0.5 s timer fires.
		if(target.gameObject.CompareTag("Rocket"))
		{
			return;
		}
		ContactPoint contact = target.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		
		//if bullet collides with targeted enemy
		if(target.gameObject.CompareTag(Constants.TANK3D_TAG_ENEMY))
		{ 
		   
		  target.gameObject.GetComponent<HealthController>().getHitWithDamage(damage, 1, true);
		  target.gameObject.GetComponent<AIController>().runThreshold = 100.0f;
		}
		
		
		
		Destroy(gameObject);
		
		
		     
	}

	void KillObject(){
	
	  ParticleEmitter emitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		if(emitter != null){
			emitter.emit = false;
		}
		ParticleAnimator anim = gameObject.GetComponentInChildren( typeof(ParticleAnimator) ) as ParticleAnimator;
		if(anim != null){
			anim.autodestruct = true;
		}
		
		transform.DetachChildren();
		Destroy(gameObject);
	}
	
	 void DestroyBullet()
	{
		Destroy(gameObject);
	}
}
