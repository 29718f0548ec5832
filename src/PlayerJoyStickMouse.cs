/*
 * Works like the touch joystick, but takes mouse input on desktop and touch input on Android and
 * iPhone. The player is again chosen each frame by HorseSwitch. On mobile, the hold is rebuilt
 * every frame from the touches over the texture, and an Ended phase of the stored finger resets
 * the knob. moveJoyStick reads the mouse or the stored touch position, sets speed and the clip,
 * and then moveHorseWithRotation turns the animal. The animal moves only along its facing, never
 * sideways.
 */
using UnityEngine;

public class PlayerJoyStickMouse : MonoBehaviour
{
	public Transform player;
	/// <summary>
	/// Set to 0.5, 1.5 or 3 by moveJoyStick.
	/// </summary>
	private float speed = 1f;
	public float playerSpeed = .5f;
	public float maxJoyDelta = 0.05f;
    private ClickListeners mClickListener;
	private CharacterController  controller;
	public GameObject MainCamera;
    public bool isMovingBackWard;
    private Vector3 joystickOriginalPos;
    private Vector3 joyDelta;
    private Transform joyTrans;
	private bool isJoyStickTouched = false;
	private int animIndex = 3;
	private float distanceSpeed;
	/// <summary>
	/// Screen position of the touch last seen over the texture; on mobile it takes the place of the
	/// mouse position.
	/// </summary>
	private Vector3 TouchPosition;
	private string[] AnimationClipsIdle;
	private string[] AnimationClipsWalk;
	/// <summary>
	/// 0 until the first hit and -1 after a release.
	/// </summary>
	private int fingerId;
	private AudioScript mAudioScript;

    void Start()
    {
        mClickListener = player.GetComponent<ClickListeners>();
        joyTrans = transform;
        joystickOriginalPos = transform.position;
		AnimationClipsIdle = new string[]{"Idle","Idle","Idle","Idle","Idle","Idle"};
		AnimationClipsWalk = new string[]{"Trot","Trot","Gallop"};
	}

    void Update()
	{
			if (StaticVariables.HorseSwitch) {
				player = GameObject.FindGameObjectWithTag ("Pony").transform;
			} else if (!StaticVariables.HorseSwitch) {
				player = GameObject.FindGameObjectWithTag ("Horse").transform;
			}
			controller = player.GetComponent<CharacterController>();
			if (player.animation.IsPlaying ("Gallop")) {
				player.animation ["Gallop"].speed = 1.3f;
			}
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Cleared every frame, so on mobile the stick counts as held only while some touch is
            // over the texture. A finger that slides off stops driving, and the knob stays where
            // it was.
            isJoyStickTouched = false;
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (guiTexture != null)
                {
                    // The !isJoyStickTouched test makes the first touch over the texture, in index
                    // order, win.
                    if (guiTexture.HitTest(Input.GetTouch(i).position) && !isJoyStickTouched)
                    {
                        TouchPosition = Input.GetTouch(i).position;
                        isJoyStickTouched = true;
                        fingerId = Input.GetTouch(i).fingerId;
                    }
                }
                // Runs after the hit test in the same pass, so a stored finger that ends over the
                // texture still releases the stick.
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    if (Input.GetTouch(i).fingerId == fingerId)
                    {
                        isJoyStickTouched = false;
                        joyTrans.position = joystickOriginalPos;
                        fingerId = -1;
                        StaticVariables.isHorseMoving = false;
                        runIdleAnim();
                    }
                }
            }
        }
        else
        {
            // On desktop a press counts only over the texture, while a release anywhere ends the
            // hold; between the two the knob follows the cursor even off the texture.
            if (Input.GetMouseButtonDown(0))
            {
                if (guiTexture != null)
                {
                    if (guiTexture.HitTest(Input.mousePosition))
                    {
                        isJoyStickTouched = true;
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isJoyStickTouched = false;
                joyTrans.position = joystickOriginalPos;
                StaticVariables.isHorseMoving = false;
                runIdleAnim();
            }
        }
		if (isJoyStickTouched) {
			joyTrans.position = moveJoyStick ();
						moveHorseWithRotation ();
			}
    }

	Vector3 moveJoyStick()
    {
        // Starts from the mouse position; on mobile the stored touch position replaces it.
        float TouchedOnGuiTextureX = (Input.mousePosition.x / Screen.width);
        float TouchedOnGuiTextureY = (Input.mousePosition.y / Screen.height);
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
            TouchedOnGuiTextureX = (TouchPosition.x / Screen.width);
            TouchedOnGuiTextureY = (TouchPosition.y / Screen.height);
		}
        Vector3 newPos = Vector3.ClampMagnitude(new Vector3(TouchedOnGuiTextureX - joystickOriginalPos.x, TouchedOnGuiTextureY - joystickOriginalPos.y, 0), maxJoyDelta) + joystickOriginalPos;
        joyDelta = new Vector3((-1) * (newPos.y - joystickOriginalPos.y), 0, newPos.x - joystickOriginalPos.x);
		distanceSpeed = Vector3.Distance(newPos,joystickOriginalPos);
		
		// Uses the knob's position from the previous frame; below 0.11 forces the slowest band.
		if (joyTrans.position.y < 0.11)
		{
			isMovingBackWard = true;
		}
		else
		{
			isMovingBackWard = false;
		}
		// Below 0.04 gives speed 0.5, 0.04 to 0.07 gives 1.5, and above 0.07 gives 3. With
		// maxJoyDelta at 0.05, speed 3 is never reached.
		if (distanceSpeed < 0.04f || isMovingBackWard)
		{
			speed = .5f;
			runWalkAnim(1);
		}
		else if (distanceSpeed >= 0.04 && distanceSpeed <= 0.07)
		{
			speed = 1.5f;
			runWalkAnim(0);

		}
		else if (distanceSpeed > 0.07)
		{
			speed = 3f;
			runWalkAnim(2);

		}
		if (!StaticVariables.isHorseAnimatingJumporRearUp)
		{
			MainCamera.SetActive(true);
		}
		return newPos;
    }
	public void runIdleAnim()
	{
		if (!StaticVariables.isHorseAnimatingJumporRearUp)
		{
			player.animation.Play(AnimationClipsIdle[animIndex]);
			animIndex++;
			if (animIndex > 5)
			{
				animIndex = 1;
			}
		}
	}
	public void runWalkAnim(int animIndexX)
	{
		if (!StaticVariables.isHorseAnimatingJumporRearUp)
		{
			player.animation.Play(AnimationClipsWalk[animIndexX]);
		}
	}

    public void moveHorseWithRotation()
    {
		if (!StaticVariables.isStandAnimRunning)
        { 
			// Degrees per frame: z 0.05 at speed 1.5 gives 0.75 degrees.
			player.Rotate(player.up * joyDelta.z* speed* 10);
			// Backward moves at a fixed 20 units per second; forward moves at playerSpeed times
			// speed, so 0.5 × 1.5 gives 0.75 units per second.
			if (isMovingBackWard)
			{
				controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime*20f * -1f));
			}
			else
			{
				controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
			}
			StaticVariables.isHorseMoving = true;
        }
    }    
}
