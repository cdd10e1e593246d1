/*
 * Level exit door that tallies coins, prisoners and kills through Co, Pr and En messages, and
 * opens when enough prisoners are freed. After a half-second grace period, it shows the lose menu
 * once when no Player-tagged object remains. When the player touches the open door, it plays the
 * win sound, records the level in PlayerPrefs, and creates the win menu with the tallies.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WinDoor : MonoBehaviour
{
    public int prisoners;
    public int enemys;
    public int coins;
    /// <summary>
    /// Defaults to 1, so the door stays shut until at least one prisoner is counted.
    /// </summary>
    public int needprisoners;
    public Texture doortex;
    public GameObject menu;
    private GameObject m;
    public bool open;
    private GameObject player;
    public GameObject menulose;
    private bool canlose;
    public AudioClip audiowin;
    public AudioClip audiolose;

    public WinDoor()
    {
        needprisoners = 1;
    }

    public virtual IEnumerator Start()
    {
        // Unity runs an IEnumerator Start as a coroutine; the delay keeps the loss check off while
        // the Player may not yet be found.
        yield return new WaitForSeconds(0.5f);
        canlose = true;
    }

    public virtual void Update()
    {
        if (GameObject.FindGameObjectWithTag("Player") == null && canlose)
        {
            canlose = false;
            audio.PlayOneShot(audiolose);
            Instantiate(menulose, Vector3.zero, Quaternion.identity);
        }

        // The check repeats every frame once met, so open never goes back to false.
        if (prisoners >= needprisoners)
        {
            renderer.material.mainTexture = doortex;
            open = true;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && open)
        {
            audio.PlayOneShot(audiowin);
            // The key named by this scene's build index unlocks the next level; a rating it holds stays.
            PlayerPrefs.SetInt(Application.loadedLevel.ToString(), PlayerPrefs.GetInt(Application.loadedLevel.ToString()));
            m = ((GameObject)Instantiate(menu, Vector3.zero, Quaternion.identity));
            // SendMessage delivers synchronously, so all three counts reach the menu before its
            // first Update.
            m.SendMessage("Coi", coins, SendMessageOptions.DontRequireReceiver);
            m.SendMessage("Enm", enemys, SendMessageOptions.DontRequireReceiver);
            m.SendMessage("Pre", prisoners, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void Co()
    {
        coins++;
    }

    public virtual void Pr()
    {
        prisoners++;
    }

    public virtual void En()
    {
        enemys++;
    }
}
