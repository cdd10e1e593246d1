/*
 * Floor piece that breaks once when touched: it plays a warning sound, waits sec seconds, then
 * plays a break sound and drops under physics.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class badfloor : MonoBehaviour
{
	public float sec;

	public AudioClip coll;

	public AudioClip breack;

	private bool can;

	public badfloor()
	{
		can = true;
	}

	public virtual void Awake()
	{
	}

	public virtual IEnumerator OnCollisionEnter()
	{
		if (can)
		{
			// Cleared before the wait, so collisions during the delay cannot start a second
			// countdown.
			can = false;
			GetComponent<AudioSource>().PlayOneShot(coll);
			yield return new WaitForSeconds(sec);
			GetComponent<AudioSource>().PlayOneShot(breack);
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().AddForce(0f, 0.1f, 0f);
		}
	}

	public virtual void Main()
	{
	}
}
