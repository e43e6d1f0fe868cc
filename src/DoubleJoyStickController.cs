/*
 * Turns two on-screen joysticks into ShipController commands each frame: one stick turns the
 * turret, the other drives the hull or idles it.
 */
using UnityEngine;

public class DoubleJoyStickController : MonoBehaviour
{
    public UMJDemo_Joystick TankControlJoyStick;
    public UMJDemo_Joystick TurretControlJoyStick;

    public ShipController Tank;

    /// <summary>
    /// A drive-stick force below 20 counts as released; direction must pass ±60 sideways or ±50
    /// forward/back to register.
    /// </summary>
    private const float touchForce = 20f;
    private const float touchX = 60f;
    private const float touchY = 50f;

    private const float touchForceTurret = 30f;
    private const float touchXTurret = 30f;

    void Update()
    {
        // The turret turns only with force above 30 and x beyond ±30; otherwise no turret call is
        // made, not even an idle one.
        if (TurretControlJoyStick.JSK_TouchForce > touchForceTurret)
        {
            if (TurretControlJoyStick.JSK_Direction.x > touchXTurret)
            {
                Tank.turnTurretRight();
            }
            else if (TurretControlJoyStick.JSK_Direction.x < -touchXTurret)
            {
                Tank.turnTurretLeft();
            }
        }

		if (TankControlJoyStick.JSK_TouchForce < touchForce)
        {
            Tank.setIdle();
        }
        else
        {
            
            // The four checks are independent, so direction (70, 60) calls moveForward and
            // moveRight in the same frame.
            if (TankControlJoyStick.JSK_Direction.y > touchY)
            {
                Tank.moveForward();
            }
            if (TankControlJoyStick.JSK_Direction.y < -touchY)
            {
                Tank.moveBackward();
            }
            if (TankControlJoyStick.JSK_Direction.x > touchX)
            {
                Tank.moveRight();
            }
            if (TankControlJoyStick.JSK_Direction.x < -touchX)
            {
                Tank.moveLeft();
            }
        }
    }
}
