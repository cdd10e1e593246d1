/*
 * Runs a level-select screen: Awake shows each button as locked or unlocked from saved keys named
 * after the buttons, Update pans the camera by finger drag, eases it toward the nearer of two
 * anchors when no finger is down, and turns a short tap into a raycast, and LoadEff pulses the
 * tapped button before loading the scene named after it. The can and buttoncan flags block taps
 * and the back button while that pulse runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class levels : MonoBehaviour {

	public GameObject[] buttons;
	public GUITexture arrow;
	public Texture ri;
	public Texture le;
	public float xs;
	public float ys;
	public Texture back;

	public Transform first;
	public Transform next;
	public Transform target;
	public float smoothTime = 0.3F;
	private float yVelocity = 0.0F;
	private float xVelocity = 0.0F;
	private float newPositionY = 0.0F;
	private float newPositionX = 0.0F;

	public float speed=0.5f;

	public Texture[] nums;

	public Texture locktext;
	public Texture[] stars;
	public int lev;

	private bool can=true;

	private RaycastHit  hit;
	private Ray ray;

	private bool canload=false;

	private bool buttoncan=true;

	public GUISkin sk;


	public GameObject zagl;

	private float dpos;

	private int score;

		public void Awake () {
			xs=Screen.width/10;
			ys=Screen.height/10;

				Time.timeScale=1;

				 // Seeding key "1" lets a button named "1" show as unlocked with stars[0] on a
				 // first run.
				 if (!PlayerPrefs.HasKey("1"))
				     PlayerPrefs.SetInt("1", 0);
				if (!PlayerPrefs.HasKey("Score"))
				     PlayerPrefs.SetInt("Score", 0);
				// Both buttons and nums must hold at least 40 entries.
				for (int i = 0;i<40; i++) {
					if (!PlayerPrefs.HasKey(buttons[i].name)) {
						buttons[i].renderer.materials[1].mainTexture=locktext;
						buttons[i].renderer.materials[0].mainTexture=stars[0];
						// Renaming to "lock" keeps LoadEff from loading a scene for this button.
						buttons[i].name="lock";
					}
					print(i);

					if (PlayerPrefs.HasKey(buttons[i].name)) {
						buttons[i].renderer.materials[1].mainTexture=nums[i];
						// The saved value indexes stars, so it must stay within that array's
						// bounds.
						buttons[i].renderer.materials[0].mainTexture=stars[PlayerPrefs.GetInt(buttons[i].name)];
					}
				}
		}

		public void Update () {
			if (Input.GetKey(KeyCode.Escape)) {
				buttoncan=false;
				Instantiate(zagl, new Vector3(0.5f,0.5f,0), Quaternion.identity);
				Application.LoadLevel("menu");
			}

			// Установка указателей на направление движения
			if (Vector3.Distance(first.position, transform.position) < Vector3.Distance(next.position, transform.position)) 
			{
				arrow.texture=ri;
				// When both distances are equal neither branch runs and target keeps its last
				// value.
				target=first;
			}
			if (Vector3.Distance(first.position, transform.position) > Vector3.Distance(next.position, transform.position))
			{
				arrow.texture=le;
				target=next;
			}

			// Медленное замедление скорости камеры
			if (target!=null && Input.touchCount<=0) {
				// Easing only runs with no finger down, so it doesn't fight the drag.
				newPositionY = Mathf.SmoothDamp(transform.position.y, target.position.y, ref yVelocity, smoothTime);
				newPositionX = Mathf.SmoothDamp(transform.position.x, target.position.x, ref xVelocity, smoothTime);
				
				transform.position = new Vector3(newPositionX, newPositionY, transform.position.z);
			}

			if (Input.touchCount > 0 && can) {
				if (Input.GetTouch(0).phase==TouchPhase.Began) {
					ray=camera.ScreenPointToRay(Input.GetTouch(0).position);
					canload=Physics.Raycast(ray, out hit, 1000);
				}

				// A move of over 0.2 pixels in one frame turns the tap into a drag and cancels the
				// load.
				if (Input.GetTouch(0).deltaPosition.magnitude>0.2f)
					canload=false;

				if (Input.GetTouch(0).phase==TouchPhase.Ended && canload==true) {
					print(hit.collider.gameObject.name);
					StartCoroutine("LoadEff");
				}

			}

			foreach(Touch touch in Input.touches)
			dpos = touch.deltaPosition.x;

			Vector3 pos=transform.position;
			// With speed 0.5 the camera moves halfway to x - dpos: a 10-pixel rightward drag
			// shifts x by -5.
			pos.x=Mathf.SmoothStep(transform.position.x,transform.position.x-dpos,speed);
			transform.position=pos;

			pos=transform.position;
			pos.x=Mathf. Clamp(transform.position.x, 1, 105);
			transform.position=pos;
		}

		public void OnGUI () {
			GUI.skin=sk;
			if (buttoncan && GUI.Button(new Rect(0, ys*8.5f, xs*0.9f, ys*1.3f), back)){
				Destroy(GameObject.FindGameObjectWithTag("muss"));
				buttoncan=false;
				Instantiate(zagl, new Vector3(0.5f,0.5f,0), Quaternion.identity);
				Application.LoadLevel("menu");
				}

		}

	public IEnumerator LoadEff() {

		// Without a hit collider the coroutine only resets both flags.
		if (hit.collider!=null) {

			print ("hui");
			can=false;
			buttoncan=false;
			
			audio.Play();
			// Ten steps of 0.005 grow each axis by 0.05, then the next loop shrinks it back.
			for (int i=0;i<10;i++) {
				hit.collider.transform.localScale=hit.collider.transform.localScale+new Vector3(0.005f,0.005f,0.005f);
				yield return new WaitForSeconds(0.01f);
			}
			for (int i=0;i<10;i++) {
				hit.collider.transform.localScale=hit.collider.transform.localScale-new Vector3(0.005f,0.005f,0.005f);
				yield return new WaitForSeconds(0.01f);
			}
			// The button's name is used as the scene name.
			if (hit.collider.gameObject.name!="lock"){
				Instantiate(zagl, new Vector3(0.5f,0.5f,0), Quaternion.identity);
				Destroy(GameObject.FindGameObjectWithTag("muss"));
				Application.LoadLevel(hit.collider.gameObject.name);
			}
		} 
		can=true;	
		buttoncan=true;
	}

}
