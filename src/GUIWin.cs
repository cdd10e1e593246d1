/*
 * Runs the level-complete screen. Creating it pauses the game and shows ads, and the counts arrive
 * through Coi, Enm and Pre. Once prisoners is positive, Aw scores the run a single time. It shows
 * each count as two digit textures, rates one to three stars against a third of all countable
 * objects, and adds coins, enemies and score to PlayerPrefs and leaderboards. A touch on one of
 * the three buttons hides ads and starts a coroutine. The coroutine plays this object's audio
 * clip, then loads the level list, reloads this level, or loads the next one.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUIWin : MonoBehaviour
{
    public GUITexture menu;
    public GUITexture updat;
    public GUITexture play;
    public bool can;
    public GUITexture en1;
    public GUITexture en2;
    public GUITexture pr1;
    public GUITexture pr2;
    public GUITexture co1;
    public GUITexture co2;
    public GUITexture star1;
    public GUITexture star2;
    public GUITexture star3;
    public Texture star;
    public Texture[] nums;
    public int enemys;
    public int coins;
    public int prisoners;
    private int remainingenemies;
    private int remainingprisoners;
    private int remainingcoins;
    private int third;
    public GameObject zagl;
    /// <summary>
    /// Latch that lets Update start Aw only once.
    /// </summary>
    private bool start;

    public GUIWin()
    {
        can = true;
        start = true;
    }

    public virtual void Awake()
    {
        // Instantiating the prefab runs Awake at once, so the game is frozen before the sender's
        // next frame.
        Time.timeScale = 0;
        AdvertisementHandler.ShowAds();
    }

    public virtual void Update()
    {
        // Input is polled from raw touches, so a touch held over a button counts on every frame
        // until can turns false.
        foreach (var touch in Input.touches)
        {
            if (menu.HitTest(touch.position) && can)
            {
                // Clearing can before the coroutine starts locks all three buttons, so a second
                // touch cannot start another scene load.
                can = false;
                AdvertisementHandler.HideAds();
                StartCoroutine("loadmenu");
            }

            if (updat.HitTest(touch.position) && can)
            {
                can = false;
                AdvertisementHandler.HideAds();
                StartCoroutine("update");
            }

            if (play.HitTest(touch.position) && can)
            {
                can = false;
                AdvertisementHandler.HideAds();
                StartCoroutine("playc");
            }
        }

        // Aw waits until Pre has delivered a positive prisoner count, because the counts arrive by
        // message after this object exists.
        if (prisoners > 0 && start)
        {
            start = false;
            StartCoroutine("Aw");
        }
    }

    public virtual void Aw()
    {
        print("aaaaaaaaaaawwwwwwwwwwww");
        if (!PlayerPrefs.HasKey("Coins"))
            PlayerPrefs.SetInt("Coins", 0);
        if (!PlayerPrefs.HasKey("Enemys"))
            PlayerPrefs.SetInt("Enemys", 0);
        if (!PlayerPrefs.HasKey("Score"))
            PlayerPrefs.SetInt("Score", 0);
        print("1111111111111111111");
        // The buttons and digit slots are found again by child name, which replaces whatever the
        // inspector assigned.
        menu = transform.FindChild("levels").guiTexture;
        updat = transform.FindChild("update").guiTexture;
        play = transform.FindChild("play").guiTexture;
        en1 = transform.FindChild("en1").guiTexture;
        en2 = transform.FindChild("en2").guiTexture;
        pr1 = transform.FindChild("pr1").guiTexture;
        pr2 = transform.FindChild("pr2").guiTexture;
        co1 = transform.FindChild("co1").guiTexture;
        co2 = transform.FindChild("co2").guiTexture;
        star1 = transform.FindChild("star1").guiTexture;
        star2 = transform.FindChild("star2").guiTexture;
        star3 = transform.FindChild("star3").guiTexture;
        // Objects still tagged in the scene count toward the total even though this run never
        // collected them.
        remainingenemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
        remainingprisoners = GameObject.FindGameObjectsWithTag("Prison").Length;
        remainingcoins = GameObject.FindGameObjectsWithTag("Coin").Length;
        // Each count is split into tens and units digits: 27 selects nums[2] for the first slot
        // and nums[7] for the second.
        en1.texture = nums[Mathf.FloorToInt(enemys / 10)];
        en2.texture = nums[enemys - Mathf.FloorToInt(enemys / 10) * 10];
        pr1.texture = nums[Mathf.FloorToInt(prisoners / 10)];
        pr2.texture = nums[prisoners - Mathf.FloorToInt(prisoners / 10) * 10];
        co1.texture = nums[Mathf.FloorToInt(coins / 10)];
        co2.texture = nums[coins - Mathf.FloorToInt(coins / 10) * 10];
        print(enemys + coins + prisoners);
        // The threshold is a third of collected plus remaining objects, in integer division.
        // Example: 6 collected and 6 remaining gives third 4, so 6 rates 2 stars; 12 collected
        // with nothing left gives third 4, and 12 reaches 3*4 for 3 stars.
        third = (enemys + coins + prisoners + (remainingenemies + remainingprisoners + remainingcoins)) / 3;
        // Running totals across levels are kept in PlayerPrefs, and each leaderboard receives the
        // new cumulative value, not this run's count.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins);
        PlayerPrefs.SetInt("Enemys", PlayerPrefs.GetInt("Enemys") + enemys);
        Social.ReportScore(PlayerPrefs.GetInt("Coins"), "LEADERBOARD_COINS_ID", OnSubmitScore);
        Social.ReportScore(PlayerPrefs.GetInt("Enemys"), "LEADERBOARD_ENEMIES_ID", OnSubmitScore);
        // Exactly one block passes, so Score grows once: a value equal to third rates 2 stars, and
        // one equal to third*3 rates 3.
        if (enemys + coins + prisoners < third)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 1);
            Social.ReportScore(PlayerPrefs.GetInt("Score") * 10, "LEADERBOARD_SCORE_ID", OnSubmitScore);
            // The rating is saved under the scene name; a worse replay keeps the better one.
            PlayerPrefs.SetInt(Application.loadedLevelName, Mathf.Max(PlayerPrefs.GetInt(Application.loadedLevelName), 1));
            star1.texture = star;
        }

        if (enemys + coins + prisoners >= third && enemys + coins + prisoners < third * 3)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 2);
            Social.ReportScore(PlayerPrefs.GetInt("Score") * 10, "LEADERBOARD_SCORE_ID", OnSubmitScore);
            PlayerPrefs.SetInt(Application.loadedLevelName, Mathf.Max(PlayerPrefs.GetInt(Application.loadedLevelName), 2));
            star1.texture = star;
            star2.texture = star;
        }

        if (enemys + coins + prisoners >= third * 3)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 3);
            Social.ReportScore(PlayerPrefs.GetInt("Score") * 10, "LEADERBOARD_SCORE_ID", OnSubmitScore);
            PlayerPrefs.SetInt(Application.loadedLevelName, Mathf.Max(PlayerPrefs.GetInt(Application.loadedLevelName), 3));
            star1.texture = star;
            star2.texture = star;
            star3.texture = star;
        }
    }

    public virtual void OnSubmitScore(bool result)
    {
        Debug.Log("GPGUI: OnSubmitScore: " + result);
    }

    public virtual IEnumerator loadmenu()
    {
        // Scaled time must advance for WaitForSeconds to finish after Awake set it to zero; at 0.1
        // a one-second clip waits ten real seconds.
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
        // loadedLevel is the current build index, so this reloads the scene and playc below loads
        // the one after it in build order.
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual IEnumerator playc()
    {
        Time.timeScale = 0.1f;
        Instantiate(zagl, new Vector3(0.5f, 0.5f, 5), Quaternion.identity);
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    /// <summary>
    /// Coi, Pre and Enm are the receivers for the counts sent by SendMessage when the win menu is
    /// created.
    /// </summary>
    public virtual void Coi(int c)
    {
        coins = c;
    }

    public virtual void Pre(int p)
    {
        prisoners = p;
    }

    public virtual void Enm(int e)
    {
        enemys = e;
    }
}
