/*
 * Drives the tank from an on-screen joystick and turns its turret from a second finger, or from
 * the mouse in Windows builds. Joystick events store the drag vector and the finger holding the
 * stick. Update passes the drag to ControlChanged and then clears it, so the stick must report
 * again each frame to keep driving. Update also toggles the movement sound. It then follows one
 * non-joystick touch and turns its horizontal movement into turret rotation, broadcast through two
 * static actions.
 */
using UnityEngine;

public class SingleJoyStickController : MonoBehaviour
{
    #region Attributes
	const float touchForce = 0.1f;
	const float touchX = 60f;
	const float touchY = 50f;

	public CNJoystick joystick;
	public ShipController Tank;
	public GameObject TankBody;
    const float turretTorque = 15f;
	
	GameObject turret;
	float turretY;
	bool isJoystickTouch = false;
	
	Touch joystickFinger;
	Vector3 DragVector;
	
	
	float PreviousY;
    float PreviousX;
	float DirectionX;
	float DirectionY;
	Tank3DSoundManager soundManager;
    #endregion

	void OnFingerLifted()
	{
        isJoystickTouch = false;
	}
	
	void OnFingerTouched(CNAbstractController controller)
	{
        isJoystickTouch = true;
	}
	
	/// <summary>
	/// If the stick's finger is the one steering the turret, the turret drag is released so it does
	/// not follow the stick.
	/// </summary>
	void OnTouchReference(Touch joyTouch)
	{
		joystickFinger = joyTouch;

		if (myFingerId == joyTouch.fingerId)
		{
			myFingerId = -1;
		}
	}
	
	void OnEnable()
	{

		if (joystick == null)
		{
			joystick = FindObjectOfType<CNJoystick>();
		}
		// look for joystick in the scene if one doesn't exist here already

		if (joystick == null)
		{
			return;
		}
		joystick.ControllerMovedEvent += OnMove;
		joystick.FingerTouchedEvent += OnFingerTouched;
		joystick.FingerLiftedEvent += OnFingerLifted;
		joystick.TouchReferenceEvent += OnTouchReference;

	}
	
	void OnDisable()
	{
		if (joystick == null) return;
		joystick.ControllerMovedEvent -= OnMove;
		joystick.FingerTouchedEvent -= OnFingerTouched;
		joystick.FingerLiftedEvent -= OnFingerLifted;
		joystick.TouchReferenceEvent -= OnTouchReference;
	}

	public void ResetControls()
	{
		OnEnable();
	}
	
	void OnMove(Vector3 dragVector)
	{
		DragVector = dragVector;
	}




    /// <summary>
    /// Static, so every instance raises the same actions; they start as no-ops so they can be
    /// invoked without listeners. The left action receives a negative factor.
    /// </summary>
    public static System.Action<float> OnTurnTurretLeft = (float a) => { };
	public static System.Action<float> OnTurnTurretRight = (float a) => { };
	
    /************************* Start() *****************************/
	void Start()
	{
		turret = Tank.toFollow;
		turretY = turret.transform.rotation.eulerAngles.y;
		soundManager=FindObjectOfType<Tank3DSoundManager>();
		// Replaces any inspector-assigned joystick with the first one found in the scene.
		joystick = FindObjectOfType<CNJoystick>();
	}
	
	float lastVal;

	private int myFingerId = -1;
    private Vector3 lastTouchPosition = Vector3.zero;
    private bool isMouseDown = false;

    /************************* Update() *****************************/
    void Update()
    {
        Tank.ControlChanged(DragVector);
		// The movement sound stops only when the stick's Y is unchanged from last frame and lies
		// between -0.1 and 0.1: 0.05 on two frames stops it, 0.5 plays it.
		if ((lastVal == DragVector.y) && (lastVal < (touchForce)) && (lastVal >-0.1f))
		{
			soundManager.Stop(Tank3DSoundManager.Sound.TankMove);
		}
		else
		{
			soundManager.Play(Tank3DSoundManager.Sound.TankMove);
		}
		lastVal = DragVector.y;
		// Cleared so that a frame with no move event drives with zero input.
		DragVector=Vector3.zero;

        Vector3 moveVector = Vector3.zero;

        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isMouseDown = true;
                lastTouchPosition = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0) && isMouseDown)
            {
                isMouseDown = false;
            }

            // Mouse drags turn the turret only while the joystick is not being touched.
            if (isMouseDown && !isJoystickTouch)
            {
                moveVector = Input.mousePosition - lastTouchPosition;
                lastTouchPosition = Input.mousePosition;
            }
        }
        else
        {
            int fingerCount = Input.touchCount;

            if (fingerCount > 0)
            {

                // With no turret finger yet, the first newly begun touch that is not the
                // joystick's finger is claimed.
                if (myFingerId == -1)
                {
                    for (int i = 0; i < fingerCount; i++)
                    {
                        Touch touch = Input.GetTouch(i);
                        if (isJoystickTouch && touch.fingerId == joystickFinger.fingerId)
                        {
                            continue;
                        }
                        if (touch.phase == TouchPhase.Began)
                        {
                            isMouseDown = true;
                            lastTouchPosition = touch.position;
                            myFingerId = touch.fingerId;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < fingerCount; i++)
                    {
                        Touch touch = Input.GetTouch(i);

                        if (isJoystickTouch && touch.fingerId == joystickFinger.fingerId)
                        {
                            continue;
                        }

                        if (myFingerId == touch.fingerId &&
                            (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
                        {
                            isMouseDown = false;
                            myFingerId = -1;
                            break;
                        }
                    }

                    if (myFingerId != -1)
                    {
                        // Looked up by fingerId, because a touch's index can change between frames
                        // while its fingerId stays the same.
                        Touch touch = Input.GetTouch(FindMyFingerId());
                        
                        Vector3 curTouchPosition = touch.position;

                        moveVector = curTouchPosition - lastTouchPosition;
                        lastTouchPosition = curTouchPosition;
                    }
                }
            }
            else
            {
                isMouseDown = false;
                myFingerId = -1;
            }
        }

        // Movements of 1 pixel or less are ignored. The factor is the drag over a quarter of the
        // screen width: 80 pixels on a 1280-wide screen gives 0.25, and 320 or more gives the full
        // 1.
        if (moveVector.x > 1f || moveVector.x < -1f)
        {
            if (moveVector.x > 0)
            {
                float turnFactor = Mathf.Clamp(moveVector.x / (Screen.width / 4f), 0, 1);

                Tank.turnTurretRight(turnFactor);
                OnTurnTurretRight(turnFactor);
            }
            else
            {
                float turnFactor = Mathf.Clamp(moveVector.x / (Screen.width / 4f), -1, 0);

                // The tank gets the factor as a positive size, while OnTurnTurretLeft receives the
                // negative value.
                Tank.turnTurretLeft(-turnFactor);
                OnTurnTurretLeft(turnFactor);
            }
        }
    }

    /// <summary>
    /// Returns the current index of the claimed finger, or -1 if no touch has that fingerId.
    /// </summary>
    private int FindMyFingerId()
    {
        int fingerCount = Input.touchCount;
        for (int i = 0; i < fingerCount; i++)
        {
            if (Input.GetTouch(i).fingerId == myFingerId)
            {
                return i;
            }
        }
        return -1;
    }
}
