/*
 * Sets this GUITexture's position once at Start in tenths of the screen, using the same units as
 * the per-frame corrector.
 */
using System;
using UnityEngine;

[Serializable]
public class GUICorrectionforload : MonoBehaviour
{
    public float xp;
    public float yp;
    public float xs;
    public float ys;
    public bool fixedsize;
    private float screenx;
    private float screeny;

    public virtual void Start()
    {
        screeny = Screen.height / 10;
        screenx = Screen.width / 10;
        // With fixedsize, xs and ys are taken as raw pixels, so the size never scales, and only
        // the position tracks the screen.
        if (fixedsize)
            guiTexture.pixelInset = new Rect(screenx * xp, screeny * yp, xs, ys);
        else
            guiTexture.pixelInset = new Rect(screenx * xp, screeny * yp, screenx * xs, screeny * ys);
    }
}
