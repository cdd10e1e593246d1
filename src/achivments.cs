/*
 * Loads achievements, then in the callback reports the inspector-set id as fully complete, so
 * placing this object unlocks that achievement.
 */
using System;
using UnityEngine;

[Serializable]
public class achivments : MonoBehaviour
{
    public string id;

    public virtual void Awake()
    {
        Social.LoadAchievements(OnLoadAC);
    }

    public virtual void OnUnlockAC(bool result)
    {
        Debug.Log("GPGUI: OnUnlockAC " + result);
    }

    public virtual void OnLoadAC(UnityEngine.SocialPlatforms.IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
        // Reporting waits for the load callback and happens whatever the loaded list contains.
        Social.ReportProgress(id, 100, OnUnlockAC);
    }
}
