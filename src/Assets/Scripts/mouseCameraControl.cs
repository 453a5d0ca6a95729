/*
 * Start finds the Player-tagged target once; each LateUpdate sets the camera's rotation from yaw
 * and pitch, which the mouse changes only after EnableFreeLook, then places the camera height
 * above the target and distance back along its new forward.
 */
using UnityEngine;

public class mouseCameraControl : MonoBehaviour {

	public float distance = 5.0f;
	public float height = 2.0f;
	public float sensitivity = 3.0f;
	float yaw = 0;
	float pitch = 15.0f;
	bool freeLook = false;
	GameObject target;

	public void EnableFreeLook() {
		freeLook = true;
	}

	public float DistanceToTarget() {
		return (transform.position - target.transform.position).magnitude;
	}

	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
	}

	//Stay behind and above the player, turn around it with the mouse
	void LateUpdate () {
		if(freeLook) {
			yaw += sensitivity*Input.GetAxis("Mouse X");
			// Pitch stays within -10 to 80 degrees; yaw has no bound.
			pitch = Mathf.Clamp(pitch - sensitivity*Input.GetAxis("Mouse Y"), -10.0f, 80.0f);
		}
		transform.rotation = Quaternion.Euler(pitch, yaw, 0);
		transform.position = target.transform.position + height*Vector3.up - distance*transform.forward;
	}
}
