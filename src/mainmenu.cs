/*
 * Handles the main menu: touches on the play, exit and continue textures start the play coroutine,
 * quit, or open a contmenu instance, and can blocks further taps while that instance exists or a
 * level is loading.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainmenu : MonoBehaviour {

	public GUITexture pl;
	public GUITexture cont;
	public GUITexture exit;
	public GameObject contmenu;
	private GameObject tempinst;
	private bool can=true;
	private bool loading=false;
	public GameObject zagl;

		public void Awake () {
				Time.timeScale=1;

				 if (!PlayerPrefs.HasKey("cont")) {
				     PlayerPrefs.SetInt("cont", 0);
				     // The coroutine is started on the Scoreman component, so one must sit on this
				     // GameObject; it runs only when "cont" was not yet saved.
				     GetComponent<Scoreman>().StartCoroutine("SingGPG");
				}
		}

		public void Update () {

			if (Input.GetKey(KeyCode.Escape)) 
				Application.Quit();

			if (tempinst!=null)
				can=false;
			
			// Nothing shown sets loading back to false, so once play starts taps stay blocked
			// until the level changes.
			if (tempinst==null && !loading)
				can=true;

			foreach(Touch touch in Input.touches) {
				if (pl.HitTest(touch.position) && can && touch.phase==TouchPhase.Began)
					StartCoroutine("play");
				
				if (exit.HitTest(touch.position)	&&	can	&&	touch.phase==TouchPhase.Began)
					Application.Quit();
				
				if (cont.HitTest(touch.position)	&&	can	&&	touch.phase==TouchPhase.Began)
					tempinst=Instantiate(contmenu, Vector3.zero, Quaternion.identity) as GameObject;
				}
		}

		public IEnumerator play () {
				can=false;
				loading=true;
				audio.Play();
				for (int i=0;i<10;i++) {
					pl.transform.localScale=pl.transform.localScale+new Vector3(0.005f,0.005f,0.005f);
					yield return new WaitForSeconds(0.001f);
				}
				for (int i=0;i<10;i++) {
					pl.transform.localScale=pl.transform.localScale-new Vector3(0.005f,0.005f,0.005f);
					yield return new WaitForSeconds(0.001f);
				}
				Instantiate(zagl, new Vector3(0.5f,0.5f,0), Quaternion.identity);

				Application.LoadLevel("levels");
		}
}
