using UnityEngine;
using System.Collections;

[System.Serializable]
public class prisoner : MonoBehaviour {

	private bool can=true;
	private GameObject player;
	private GameObject[] enemy;
	private bool canj=true;
	private int hidden=0;

	public void Awake () {
		player=GameObject.FindGameObjectWithTag("Player");
		enemy=GameObject.FindGameObjectsWithTag("Enemy");
		Physics.IgnoreCollision(player.collider,collider);

		foreach (GameObject go in enemy)
			Physics.IgnoreCollision(go.collider,collider);
	}

	/// <summary>
	/// Each contact waits 3 to 4.5 seconds and then hops, so every landing queues the next jump.
	/// </summary>
	public IEnumerator OnCollisionEnter ()
	{
			yield return new WaitForSeconds(Random.Range(3.0f,4.5f));
			rigidbody.AddForce(0, 5, 0, ForceMode.Impulse);
			audio.Play();
	}

	public void OnCollisionStay () {
		canj=true;
	}

	public void OnCollisionExit () {
		canj=false;
	}

	public void OnBecameVisible () {
		can=false;
	}

	/// <summary>
	/// The object is destroyed only if it stays off screen for one second; OnBecameVisible clears
	/// can and cancels this, and a later OnBecameInvisible starts the second again.
	/// </summary>
	public IEnumerator OnBecameInvisible () {
		print ("IIIIII");
		can=true;
		int mine=++hidden;
		yield return new WaitForSeconds(1);
		if (can && mine==hidden) {
			StopCoroutine("Jump");
			Destroy(gameObject);
		}
	}
}
