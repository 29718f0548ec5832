/*
 * Keeps the camera behind and above a pivot in LateUpdate, so it runs after movement has been
 * applied. The pivot and height come from HorseSwitch each frame. The yaw and the height are eased
 * toward the target's, while the distance stays fixed.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCS : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

	void  LateUpdate (){
		if (StaticVariables.HorseSwitch){
				target = GameObject.FindGameObjectWithTag("PonyPivot").transform;
				height = 0.29f;
		}else if(!StaticVariables.HorseSwitch){
				target = GameObject.FindGameObjectWithTag("HorsePivot").transform;
				height = 0.82f;
			}
        // A missing pivot leaves the camera where it is.
        if (!target)
            return;
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
		
        // The damping times deltaTime is the fraction closed per frame: 3 × 0.02 closes 6% of the
        // angle gap.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping* Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        // The position is rebuilt from the target each frame, so only the angle and the height lag
        // behind.
        transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x,currentHeight, transform.position.z);
        transform.LookAt(target);
    }
    
}
