using UnityEngine;

public class ballController : MonoBehaviour {
	Rigidbody rb;
	// Use this for initialization
	void Start () {
	// Taken from this same GameObject; null if it has no Rigidbody.
	rb=GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
