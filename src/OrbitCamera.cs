/*
 * Drives a camera around a target. Update turns the camera toward the target and eases it toward a
 * point one unit behind it. LateUpdate runs after every Update, and whenever a target is set it
 * overwrites both position and rotation with an orbit set by one-finger drags and smoothed with
 * SmoothDamp. So the orbit placement is what gets rendered. A drag also sets the shared
 * isTouchScreen flag, which MainScript uses to enable this component.
 */
using UnityEngine;

public class OrbitCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 60.0f;
    public float ySpeed = 30.0f;
    public float yMinLimit = -20;
    public float yMaxLimit = 80;
    public float smoothTime = 0.3f;

    private float x = 0.0f;
    private float y = 0.0f;
    private Touch touch;

    private float xSmooth;
    private float ySmooth;
    private float xVelocity;
    private float yVelocity;

    private Vector3 posSmooth = Vector3.zero;
    private Vector3 posVelocity = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(466.1f, 3.9f, -25.3f);
        
        Vector3 angles = transform.eulerAngles;
        // The drag angles start from the camera's current orientation. xSmooth and ySmooth start
        // at 0, so the view first eases from 0 toward these angles.
        x = angles.y;
        y = angles.x;
        
        // Make the rigid body not change rotation
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }
    }
    void Update()
    {
        Vector3 Diff = target.position - transform.position;
        transform.forward = Diff;  
        
        Vector3 target_pos = target.position - target.forward;
        Vector3 Dist = target_pos - transform.position;
        // Each frame covers 5 × deltaTime of the remaining gap. At 60 fps that is about 8 percent
        // per frame.
        transform.position += Dist*5.0f*Time.deltaTime;
	}
    void LateUpdate()
    {
        if (target)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    StaticVariables.isTouchScreen = true;
                    touch = Input.GetTouch(0);
                    // A 10-pixel horizontal drag adds 10 × 60 × 0.02 = 12 degrees of yaw. Dragging
                    // up lowers the pitch by 0.6 degrees per pixel.
                    x += touch.deltaPosition.x * xSpeed * 0.02f;
                    y -= touch.deltaPosition.y * ySpeed * 0.02f;
                    y = ClampAngle(y, yMinLimit, yMaxLimit);
                }
            }
            
            // SmoothDamp eases toward the target angles over roughly smoothTime seconds. The pitch
            // is clamped as it is dragged and again after smoothing.
            xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);
            ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);
            ySmooth = ClampAngle(ySmooth, yMinLimit, yMaxLimit);
            Quaternion rotation = Quaternion.Euler(ySmooth, xSmooth, 0);

            posSmooth = target.position;
            
            transform.rotation = rotation;
            
            // The camera sits distance units back along the rotated view direction. With no
            // rotation it is at the target minus (0, 0, 10).
            transform.position = rotation * new Vector3(0.0f, 0.0f, -distance) + posSmooth;
        }
    }
    
    /// <summary>
    /// Wraps once by 360 before clamping. For example, 370 becomes 10 and stays 10, while 100
    /// clamps to 80 with the default limits.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360) angle += 360;
        if (angle > 360) angle -= 360;
        
        return Mathf.Clamp(angle, min, max);
    }	
}
