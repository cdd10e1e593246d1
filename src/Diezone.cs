/*
 * Trigger volume that destroys any object entering it, first telling the object named "Door" to
 * count a kill when an Enemy falls in.
 */
using System;
using UnityEngine;

[Serializable]
public class Diezone : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
            GameObject.Find("Door").SendMessage("En", SendMessageOptions.DontRequireReceiver);
        UnityEngine.Object.Destroy(other.gameObject);
    }
}
