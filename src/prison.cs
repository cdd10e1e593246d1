using UnityEngine;

[System.Serializable]
public class prison : MonoBehaviour {

	private Vector3 norm;
	public GameObject eff;
	public GameObject prisoner;

	public void Start () {
	}

	// When two collider types, in this case a player and a trigger collide...
	public void OnTriggerEnter (Collider other) {
		norm=Vector3.Normalize(transform.position-other.transform.position);
		// The prison breaks only when norm.y is -0.5 or below, that is, when the other collider
		// sits mostly above it, as on a landing from the top.
		if (norm.y<=-0.5f) {
			other.rigidbody.AddForce(0,15,0,ForceMode.Impulse);

			// A "Door" object must exist, because Find returns null and SendMessage on it throws;
			// DontRequireReceiver only covers a missing Pr method.
			GameObject.Find("Door").SendMessage("Pr",SendMessageOptions.DontRequireReceiver);
			Instantiate(eff,transform.position,Quaternion.identity);
			Instantiate(prisoner,transform.position,Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
