using System;
using UnityEngine;

/// <summary>
/// On-screen button: held while a touch that has not ended lies on this object's GUITexture.
/// </summary>
[Serializable]
public class Joystick : MonoBehaviour
{
    public virtual bool IsFingerDown()
    {
        foreach (var touch in Input.touches)
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && guiTexture.HitTest(touch.position))
                return true;
        return false;
    }
}
