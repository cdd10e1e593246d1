/*
 * Every frame, places and sizes this object's GUITexture in units of a tenth of the screen, so it
 * follows resolution changes.
 */
using System;
using UnityEngine;

[Serializable]
public class GUICorrection : MonoBehaviour
{
    public float xp;
    public float yp;
    public float xs;
    public float ys;
    public bool fixedsize;
    public bool center;
    private float screenx;
    private float screeny;

    public virtual void Update()
    {
        // Integer division truncates: on 1920x1080, screenx is 192 and screeny 108.
        screeny = Screen.height / 10;
        screenx = Screen.width / 10;
        // With fixedsize, width also uses the height unit, so xs equal to ys gives a square on any
        // aspect ratio.
        if (fixedsize)
            guiTexture.pixelInset = new Rect(screenx * xp, screeny * yp, screeny * xs, screeny * ys);
        else
            guiTexture.pixelInset = new Rect(screenx * xp, screeny * yp, screenx * xs, screeny * ys);
    }
}
