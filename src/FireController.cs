/*
 * Fires force-driven rounds when both the reload time and the gun-straight flag allow it. Each
 * fireBullets call either spawns a copy of rocketConstant aimed along this transform's yaw, or
 * adds the frame time to the reload counter, so reload only builds while the method keeps being
 * called. Delay sets Constants.isGunStraight after 0.4 s through GunStraight.
 */
using UnityEngine;

public class FireController : MonoBehaviour {
	
	public GameObject smoke;
	public ConstantForce rocketConstant;
	public GameObject ignoreCollision;
	public GameObject shell;
	
	public GameObject shellPos;
	public float bulletSpeed;
	public float damage;
	
	public float ammoCount;
	
	private ConstantForce spawnedBullet;
	private BulletController bullet;
	
	
	public bool OverrideDamage = false;
	

	private float gunReload;
	
	public LineRenderer gunLine;
	
	void Start () {
		
	}

	public void Delay()
	{
		Invoke("GunStraight",0.4f);
	}
	public void GunStraight()
	{

		   Constants.isGunStraight = true;
	}
	
	public float range=100.0f;
	private Ray shootRay;
	private RaycastHit shootHit;
	
	
	public void fireBullets()
	{
		
      if(gunReload > Constants.gunFireRate && Constants.isGunStraight)
        {
			    bulletSpeed = 20;
			
				spawnedBullet = (ConstantForce)Instantiate(rocketConstant, transform.position, transform.rotation );
				spawnedBullet.relativeForce = new Vector3(0,0,bulletSpeed);
				
				// Heading comes from yaw, using 3.14 for pi. For example, at 90 degrees x is about
				// 1 and z about 0, giving a velocity of roughly (20, 0, 0).
				float xDirection = Mathf.Sin((transform.rotation.eulerAngles.y * 3.14f)/180);
				float zDirection = Mathf.Cos((transform.rotation.eulerAngles.y * 3.14f)/180);
			 	
				spawnedBullet.rigidbody.velocity = new Vector3(xDirection * bulletSpeed,0.0f,zDirection * bulletSpeed);
			 
			
				
				
			 bullet = spawnedBullet.gameObject.GetComponent( typeof( BulletController ) ) as BulletController;
			 bullet.damage = damage;
				
  		     gunReload = 0.0f;
        }
	    else
	    {
		    gunLine.enabled = false;
		    gunReload += Time.deltaTime;	
	    }
	
	}
	
	
}
