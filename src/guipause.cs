/*
 * Pause menu that freezes time and shows ads as soon as it is created, then reacts to touches on
 * three buttons. play restores time and closes the menu. levels restores time, spawns zagl and
 * loads the levels scene. controls toggles the stored cont preference between 0 and 1, swaps the
 * button texture and asks the Player to reread the setting through Updcon.
 */
using UnityEngine;

[System.Serializable]
public class guipause : MonoBehaviour {


	
	public GUITexture menu;
	public GUITexture play;
	public GUITexture cont;
	public Texture[] ctext ;
	private bool can = true;
	private bool canc = true;
	public GameObject zagl;

	
	
	
	public void Awake (){
		Time.timeScale = 0;
		AdvertisementHandler.ShowAds();
		menu = transform.FindChild("levels").guiTexture;
		cont = transform.FindChild("controls").guiTexture;
		play = transform.FindChild("play").guiTexture;
		if (PlayerPrefs.GetInt("cont") == 0) cont.texture = ctext[0];
		if (PlayerPrefs.GetInt("cont") == 1) cont.texture = ctext[1];
		
	}
	
	public void Update ( ){
	
		
		
			foreach ( Touch  t in Input.touches) {
			if (menu.HitTest (t.position) && can){
				can = false;
				AdvertisementHandler.HideAds();
				StartCoroutine("loadmenu");
						}
			if (cont.HitTest (t.position) && can) {
			can = false;
				StartCoroutine ("contr");
			}
			if (play.HitTest (t.position) && can){
				can = false;
				AdvertisementHandler.HideAds();
				StartCoroutine("playc");
			}
		}
			// Resetting only when no finger is down makes each held touch trigger a single button.
			if (Input.touchCount ==0) can = true;
		
		
	}
	
	public void playc ( ){
	Time.timeScale = 1;
		audio.Play ();
		Destroy ( gameObject );
	}
	
	public void loadmenu ( ){
	// timeScale is global and persists across scene loads, so it must be set back to 1 before
	// leaving.
	Time.timeScale = 1;
	Instantiate (zagl ,new  Vector3 (0.5f, 0.5f, 5), 	Quaternion.identity);
	audio.Play ();
	Application.LoadLevel ("levels");
	}
	
	public void contr ( ){
		canc = true;
		audio.Play ();
	if (PlayerPrefs.GetInt ( "cont") == 0 && canc) {
			PlayerPrefs.SetInt ( "cont", 1);
			cont.texture = ctext[1];
			canc = false;
		}
		
			if (PlayerPrefs.GetInt ( "cont") == 1 && canc) {
			PlayerPrefs.SetInt ( "cont", 0);
			cont.texture = ctext[0];
			canc = false;
			}
		// DontRequireReceiver prevents an error when the Player has no Updcon method.
		GameObject.FindGameObjectWithTag ("Player").SendMessage ( "Updcon",SendMessageOptions.DontRequireReceiver  );
	}
	
	public void Main ( ) {
	}
}
