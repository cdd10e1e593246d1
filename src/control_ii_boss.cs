/*
 * Boss version of the rolling enemy. It drives by torque in the direction held in state, but it
 * has no ledge probes, and next runs only from Awake. Whenever the player presses the jump
 * joystick while the boss is touching something, the boss rolls 0 to 4 and jumps on a 2. A stomp
 * damages the boss only when its own z rotation is above 118°; otherwise the Player is hurt and
 * thrown off. At zero energy it reports an achievement, messages finalwall and Door, spawns eff
 * and removes itself.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class control_ii_boss : MonoBehaviour
{
	public string id;

	public float speed;

	public float jumpspeed;

	public int hirt;

	private GameObject player;

	/// <summary>
	/// Set while any contact lasts and cleared by each roll, so at most one roll happens per
	/// physics step of contact.
	/// </summary>
	private bool canj;

	private Joystick jumpj;

	private int jump;

	private string state;

	public int energy;

	public GameObject eff;

	public bool candes;

	public GameObject finalwall;

	public control_ii_boss()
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
		jumpj = GameObject.Find("jumpj").GetComponent<Joystick>();
		StartCoroutine("next");
	}

	public virtual void Update()
	{
		if (jumpj.IsFingerDown() && canj)
		{
			canj = false;
			// Random.Range with int bounds gives 0 to 4, so roughly one press in five makes the
			// boss jump.
			jump = UnityEngine.Random.Range(0, 5);
			MonoBehaviour.print(jump);
			if (jump == 2)
			{
				GetComponent<Rigidbody>().AddForce(0f, 10f, 0f, ForceMode.Impulse);
			}
		}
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
		}
		if (state == "right")
		{
			GetComponent<Rigidbody>().AddTorque(0f, 0f, 0f - speed);
			GetComponent<Rigidbody>().angularDrag = 0f;
		}
	}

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
		state = "right";
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		bool stomped = false;
		foreach (ContactPoint contact in collision.contacts)
		{
			// eulerAngles.z is always between 0 and 360 degrees.
			var angle = transform.eulerAngles.z;
			if (candes)
			{
				if (!(contact.normal.x <= 0.7f))
				{
					if (collision.gameObject.tag == "Player")
					{
						collision.gameObject.SendMessage("Dem", hirt, SendMessageOptions.DontRequireReceiver);
						collision.rigidbody.AddForce(-10f, 10f, 0f, ForceMode.Impulse);
					}
					// A side hit from the Player hurts it but, unlike the plain enemy, does not
					// turn the boss around.
					if (collision.gameObject.tag != "Player")
					{
						state = "right";
					}
				}
				if (!(contact.normal.x >= -0.7f))
				{
					if (collision.gameObject.tag == "Player")
					{
						collision.gameObject.SendMessage("Dem", hirt, SendMessageOptions.DontRequireReceiver);
						collision.rigidbody.AddForce(10f, 10f, 0f, ForceMode.Impulse);
					}
					if (collision.gameObject.tag != "Player")
					{
						state = "left";
					}
				}
				if (!(contact.normal.y >= -0.7f) && !stomped)
				{
					stomped = true;
					// At a rotation of 150°, the player bounces off with 10 × the normal and the
					// boss loses energy. At 30°, the player takes hirt damage and is thrown with
					// twice that force.
					if (!(angle <= 118) && !(angle <= -118) && collision.gameObject.tag == "Player")
					{
						collision.rigidbody.AddForce(contact.normal.x * 10f, contact.normal.y * 10f, 0f, ForceMode.Impulse);
						Dem();
					}
					else if (collision.gameObject.tag == "Player")
					{
						collision.gameObject.SendMessage("Dem", hirt, SendMessageOptions.DontRequireReceiver);
						collision.rigidbody.AddForce(contact.normal.x * 20f, contact.normal.y * 20f, 0f, ForceMode.Impulse);
					}
				}
			}
			if (!candes)
			{
				// The same half-plane rule as the plain enemy: any sideways normal counts.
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

	public virtual void Dem()
	{
		energy--;
		// The attached clip plays on every hit, not only the final one.
		GetComponent<AudioSource>().Play();
		if (energy <= 0)
		{
			// Reports 100% progress for ACHIEVEMENT_ID; the result only reaches the log through
			// OnUnlockAC.
			Social.ReportProgress("ACHIEVEMENT_ID", 100.0, OnUnlockAC);
			finalwall.SendMessage("Destr", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Door").SendMessage("En", SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Instantiate(eff, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void OnUnlockAC(bool result)
	{
		Debug.Log("GPGUI: OnUnlockAC " + result);
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		canj = true;
	}

	public virtual void OnCollisionExit(Collision collision)
	{
		canj = false;
	}

	public virtual void Main()
	{
	}
}
