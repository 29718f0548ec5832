/*
 * Drives the selected animal from a touch joystick drawn by this object's GUI texture. Each frame
 * it picks the Pony-tagged or Horse-tagged object from StaticVariables.HorseSwitch as the player.
 * It then tracks one finger: a touch that hits the texture holds the stick, and lifting every
 * finger releases it and plays idle. While held, moveJoyStick places the knob and sets joyDelta,
 * speed and the walk clip. moveHorseWithRotation runs after it, because it reads those values to
 * turn the animal and move its CharacterController.
 */
using UnityEngine;

public class PlayerJoyStick : MonoBehaviour
{
	public Transform player;
	/// <summary>
	/// Multiplier set by moveJoyStick to 1, 2 or 3 from the knob's distance; it scales both turning
	/// and moving.
	/// </summary>
	private float speed = 1f;
	public float playerSpeed = .5f;
	/// <summary>
	/// Largest knob offset in viewport units. With 0.05 the distance never passes 0.07, so the
	/// speed-3 gallop band needs a larger value.
	/// </summary>
	public float maxJoyDelta = 0.05f;
	private CharacterController  controller;
	public GameObject MainCamera;
    private bool isMovingBackWard;
    /// <summary>
    /// Rest position of the knob in viewport space, taken in Start; the knob snaps back here on
    /// release.
    /// </summary>
    private Vector3 joystickOriginalPos;
    /// <summary>
    /// x is the negated vertical offset and z the horizontal offset, so the horizontal part turns
    /// the animal and the vertical part moves it.
    /// </summary>
    private Vector3 joyDelta;
    private Transform joyTrans;
    private bool isJoyStickTouched = false;
    /// <summary>
    /// -1 while no finger is held.
    /// </summary>
    private int touchToWatch = -1;
    private float distanceSpeed;
    /// <summary>
    /// Starts at 3; runIdleAnim then cycles it through 1..5.
    /// </summary>
    private int animIndex = 3;
    private string[] AnimationClipsIdle;
    private string[] AnimationClipsWalk;
	private AudioScript mAudioScript;

	void Start()
	{
		joyTrans = transform;
		joystickOriginalPos = transform.position;
		// Every entry names the same clip, so the idle cycle always plays Idle.
		AnimationClipsIdle = new string[]{"Idle","Idle","Idle","Idle","Idle","Idle"};
		// Indexes 0 and 1 play Trot and index 2 plays Gallop; moveJoyStick picks them by speed
		// band.
		AnimationClipsWalk = new string[]{"Trot","Trot","Gallop"};

	}

    void Update()
    {
		if(StaticVariables.HorseSwitch){
			// The player is looked up again every frame, so flipping HorseSwitch takes effect at
			// once; an object with the tag must exist, or .transform is read on null.
			player = GameObject.FindGameObjectWithTag("Pony").transform;
		}else if(!StaticVariables.HorseSwitch){
			player = GameObject.FindGameObjectWithTag("Horse").transform;
		}
		controller = player.gameObject.GetComponent<CharacterController>() ;
		if(player.animation.IsPlaying("Gallop")){
			player.animation["Gallop"].speed = 1.3f;
		}
		// While paused, no input is read and the knob stays where it was left.
		if (!StaticVariables.game_Pause)
        {
            // New touches are only searched while nothing is held. The finger of the first touch
            // that hits the texture is stored.
            if (Input.touchCount > 0 && !isJoyStickTouched)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (guiTexture != null)
                    {
                        if (guiTexture.HitTest(Input.GetTouch(i).position))
                        {
                            isJoyStickTouched = true;
                            StaticVariables.isTouch = true;
                            touchToWatch = Input.GetTouch(i).fingerId;
                            break;
                        }
                    }
                }
            }
            else if (Input.touchCount == 0 && isJoyStickTouched)
            {
                // Release is seen only when no touches remain, so lifting the stick finger while
                // another finger stays down keeps the stick held.
                isJoyStickTouched = false;
                StaticVariables.isTouch = false;
                joyTrans.position = joystickOriginalPos;
                touchToWatch = -1;
                StaticVariables.isHorseMoving = false;
                runIdleAnim();
            }
            if (isJoyStickTouched && Input.touchCount > 0)
            {
                if (Input.GetTouch(0).position.x < Screen.width/1)
                {
                    joyTrans.position = moveJoyStick();
                    moveHorseWithRotation();
                }
                else
                {
                    isJoyStickTouched = false;
                    joyTrans.position = joystickOriginalPos;
                    runIdleAnim();
                }
            }
        }
    }

    Vector3 moveJoyStick()
    {
        // Dividing by the screen size turns pixels into 0..1 viewport units, the same space as the
        // texture position. For example, x = 480 on a 960-wide screen gives 0.5. The watched touch
        // is found by its finger, as its index drops when an earlier finger lifts.
        Touch watched = Input.GetTouch(0);
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).fingerId == touchToWatch)
                watched = Input.GetTouch(i);
        }
        float TouchedOnGuiTextureX = (watched.position.x / Screen.width);
        float TouchedOnGuiTextureY = (watched.position.y / Screen.height);
        // Example: rest at (0.15, 0.15) and a touch at (0.25, 0.15) give offset 0.1, clamped to
        // 0.05, so the knob sits at (0.2, 0.15). The z of newPos is always the rest z.
        Vector3 newPos = Vector3.ClampMagnitude(new Vector3(TouchedOnGuiTextureX - joystickOriginalPos.x, TouchedOnGuiTextureY - joystickOriginalPos.y, 0), maxJoyDelta) + joystickOriginalPos;
        // For the knob above, joyDelta is (0, 0, 0.05): no forward push, only a turn.
        joyDelta = new Vector3((-1) * (newPos.y - joystickOriginalPos.y), 0, newPos.x - joystickOriginalPos.x);
        distanceSpeed = Vector3.Distance(newPos,joystickOriginalPos);
		
        // Tests the knob's position from the previous frame, not newPos; below 0.11 counts as
        // backward and forces the slowest band.
        if (joyTrans.position.y < 0.11)
        {
            isMovingBackWard = true;
        }
        else
        {
            isMovingBackWard = false;
        }
        // Bands by distance: under 0.04 gives speed 1 with Trot, 0.04 to 0.07 gives speed 2 with
        // Trot, and above 0.07 gives speed 3 with Gallop.
        if (distanceSpeed < 0.04f || isMovingBackWard)
        {
            speed = 1f;
			runWalkAnim(1);
        }
        else if (distanceSpeed >= 0.04 && distanceSpeed <= 0.07)
        {
            speed = 2f;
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
			// Wraps from 5 to 1, so index 0 is never played.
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
            // The turn is in degrees per frame: z 0.05 at speed 2 gives 1 degree each frame.
            player.Rotate(player.up * joyDelta.z * speed* 10);
            // Pushing the knob up makes joyDelta.x negative, and the -1 factor turns that into
            // forward motion. Example: an upward offset of 0.05 with playerSpeed 0.5 and speed 2
            // moves 0.75 units per second forward.
            controller.Move((player.forward * joyDelta.x - player.right * joyDelta.z) * playerSpeed * Time.deltaTime * -1f * speed*15);
			// Cleared again when the stick is released.
			StaticVariables.isHorseMoving = true;
        }
    }    
}
