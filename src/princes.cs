/*
 * On wake, turns off physics collisions between this object's collider and the Player-tagged
 * object and every Enemy-tagged object present then.
 */
using UnityEngine;

[System.Serializable]
public class princes : MonoBehaviour {

	private bool can=true;
	private GameObject player;
	private GameObject[] enemy;
	private bool canj=true;

	public void Awake () {
		player=GameObject.FindGameObjectWithTag("Player");
		enemy=GameObject.FindGameObjectsWithTag("Enemy");
		Physics.IgnoreCollision(player.collider,collider);

		foreach (GameObject go in enemy)
			Physics.IgnoreCollision(go.collider,collider);
	}
}
