/*
 * Runs the level-failed screen with two buttons. The first touch on one of them plays this
 * object's audio clip under a slowed time scale, then loads the level list or reloads the current
 * level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUIlose : MonoBehaviour
{
    public GUITexture menu;
    public GUITexture updat;
    /// <summary>
    /// Shared latch: after any button fires, further touches are ignored, so only one load starts.
    /// </summary>
    private bool can;
    public GameObject zagl;

    public GUIlose()
    {
        can = true;
    }

    public virtual void Awake()
    {
        // Buttons are looked up by child name on Awake, so Update can hit-test them from the first
        // frame.
        menu = transform.FindChild("levels").guiTexture;
        updat = transform.FindChild("update").guiTexture;
    }

    public virtual void Update()
    {
        foreach (var touch in Input.touches)
        {
            if (menu.HitTest(touch.position) && can)
            {
                can = false;
                StartCoroutine("loadmenu");
            }

            if (updat.HitTest(touch.position) && can)
            {
                can = false;
                StartCoroutine("update");
            }
        }
    }

    public virtual IEnumerator loadmenu()
    {
        // Time scale must be nonzero for WaitForSeconds to end, and the clip length is measured in
        // scaled seconds.
        Time.timeScale = 0.1f;
        Instantiate(zagl, new Vector3(0.5f, 0.5f, 5), Quaternion.identity);
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);
        Application.LoadLevel("levels");
    }

    public virtual IEnumerator update()
    {
        Time.timeScale = 0.1f;
        Instantiate(zagl, new Vector3(0.5f, 0.5f, 5), Quaternion.identity);
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);
        Application.LoadLevel(Application.loadedLevel);
    }
}
