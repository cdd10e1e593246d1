using UnityEngine;
using System.Collections;

[System.Serializable]
public class fade : MonoBehaviour {
    public Texture[] images; // For making it easier to slide the tex in/out
    public float sec=5; // How long the delay between fading should be
    public int st;

    private bool load;


    private float xs;

    private float ys;


    public IEnumerator Start () {
        foreach(Texture tex in images){
            // This statement will call to increase the alpha
        	guiTexture.texture=tex;
            // Alpha rises to 0.5, not 1, and the fade out starts from 0.5, so the images never
            // show at full opacity.
            yield return StartCoroutine(Fade(0f, 0.5f, 1f));
            yield return new WaitForSeconds(sec);
            // This statement will decrease
            yield return StartCoroutine(Fade(0.5f, 0.0f, 1f));
            print (images.Length);

        }

		// Setting load makes OnGUI show the loading label while scene st loads.
		load=true;
		Application.LoadLevel (st);
    }

	public void Awake () {
		Time.timeScale=1;
	}

    public IEnumerator Fade (float start, float end, float length) {
        // The length is in seconds; i rises by deltaTime / length per frame, so length 1 takes
        // about one second. The loop ends before i reaches 1, so the final alpha may stop just
        // short of end.
        for(float i = 0.0f; i < 1; i += Time.deltaTime * (1 / length)) {
            float x=Mathf.Lerp(start, end, i);
            Color clr =guiTexture.color;
		clr.a=x;
		guiTexture.color=clr;
            yield return null;
        }
    }



		public void OnGUI () {

			ys=Screen.height/10;
			xs=Screen.width/10;

		if (load)
			GUI.Label(new Rect(xs*4.6f, ys*4.6f, xs*3.75f, ys*4.166f), "LOADING...");

			}
}
