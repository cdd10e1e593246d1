/*
 * Loops a texture animation on the renderer's material in a coroutine that Awake starts and that
 * never ends. Each cycle holds a pose for four seconds, flickers through tex[1], tex[2], tex[1] at
 * 0.02-second steps, then settles on the next pose. The poses run tex[3], tex[4], tex[5], tex[0]
 * and then repeat.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class balleffect : MonoBehaviour
{
	/// <summary>
	/// Indices 0 to 5 are all read, so this needs at least six entries.
	/// </summary>
	public Texture[] tex;

	public virtual void Awake()
	{
		StartCoroutine("effect");
	}

	public virtual IEnumerator effect()
	{
		while (true)
		{
			// For the first four seconds the material keeps whatever texture it started with,
			// because tex[0] is only set at the end of a cycle.
			yield return new WaitForSeconds(4f);
			GetComponent<Renderer>().material.mainTexture = tex[1];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[2];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[1];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[3];
			yield return new WaitForSeconds(4f);
			GetComponent<Renderer>().material.mainTexture = tex[1];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[2];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[1];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[4];
			yield return new WaitForSeconds(4f);
			GetComponent<Renderer>().material.mainTexture = tex[1];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[2];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[1];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[5];
			yield return new WaitForSeconds(4f);
			GetComponent<Renderer>().material.mainTexture = tex[1];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[2];
			yield return new WaitForSeconds(0.02f);
			GetComponent<Renderer>().material.mainTexture = tex[1];
			yield return new WaitForSeconds(0.02f);
			// No wait follows this line, so the loop goes straight into the next four-second hold
			// with tex[0] showing.
			GetComponent<Renderer>().material.mainTexture = tex[0];
		}
	}

	public virtual void Main()
	{
	}
}
