/*
 * Signs in to Google Play Games through Unity's Social API and opens the leaderboard or
 * achievements screen when its two GUITextures are touched.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Scoreman : MonoBehaviour
{
    public GUITexture loadbord;
    public GUITexture atciev;

    public virtual void Start()
    {
        // The platform must be assigned before any Social call, so authentication is deferred to
        // the coroutine.
        Social.Active = new UnityEngine.SocialPlatforms.GPGSocial();
        StartCoroutine("SingGPG");
    }

    public virtual IEnumerator SingGPG()
    {
        // Authentication runs half a second after Start, not in the same frame.
        yield return new WaitForSeconds(0.5f);
        Social.localUser.Authenticate(OnAuthCB);
    }

    public virtual void Update()
    {
        // Only a touch's first frame asks, so a finger held on a button opens the UI once.
        foreach (var touch in Input.touches)
        {
            if (loadbord.HitTest(touch.position) && touch.phase == TouchPhase.Began)
                Social.ShowLeaderboardUI();
            if (atciev.HitTest(touch.position) && touch.phase == TouchPhase.Began)
                Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// The login result is only logged; nothing here waits for it.
    /// </summary>
    public virtual void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
    }
}
