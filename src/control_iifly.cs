/*
 * Enemy that rolls left or right and stops at ledges like the ground enemy, but it drives and
 * probes in Update, once per frame. Side contacts beyond ±0.7 in normal x hurt the Player, knock
 * it back and reverse the direction. It has no energy, and nothing here destroys it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class control_iifly : MonoBehaviour
{
	public float speed;

	public float jumpspeed;

	public int hirt;

	private bool canjump;

	/// <summary>
	/// Public, so the starting direction can be set in the inspector; next may overwrite it half a
	/// second after Awake.
	/// </summary>
	public string state;

	public control_iifly()
	{
		speed = 20f;
		jumpspeed = 10f;
		hirt = 10;
		state = "left";
	}

	public virtual void Awake()
	{
		StartCoroutine("next");
	}

	public virtual void Update()
	{
		// Because this runs in Update, torque is added once per rendered frame rather than once
		// per physics step.
		if (state == "stop")
		{
			GetComponent<Rigidbody>().angularDrag = 30f;
		}
		if (state == "left")
		{
			GetComponent<Rigidbody>().AddTorque(0f, 0f, speed);
			GetComponent<Rigidbody>().angularDrag = 0f;
			// Entering stop before starting next makes sure only one coroutine starts for each
			// ledge.
			if (!Physics.Raycast(transform.position - new Vector3(3f, 0f, 0f), Vector3.down, 2f))
			{
				MonoBehaviour.print("Stop");
				state = "stop";
				StartCoroutine("next");
			}
		}
		if (state == "right")
		{
			GetComponent<Rigidbody>().AddTorque(0f, 0f, 0f - speed);
			GetComponent<Rigidbody>().angularDrag = 0f;
			if (!Physics.Raycast(transform.position + new Vector3(3f, 0f, 0f), Vector3.down, 2f))
			{
				MonoBehaviour.print("Stop");
				state = "stop";
				StartCoroutine("next");
			}
		}
	}

	public virtual IEnumerator next()
	{
		yield return new WaitForSeconds(0.5f);
		if (!Physics.Raycast(transform.position - new Vector3(3f, 0f, 0f), Vector3.down, 2f))
		{
			state = "right";
		}
		// If both probes miss, left wins because it is assigned last; if both hit, the stop state
		// stays.
		if (!Physics.Raycast(transform.position + new Vector3(3f, 0f, 0f), Vector3.down, 2f))
		{
			state = "left";
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		{
			MonoBehaviour.print(contact.normal);
			// A normal x within ±0.7, such as a landing from above, changes nothing.
			if (!(contact.normal.x <= 0.7f))
			{
				if (collision.gameObject.tag == "Player")
				{
					collision.gameObject.SendMessage("Dem", hirt, SendMessageOptions.DontRequireReceiver);
					collision.rigidbody.AddForce(-10f, 10f, 0f, ForceMode.Impulse);
				}
				state = "right";
			}
			if (!(contact.normal.x >= -0.7f))
			{
				if (collision.gameObject.tag == "Player")
				{
					collision.gameObject.SendMessage("Dem", hirt, SendMessageOptions.DontRequireReceiver);
					collision.rigidbody.AddForce(10f, 10f, 0f, ForceMode.Impulse);
				}
				state = "left";
			}
		}
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		canjump = true;
	}

	public virtual void OnCollisionExit(Collision collision)
	{
		canjump = false;
	}

	public virtual void Main()
	{
	}
}
