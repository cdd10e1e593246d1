/*
 * On Awake, counts how many of levels 1 to 40 have a stored rating of 3 under their number key,
 * and unlocks achievement id only when all forty do.
 */
using System;
using UnityEngine;

[Serializable]
public class achivmentslevels : MonoBehaviour
{
    public string id;
    private int threestarlevels;

    public virtual void Awake()
    {
        // The load result is only logged, and the unlock below does not wait for it.
        Social.LoadAchievements(OnLoadAC);
        for (var i = 1; i <= 40; i++)
            if (PlayerPrefs.GetInt(i.ToString()) == 3)
                threestarlevels++;
        if (threestarlevels == 40)
            Social.ReportProgress(id, 100, OnUnlockAC);
    }

    public virtual void OnUnlockAC(bool result)
    {
        Debug.Log("GPGUI: OnUnlockAC " + result);
    }

    public virtual void OnLoadAC(UnityEngine.SocialPlatforms.IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }
}
