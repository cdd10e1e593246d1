/*
 * When another collider enters from above, this pushes it upward, spawns eff, blasts nearby
 * non-Player rigidbodies away and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class explode : MonoBehaviour {


	private Vector3 norm ;
	public GameObject eff;
	private Collider[] objects;


	public void Start () {
	
	}
	
	public void OnTriggerEnter ( Collider other   ){
		norm = Vector3.Normalize (transform.position - other.transform.position);
		// norm points from the other object to this one, so y at or below -0.5 means the other
		// came from above, within about 60 degrees of straight down.
		if (norm.y <= -0.5f) {
		other.rigidbody.AddForce (0,15,0,ForceMode.Impulse);
		Instantiate (eff, transform.position, Quaternion.identity);
		objects = Physics.OverlapSphere(transform.position, 10);
		foreach (Collider  hit  in objects) {
	
			if (hit.rigidbody && hit.gameObject.tag != "Player") hit.rigidbody.AddExplosionForce(50, transform.position, 5f, 5f, ForceMode.Impulse);
		}
		Destroy (gameObject);
		}

	}
	
	public void Main () {
	}
}
