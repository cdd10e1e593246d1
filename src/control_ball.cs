/*
 * Player ball controller. Each physics step it rolls the ball with torque plus a small sideways
 * push, and a jump is an upward impulse that needs ground contact. Input comes from device tilt,
 * on-screen joysticks, or keyboard buttons when comp is set, and the PlayerPrefs key cont chooses
 * tilt or not. Touching the pause button spawns the pusemenu prefab, and pausing is blocked while
 * that instance exists. Enemies call Dem to take a life, OnGUI draws one heart per remaining life,
 * and impacts play landing sounds graded by speed.
 */
using System;
using UnityEngine;

[Serializable]
public class control_ball : MonoBehaviour
{
	public float speed;

	public float jumpspeed;

	/// <summary>
	/// Set by the downward ray and by OnCollisionStay; cleared by OnCollisionExit and by touch
	/// jumps in tilt mode.
	/// </summary>
	private bool canjump;

	public AudioClip[] pad;

	public AudioClip hirt;

	public AudioClip jump;

	public bool tilt;

	public GameObject controls;

	public Joystick leftj;

	public Joystick rightj;

	public Joystick jumpj;

	public GUITexture pausebut;

	/// <summary>
	/// Latch that blocks repeat jumps while the jump input is still held.
	/// </summary>
	private bool canjumpj;

	public Texture hirtt;

	public int live;

	public GameObject pusemenu;

	/// <summary>
	/// The open pause menu. After that menu is destroyed this reads null and FixedUpdate allows
	/// pausing again.
	/// </summary>
	private GameObject tempinst;

	private bool canpause;

	public float xs;

	public float ys;

	public bool comp;

	public control_ball()
	{
		speed = 20f;
		jumpspeed = 10f;
		canjumpj = true;
		live = 5;
		canpause = true;
	}

	public virtual void Awake()
	{
		AdvertisementHandler.HideAds();
		pausebut = GameObject.Find("pause").GetComponent<GUITexture>();
		// The division is done on integers before conversion: a 1366-wide screen gives xs = 136,
		// not 136.6.
		xs = Screen.width / 10;
		ys = Screen.height / 10;
		// A cont value other than 0 or 1 leaves tilt at its inspector setting.
		if (PlayerPrefs.GetInt("cont") == 0)
		{
			tilt = false;
		}
		if (PlayerPrefs.GetInt("cont") == 1)
		{
			tilt = true;
		}
		Time.timeScale = 1f;
	}

	public virtual void OnGUI()
	{
		for (int i = 0; i < live; i++)
		{
			// Hearts sit 20 pixels apart whatever the screen size. On 1080×1920, xs = 108 and ys =
			// 192, so the first heart is at (54, 96).
			GUI.Label(new Rect(xs * 0.5f + i * 20, ys * 0.5f, xs * 1f, ys * 0.6f), hirtt);
		}
	}

	/// <summary>
	/// Applies the same cont mapping as Awake, so the control mode can change after the scene has
	/// started.
	/// </summary>
	public virtual void Updcon()
	{
		if (PlayerPrefs.GetInt("cont") == 0)
		{
			tilt = false;
		}
		if (PlayerPrefs.GetInt("cont") == 1)
		{
			tilt = true;
		}
	}

	public virtual void Update()
	{
		// A 1-unit ray straight down from the centre also counts as grounded, on top of the
		// contact callbacks.
		if (Physics.Raycast(transform.position, Vector3.down, 1f))
		{
			canjump = true;
		}
		// Joystick and keyboard modes check the pause button here; tilt mode checks it in
		// FixedUpdate. The timeScale test blocks pausing while time is not running normally.
		if (!tilt)
		{
			foreach (Touch touch in Input.touches)
			{
				if (pausebut.HitTest(touch.position) && canpause && Time.timeScale == 1)
				{
					canpause = false;
					tempinst = (GameObject)Instantiate(pusemenu, Vector3.zero, Quaternion.identity);
				}
			}
		}
	}

	public virtual void FixedUpdate()
	{
		if (tempinst != null)
		{
			canpause = false;
		}
		if (tempinst == null)
		{
			canpause = true;
		}
		if (tilt)
		{
			leftj.gameObject.SetActive(false);
			rightj.gameObject.SetActive(false);
			jumpj.gameObject.SetActive(false);
			// In tilt mode the torque is scaled by how far the device tilts, so the base speed is
			// 10.
			speed = 10f;
			// Inside the ±0.2 dead zone, an angular drag of 10 brakes the roll.
			if (!(Input.acceleration.y >= 0.2f))
			{
				if (!(Input.acceleration.y <= -0.2f))
				{
					GetComponent<Rigidbody>().angularDrag = 10f;
				}
			}
			// With a tilt of y = 0.5 the torque is 10 × 0.5 = 5 about +z, plus a push of −4 in x.
			if (!(Input.acceleration.y <= 0.2f))
			{
				GetComponent<Rigidbody>().AddTorque(0f, 0f, speed * Mathf.Abs(Input.acceleration.y));
				GetComponent<Rigidbody>().AddForce(-4f, 0f, 0f);
				GetComponent<Rigidbody>().angularDrag = 0f;
			}
			// Mirror of the case above: a tilt below −0.2 gives negative torque and a +4 push in
			// x.
			if (!(Input.acceleration.y >= -0.2f))
			{
				GetComponent<Rigidbody>().AddTorque(0f, 0f, (0f - speed) * Mathf.Abs(Input.acceleration.y));
				GetComponent<Rigidbody>().AddForce(4f, 0f, 0f);
				GetComponent<Rigidbody>().angularDrag = 0f;
			}
			foreach (Touch touch in Input.touches)
			{
				// Any touch that begins away from the pause button triggers a jump while grounded.
				if (!pausebut.HitTest(touch.position) && touch.phase == TouchPhase.Began && canjump && canjumpj)
				{
					canjumpj = false;
					canjump = false;
					GetComponent<AudioSource>().PlayOneShot(jump);
					MonoBehaviour.print("Jump");
					GetComponent<Rigidbody>().AddForce(0f, jumpspeed, 0f, ForceMode.Impulse);
				}
				if (pausebut.HitTest(touch.position) && canpause && Time.timeScale == 1)
				{
					canpause = false;
					canjump = false;
					tempinst = (GameObject)Instantiate(pusemenu, Vector3.zero, Quaternion.identity);
				}
			}
			// Jumping is re-armed only once every finger has lifted.
			if (Input.touchCount == 0)
			{
				canjumpj = true;
			}
		}
		if (!tilt)
		{
			leftj.gameObject.SetActive(true);
			rightj.gameObject.SetActive(true);
			jumpj.gameObject.SetActive(true);
			speed = 5f;
			if (comp)
			{
				if (Input.GetButtonDown("screen"))
				{
					// The file name gets a random number from 1 to 999.
					Application.CaptureScreenshot("screen" + UnityEngine.Random.Range(1, 1000) + ".png");
				}
				if (!Input.GetButton("right"))
				{
					if (!Input.GetButton("left"))
					{
						GetComponent<Rigidbody>().angularDrag = 10f;
					}
				}
				if (Input.GetButton("right"))
				{
					GetComponent<Rigidbody>().AddTorque(0f, 0f, 0f - speed);
					GetComponent<Rigidbody>().AddForce(4f, 0f, 0f);
					GetComponent<Rigidbody>().angularDrag = 0f;
				}
				if (Input.GetButton("left"))
				{
					GetComponent<Rigidbody>().AddTorque(0f, 0f, speed);
					GetComponent<Rigidbody>().AddForce(-4f, 0f, 0f);
					GetComponent<Rigidbody>().angularDrag = 0f;
				}
				// GetButtonDown fires only on the press frame, so keyboard jumps do not need the
				// canjumpj latch.
				if (Input.GetButtonDown("jump") && canjump)
				{
					canjumpj = false;
					GetComponent<AudioSource>().PlayOneShot(jump);
					GetComponent<Rigidbody>().AddForce(0f, jumpspeed, 0f, ForceMode.Impulse);
				}
			}
			if (!comp)
			{
				if (!leftj.IsFingerDown())
				{
					if (!rightj.IsFingerDown())
					{
						GetComponent<Rigidbody>().angularDrag = 10f;
					}
				}
				if (leftj.IsFingerDown())
				{
					GetComponent<Rigidbody>().AddTorque(0f, 0f, speed);
					GetComponent<Rigidbody>().AddForce(-4f, 0f, 0f);
					GetComponent<Rigidbody>().angularDrag = 0f;
				}
				if (rightj.IsFingerDown())
				{
					GetComponent<Rigidbody>().AddTorque(0f, 0f, 0f - speed);
					GetComponent<Rigidbody>().AddForce(4f, 0f, 0f);
					GetComponent<Rigidbody>().angularDrag = 0f;
				}
				if (jumpj.IsFingerDown() && canjump && canjumpj)
				{
					canjumpj = false;
					GetComponent<AudioSource>().PlayOneShot(jump);
					GetComponent<Rigidbody>().AddForce(0f, jumpspeed, 0f, ForceMode.Impulse);
				}
				// Letting go of the jump joystick re-arms jumping.
				if (!jumpj.IsFingerDown())
				{
					canjumpj = true;
				}
			}
		}
	}

	/// <summary>
	/// Relative speed picks the sound. Above 10 and below 15 plays one of pad[0] to pad[2]; above
	/// 15 and below 20 plays one of pad[4] to pad[6]; above 20 plays pad[8]. A speed of 10 or less,
	/// or exactly 15 or 20, plays nothing.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (!(collision.relativeVelocity.magnitude <= 10f))
		{
			if (!(collision.relativeVelocity.magnitude >= 15f))
			{
				GetComponent<AudioSource>().PlayOneShot(pad[UnityEngine.Random.Range(0, 3)]);
			}
		}
		if (!(collision.relativeVelocity.magnitude <= 15f))
		{
			if (!(collision.relativeVelocity.magnitude >= 20f))
			{
				GetComponent<AudioSource>().PlayOneShot(pad[UnityEngine.Random.Range(4, 7)]);
			}
		}
		if (!(collision.relativeVelocity.magnitude <= 20f))
		{
			GetComponent<AudioSource>().PlayOneShot(pad[8]);
		}
	}

	/// <summary>
	/// Each call removes exactly one life. At zero or below the ball is destroyed, and the camera
	/// then stops following.
	/// </summary>
	public virtual void Dem()
	{
		live--;
		GetComponent<AudioSource>().PlayOneShot(hirt);
		if (live <= 0)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Any contact counts as ground, walls included.
	/// </summary>
	public virtual void OnCollisionStay(Collision collision)
	{
		canjump = true;
	}

	/// <summary>
	/// Cleared on leaving any contact. OnCollisionStay sets it again on the next step if another
	/// contact remains.
	/// </summary>
	public virtual void OnCollisionExit(Collision collision)
	{
		canjump = false;
	}

	public virtual void Main()
	{
	}
}
