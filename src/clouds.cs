/*
 * Pre-warms the cloud particle emitter in Awake by simulating 200 ten-second steps.
 */
using System;
using UnityEngine;

[Serializable]
public class clouds : MonoBehaviour
{
	public virtual void Awake()
	{
		for (int i = 0; i < 200; i++)
		{
			GetComponent<ParticleEmitter>().Simulate(10f);
		}
	}

	public virtual void Main()
	{
	}
}
