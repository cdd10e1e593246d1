/*
 * Pickup: when the Player enters its trigger it sends Co to the object named Door, spawns the eff
 * effect and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class coin : MonoBehaviour
{
	public GameObject eff;

	public virtual void Start()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			GameObject.Find("Door").SendMessage("Co", SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Instantiate(eff, transform.position, Quaternion.identity);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
