/*
 * Patrolling enemy that rolls left or right by torque and stops at ledges, found with rays cast 3
 * units to each side. At a ledge, FixedUpdate switches to stop and starts next, which picks a new
 * direction after half a second. Side contacts hurt the Player, knock it back and turn the enemy
 * around. When energy runs out the enemy notifies Door, spawns eff and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class control_ii : MonoBehaviour
{
	public float speed;

	public float jumpspeed;

	public int hirt;

	private bool canjump;

	/// <summary>
	/// Holds left, right or stop; any other value leaves the body undriven.
	/// </summary>
	private string state;

	public int energy;

	public GameObject eff;

	public bool candes;

	public control_ii()
	{
		speed = 20f;
		jumpspeed = 10f;
		hirt = 10;
		state = "left";
		energy = 1;
		candes = true;
	}

	public virtual void Awake()
	{
		// The state starts as left, so this first check only changes it if one side already lacks
		// ground.
		StartCoroutine("next");
	}

	public virtual void FixedUpdate()
	{
		if (state == "stop")
		{
			GetComponent<Rigidbody>().angularDrag = 30f;
		}
		if (state == "left")
		{
			GetComponent<Rigidbody>().AddTorque(0f, 0f, speed);
			GetComponent<Rigidbody>().angularDrag = 0f;
			// A probe 3 units ahead that finds no ground within 2 units below counts as a ledge.
			// Switching to stop first means only one next coroutine starts.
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
				state = "stop";
				StartCoroutine("next");
			}
		}
	}

	/// <summary>
	/// If both sides lack ground, left wins because it is assigned last. If both have ground the
	/// state is left unchanged, so a stopped enemy stays stopped.
	/// </summary>
	public virtual IEnumerator next()
	{
		yield return new WaitForSeconds(0.5f);
		if (!Physics.Raycast(transform.position - new Vector3(3f, 0f, 0f), Vector3.down, 2f))
		{
			state = "right";
		}
		if (!Physics.Raycast(transform.position + new Vector3(3f, 0f, 0f), Vector3.down, 2f))
		{
			state = "left";
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Makes sure a stomp costs energy only once per collision.
		bool stomped = false;
		foreach (ContactPoint contact in collision.contacts)
		{
			MonoBehaviour.print(contact.normal);
			// Contact normal x beyond ±0.7 (about 45°) hurts and knocks back the player and
			// reverses direction. A y below −0.7 costs energy from any collider, once per
			// collision however many contact points it has.
			if (candes)
			{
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
				if (!(contact.normal.y >= -0.7f) && !stomped)
				{
					stomped = true;
					Dem();
				}
			}
			// Without candes, any sideways component in the normal hurts the Player, and stomps
			// never cost energy. A normal x of exactly 0 does nothing.
			if (!candes)
			{
				if (!(contact.normal.x <= 0f))
				{
					if (collision.gameObject.tag == "Player")
					{
						collision.gameObject.SendMessage("Dem", hirt, SendMessageOptions.DontRequireReceiver);
						collision.rigidbody.AddForce(-10f, 10f, 0f, ForceMode.Impulse);
					}
					state = "right";
				}
				if (!(contact.normal.x >= 0f))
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
	}

	/// <summary>
	/// With the default energy of 1, a single stomp destroys the enemy.
	/// </summary>
	public virtual void Dem()
	{
		energy--;
		if (energy <= 0)
		{
			GameObject.Find("Door").SendMessage("En", SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Instantiate(eff, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(gameObject);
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
