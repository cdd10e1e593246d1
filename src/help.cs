/*
 * Keeps the slides hidden until the Player is inside this trigger, shows them while it stays and
 * hides them again once it leaves.
 */
using UnityEngine;

[System.Serializable]
public class help : MonoBehaviour {


     public GameObject [] slides;	
public  void  Awake (){
	foreach ( GameObject slide in  slides) {
	slide.SetActive  (false);
	}
}

	
	/// <summary>
	/// Runs on every physics step while the Player is inside.
	/// </summary>
	public void OnTriggerStay (Collider other){
		if (other.gameObject.tag == "Player") {
		foreach ( GameObject slide in  slides) {
	slide.SetActive  (true);
			}	
		}
	}
	
	public void OnTriggerExit (Collider other){
		if (other.gameObject.tag == "Player") {
		foreach ( GameObject slide in  slides) {
	slide.SetActive  (false);
			}
		}
	}

	public void Main ( ) {
	}
}
