/*
 * Frame rate counter that writes the average rate to the attached GUIText every updateInterval
 * seconds, and turns itself off when no GUIText exists.
 */
using System;
using UnityEngine;

[Serializable]
public class NewBehaviourScript : MonoBehaviour
{
    public float updateInterval;
    private float accum;
    private int frames;
    private float timeleft;

    public NewBehaviourScript()
    {
        updateInterval = 0.5f;
    }

    public virtual void Start()
    {
        if (!guiText)
        {
            MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
            enabled = false;
        }
        else
            timeleft = updateInterval;
    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        // Summing timeScale/deltaTime per frame and dividing by frames gives a mean rate: 30
        // frames of 1/60 s at scale 1 show "60.00".
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        // Written as !(timeleft > 0) so zero also triggers a refresh.
        if (!(timeleft > 0))
        {
            guiText.text = (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }
}
