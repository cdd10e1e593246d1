/*
 * Touch menu with a levels button, which plays a sound and removes this menu, and a controls
 * button, which flips the stored cont preference between 0 and 1 and shows the matching ctext
 * texture.
 */
using UnityEngine;

[System.Serializable]
public class guicontrols : MonoBehaviour {


	
	public GUITexture menu;
	public GUITexture cont;
	public Texture[] ctext ;
	/// <summary>
	/// can blocks further actions until every finger lifts, so a held touch fires one button once.
	/// </summary>
	private bool can = true;
	private bool canc = true;

	public void Awake (){
		menu = transform.FindChild("levels").guiTexture;
		cont = transform.FindChild("controls").guiTexture;
		// Any stored value other than 0 or 1 leaves the texture unchanged.
		if (PlayerPrefs.GetInt("cont") == 0) cont.texture = ctext[0];
		if (PlayerPrefs.GetInt("cont") == 1) cont.texture = ctext[1];
	}
	
	public void Update ( ){
		foreach ( Touch  t in Input.touches) {
			if (menu.HitTest (t.position) && can) {
				can = false;
				StartCoroutine ("loadmenu");
			}
			if (cont.HitTest (t.position) && can) {
				can = false;
				StartCoroutine ("contr");
			}
		}
		
			if (Input.touchCount ==0) can = true;
	}
	
	public void loadmenu ( ){
		audio.Play ();
		Destroy (gameObject);
	}
	
	public void contr ( ){
		canc = true;
		audio.Play ();
	// canc keeps the second check from flipping the value straight back after this one sets it to
	// 1.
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
	}
	
	public void Main ( ) {
	}
}
