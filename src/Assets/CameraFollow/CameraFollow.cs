/*
 * Moves the camera each physics step 5% of the way toward the target's x, with y held at 0 and z
 * at -10.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

public GameObject target;

Vector3 targetPos;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void FixedUpdate () {


		// With no target, or the target left of -3, the camera settles on x = -3, so it never
		// follows past that edge.
		if (target && target.transform.position.x > -3f) {
			
			Vector3 targetPos = new Vector3 (target.transform.position.x, 0f, -10f);
			
			transform.position = Vector3.Lerp (transform.position, targetPos, 0.05f);
		} else {
			Vector3 targetPos = new Vector3 (-3f, 0f, -10f);
			
			transform.position = Vector3.Lerp (transform.position, targetPos, 0.05f);
		}
	}
}
