/*
 * Level selection button for the level named like this object. A PlayerPrefs key equal to that
 * name marks the level as unlocked and stores its star count, which fills in up to three star
 * textures. Without the key, cant stays false, the number shows the lock texture and touches are
 * ignored.
 */
using UnityEngine;

[System.Serializable]
public class levelman : MonoBehaviour {

	public Texture st;
	public Texture lockt;
	public GUITexture num;
	public GUITexture iland;
	public GUITexture star1;
	public GUITexture star2;
	public GUITexture star3;
	public int stars;
	public bool cant = false;

	
	
	public void Awake (){
		num = transform.FindChild("num").guiTexture;
		star1 = transform.FindChild("star1").guiTexture;
		star2 = transform.FindChild("star2").guiTexture;
		star3 = transform.FindChild("star3").guiTexture;
		iland = transform.FindChild("iland").guiTexture;
		if (PlayerPrefs.HasKey (gameObject.name)) {
		cant = true;
		// Stored values other than 1, 2 or 3 leave every star at its default texture.
		stars = PlayerPrefs.GetInt (gameObject.name);
		if (stars == 1) star1.texture = st;
		if (stars == 2) {
		star1.texture = st ;
		star2.texture = st ;
		}
		if (stars == 3) {
		star1.texture = st ;
		star2.texture = st ;
		star3.texture = st ;
		}
		} else {
		cant = false;
		num.texture = lockt;
		}
	}
	
	public void Update ( ){
	if (cant) {
	foreach (Touch t in Input.touches) {
		// The condition holds only for a touch on the island area outside the number and all three
		// stars drawn over it.
		if (!num.HitTest (t.position) && !star1.HitTest (t.position) && !star2.HitTest (t.position) && !star3.HitTest (t.position) && iland.HitTest (t.position)) {
		}
	}
	}
	}
	
	public void Main ( ) {
	}
}
