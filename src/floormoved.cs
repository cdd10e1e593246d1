/*
 * Drives the child platform back and forth between its starting position and the child target, one
 * FixedUpdate step at a time, only while timeScale is exactly 1.
 */
using UnityEngine;

[System.Serializable]
public class floormoved : MonoBehaviour {

 	public Transform target;
	
	private Vector3 start;
	private Vector3 dir ;
	public string state =  "up";
	public float speed =  1f;
	public Transform platform;
	
	public void Awake (){
	// Both children must exist, because Awake reads the platform's position at once and
	// FixedUpdate uses both.
	target = transform.FindChild("movedtar");
	platform = transform.FindChild("movedplatform");
	start = platform.position;
	}
	
	public void FixedUpdate ( ){
	if (Time.timeScale == 1) {
	if  (state == "up")  {
	dir = target.position - platform.position;
	dir = dir.normalized;
	platform.rigidbody.MovePosition ( platform.rigidbody.position + dir*speed*Time.deltaTime);
	// Switching within 1 unit stops the platform before it overshoots; after switching, the down
	// block runs in the same step.
	if (Vector3.Distance (platform.position, target.position ) < 1) state = "down";
		}
	
	if (state == "down") {
	dir =   start  - platform.position;
	dir = dir.normalized;
	platform.rigidbody.MovePosition (platform.rigidbody.position + dir*speed*Time.deltaTime);
	if (Vector3.Distance (platform.position,start ) < 1) state = "up";
		}
	}	
	print ( platform.rigidbody.velocity);
		
	}
	
	public void Update ( ){
	if (Time.timeScale == 0 ) {

		}
	}
	
	public void Main ( ) {
	}
}
