/*
 * Maps keyboard input to the tank each frame: Space fires with a camera shake, A and D turn the
 * turret while held, and the arrow keys set wheel speeds while held.
 */
using UnityEngine;

public class KeyBoardController : MonoBehaviour
{
	public ShipController Tank;

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			// apply screen shake effect when bullet fires
			GameObject.FindGameObjectWithTag("cameraholder").GetComponent<CameraEffects> ().fireShakeCamera();

			// bullet fire
			Tank.fireRocket();
		}

		if ( Input.GetKey(KeyCode.A))
		{
			Tank.turnTurretLeft();
		}

		if ( Input.GetKey(KeyCode.D))
		{
			Tank.turnTurretRight();
		}


		// Releasing any arrow zeroes both speeds. The held-key checks below run later in the same
		// frame, so an arrow still held restores its speed at once.
		if (Input.GetKeyUp(KeyCode.UpArrow) ||
			Input.GetKeyUp(KeyCode.DownArrow) ||
			Input.GetKeyUp(KeyCode.LeftArrow) ||
			Input.GetKeyUp(KeyCode.RightArrow) 
			)
		{
			Tank.setIdle();
		}

		if (Input.GetKey(KeyCode.UpArrow))
		{
			Tank.moveForward();
		}

		if (Input.GetKey(KeyCode.DownArrow))
		{
			Tank.moveBackward();
		}

		if (Input.GetKey(KeyCode.RightArrow))
		{
			Tank.moveRight();
		}

		if (Input.GetKey(KeyCode.LeftArrow))
		{
			Tank.moveLeft();
		}
	}
}
