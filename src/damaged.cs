/*
 * Breakable object that loses health equal to each impact's relative speed and swaps to a more
 * damaged texture as its health falls. At zero or below it can push nearby rigidbodies with an
 * explosion impulse, then spawns particles and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class damaged : MonoBehaviour
{
	public float helth;

	public bool explosive;

	public float expforse;

	public float shere;

	public GameObject particles;

	public Texture[] text;

	private float third;

	public damaged()
	{
		helth = 10f;
		expforse = 10f;
		shere = 10f;
	}

	public virtual void Awake()
	{
		GetComponent<Renderer>().material.mainTexture = text[0];
		// Damage bands are thirds of the starting health: with helth = 10, third = 3.33.
		third = helth / 3f;
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		helth -= other.relativeVelocity.magnitude;
		// Starting from 10, a hit at speed 2 leaves 8 and shows text[1]. A hit at speed 4 leaves
		// 6, which is below 6.67, so text[2] is shown.
		if (!(helth >= third * 3))
		{
			GetComponent<Renderer>().material.mainTexture = text[1];
		}
		if (!(helth >= third * 2))
		{
			GetComponent<Renderer>().material.mainTexture = text[2];
		}
		if (!(helth > 0))
		{
			if (explosive)
			{
				// Any collider with a rigidbody inside the shere radius gets the impulse, and the
				// object's own body is included.
				foreach (Collider hit in Physics.OverlapSphere(transform.position, shere))
				{
					if (hit.GetComponent<Rigidbody>() != null)
					{
						hit.GetComponent<Rigidbody>().AddExplosionForce(expforse, transform.position, shere, 0f, ForceMode.Impulse);
					}
				}
			}
			UnityEngine.Object.Instantiate(particles, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
