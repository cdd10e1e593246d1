/*
 * Serializable pair of 2D corner points, both starting at the origin.
 */
using System;
using UnityEngine;

[Serializable]
public class Boundary
{
    public Vector2 min;
    public Vector2 max;

    public Boundary()
    {
        min = Vector2.zero;
        max = Vector2.zero;
    }
}
