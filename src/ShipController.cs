/*
 * Moves a six-wheeled tank from two inputs that are summed in FixedUpdate. Key and turret-follow
 * methods set per-side speeds, while ControlChanged turns the joystick into shared drive torque,
 * brake and rear-wheel steering. Torque reaches the wheels only on objects tagged PlayerTank. Each
 * physics step also recomputes the backward flag, which moveLeft and moveRight read to flip their
 * turning direction in reverse. Turret methods rotate toFollow directly.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Drives the tank through six wheel colliders: each side's wheels take the stick's t_speed plus
/// that side's speed (speedLeft, speedRight) from the keys, and the stick's t_brake.
/// </summary>
public class ShipController : MonoBehaviour
{
	private const float steerTorque = 1.0f;			// turning torque
	private const float steerBiasHigh = 1.05f;          // slight bias to one side when turning
	private const float steerBiasLow = 1.00f;
	private const float tireDispTorque = 10f;
	private const float speedMax = 70f;
	private const float chainBias = 0.1f; 

	private float speedLeft;				// current speed of left wheel
	private float speedRight;               // current speed of right wheel

	private bool backward = false;          // flag to indicate that we're moving backward
    
	public WheelCollider leftFront;
	public WheelCollider leftMiddle;
	public WheelCollider leftBack;
	public WheelCollider rightFront;
	public WheelCollider rightMiddle;
	public WheelCollider rightBack;
	private float t_speed;
	private float t_brake;

	public GameObject toFollow;

	public float forwardTorque = 500f;
	private float backwardTorque = 40.0f;
	public float turretTorque = 0.5f;
	
	private void Start()
	{
		// A centre of mass 1.8 units below the origin lowers the body's balance point and makes
		// tipping less likely.
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0f, -1.8f, 0f);

		//constant that grants a slower speed for going backwards
		backwardTorque = forwardTorque * 2.0f / 3.0f;



		//start stationary
		speedLeft = 0f;
		speedRight = 0f;
		backward = false;
	}

	public float t_speed_max = 10f;

	public void setIdle()
	{
		// target speed is 0
		speedLeft = 0f;
		speedRight = 0f;
	}


	/// <summary>
	/// Sets both sides to the larger speed to end a turn: left 500 and right -500 become 500 and
	/// 500.
	/// </summary>
	public void setIdleRotation()
	{
		if (speedLeft > speedRight) {
			speedRight = speedLeft;
		} else {
			speedLeft = speedRight;
		}
	}
	public void followTurret()
	{
		// Both angles are brought into 0..360, and bodyAngle becomes the body's offset from the
		// turret, wrapped into -180..180. turretAngle is zero after the subtraction. Within 5
		// degrees the tank drives forward; otherwise it spins in place. A body at 350 and a turret
		// at 10 give -20, which drives the left side forward and the right side back.
		float bodyAngle = (transform.rotation.eulerAngles.y + 360)%360;
		float turretAngle = (toFollow.transform.rotation.eulerAngles.y + 360)%360;
		bodyAngle -= turretAngle;
		turretAngle -= turretAngle;


		if (bodyAngle < -180) {
			bodyAngle += 360;
		}

		if (bodyAngle > 180) {
			bodyAngle -= 360;
		}

		if( turretAngle + 5> Mathf.Abs(bodyAngle))
		{
			moveForward ();
		}
		else if (bodyAngle > turretAngle) {
			speedLeft =- forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}
		else if(bodyAngle < turretAngle)
		{
			speedLeft = forwardTorque * steerTorque * steerBiasHigh;
			speedRight = -forwardTorque * steerTorque * steerBiasLow;
		}
	}
	public float t_streerAngle = 10f;

	public void moveForward()
	{
		// target forward speed is forwardTorque
		speedLeft = forwardTorque;
		speedRight = forwardTorque;
	}

	public void moveBackward()
	{
		// target backward speed is backwardTorque
		speedLeft = -backwardTorque;
		speedRight = -backwardTorque;
	}

	public void moveLeft()
	{

		if (!backward)
		{
			// With forwardTorque 500, this gives -500 on the left and 577.5 on the right, because
			// 1.05 × 1.1 = 1.155.
			speedLeft = -forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh*1.1f;
		}
		else
		{
			speedLeft =forwardTorque * steerTorque * steerBiasLow;
			speedRight = -forwardTorque * steerTorque * steerBiasHigh*1.1f;
		}
	}

	public void moveRight()
	{
		// target speed is forwardTorque
		if (!backward)
		{
			speedLeft = forwardTorque * steerTorque * steerBiasHigh;
			speedRight = -forwardTorque * steerTorque * steerBiasLow;
		}
		else
		{
			speedLeft = -forwardTorque * steerTorque * steerBiasHigh;
			speedRight = forwardTorque * steerTorque * steerBiasLow;
		}
	}

	public void turnTurretLeft()
	{
		// Rotates by turretTorque degrees per call, so a held key turns the turret once per frame.
		toFollow.transform.Rotate(new Vector3(0,-turretTorque,0));
	}

	public void turnTurretRight()
	{
		toFollow.transform.Rotate(new Vector3(0,turretTorque,0));
	}
	/// <summary>
	/// The factor overloads scale the step; the joystick passes a factor from 0 to 1.
	/// </summary>
	public void turnTurretLeft(float factor)
	{
		toFollow.transform.Rotate(new Vector3(0,-turretTorque*factor,0));
	}
	
	public void turnTurretRight(float factor)
	{
		toFollow.transform.Rotate(new Vector3(0,turretTorque*factor,0));
	}
	
	void LateUpdate()
	{
	}
	
	public void fireRocket()
	{
		StartCoroutine(fireRocketCoroutine());

	
	
	}
	
	private IEnumerator fireRocketCoroutine()
	{
		yield return null;
	}

    public void fireGuidedRocket()
    {
        // Plays only on the player tank, and only while sound is enabled.
        if( gameObject.CompareTag("PlayerTank") && Methods.isSoundEnabled)
            GetComponent<AudioSource>().Play();
    }
	

	public void ControlChanged(Vector3 change)
	{
		// Stick Y scales forwardTorque: 0.5 gives 250. A brake of the same size applies only when
		// the stick opposes the middle-left wheel's spin. At exactly 0 rpm, t_brake keeps its
		// previous value.
		t_speed = (change.y) * forwardTorque;
		if(leftMiddle.rpm > 0){
			if(change.y < 0)
				t_brake = Mathf.Abs(change.y)*forwardTorque;
			else t_brake = 0;
		}
		else if(leftMiddle.rpm < 0){
			if(change.y > 0)
				t_brake = Mathf.Abs(change.y)*forwardTorque;
			else t_brake = 0;
		}
		// The rear wheels steer only outside a dead zone of ±0.3, with the sign inverted: x 0.5
		// with t_streerAngle 10 gives -5 degrees.
		if(change.x > 0.3 || change.x < -0.3f){
			
			leftBack.steerAngle = change.x*(-t_streerAngle);
			rightBack.steerAngle = change.x*(-t_streerAngle);
		}
		else{
			leftBack.steerAngle = 0;
			rightBack.steerAngle = 0;
		}
		// Stick torque is cut at t_speed_max rpm forward (10) and at half that in reverse (-5).
		// Key speeds still apply.
		if (leftMiddle.rpm >= t_speed_max) {
			t_speed = 0;
		} else if(leftMiddle.rpm <= -(t_speed_max/2)){
			t_speed = 0;
		}
	}

	private void FixedUpdate()
	{
		// if we're moving really fast, reduce controls to avoid spiraling
		if (CompareTag("PlayerTank"))
		{
			// The halving repeats on every physics step above 70 rpm, so the key speeds shrink by
			// powers of two until a key sets them again.
			if (Mathf.Abs(rightMiddle.rpm) > speedMax || Mathf.Abs(leftMiddle.rpm) > speedMax)
			{
				speedLeft /= 2;
				speedRight /= 2;
			}
			leftFront.motorTorque = t_speed + speedLeft;
			leftMiddle.motorTorque = t_speed + speedLeft;
			leftBack.motorTorque = t_speed + speedLeft;
			rightFront.motorTorque = t_speed + speedRight;
			rightMiddle.motorTorque = t_speed + speedRight;
			rightBack.motorTorque = t_speed + speedRight;
			leftFront.brakeTorque = t_brake;
			leftMiddle.brakeTorque = t_brake;
			leftBack.brakeTorque = t_brake;
			rightFront.brakeTorque = t_brake;
			rightMiddle.brakeTorque = t_brake;
			rightBack.brakeTorque = t_brake;

			// Recomputed each step: reverse counts only when both middle wheels turn below -2 rpm.
			backward = false;

			if (rightMiddle.rpm < -2.0f && leftMiddle.rpm < -2.0f)
			{
				backward = true;
			}

			
		}
	}
}
