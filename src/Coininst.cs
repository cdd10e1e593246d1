/*
 * On Awake, places one copy of prefab c three units above each object tagged "smal", rotated 270
 * degrees about X, and prints how many it found.
 */
using System;
using UnityEngine;

[Serializable]
public class Coininst : MonoBehaviour
{
    private GameObject[] platforms;
    public GameObject c;

    public virtual void Awake()
    {
        platforms = GameObject.FindGameObjectsWithTag("smal");
        MonoBehaviour.print(platforms.Length);
        foreach (var p in platforms)
        {
            UnityEngine.Object.Instantiate(c, p.transform.position + new Vector3(0, 3, 0), Quaternion.Euler(270, 0, 0));
        }
    }

    public virtual void Update()
    {
    }
}
