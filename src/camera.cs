/*
 * Keeps the camera over the object tagged Player in x and y while leaving its own depth unchanged.
 * The orthographic view widens from 10.5 to 30 while the overview joystick is pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class camera : MonoBehaviour
{
	public Transform target;

	public float smoothTime;

	private float yVelocity;

	private float xVelocity;

	private float newPositionY;

	private float newPositionX;

	public Joystick over;

	public camera()
	{
		smoothTime = 0.3f;
	}

	public virtual void Awake()
	{
		over = GameObject.Find("overviev").GetComponent<Joystick>();
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public virtual void Update()
	{
		// Unity treats a destroyed Transform as false here, so all work stops once the player
		// object is gone.
		if (target)
		{
			if (over.IsFingerDown())
			{
				GetComponent<Camera>().orthographicSize = 30f;
			}
			else
			{
				GetComponent<Camera>().orthographicSize = 10.5f;
			}
			var position = GetComponent<Camera>().transform.position;
			position.x = target.position.x;
			position.y = target.position.y;
			// Only x and y are copied, so the camera's z offset set in the scene is kept.
			GetComponent<Camera>().transform.position = position;
		}
	}

	public virtual void Main()
	{
	}
}
