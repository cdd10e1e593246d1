/*
 * Destr spawns the eff effect where this object stands and then destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class final_wall : MonoBehaviour {
public GameObject eff;
public GameObject prisoner;

	
	private Vector3 norm ;


	public void Start () {
	
	}
	
	public void Destr ( ){
		Instantiate (eff, transform.position, Quaternion.identity);
	Destroy (gameObject);
		
	}
	public void Main () {
	}
}
