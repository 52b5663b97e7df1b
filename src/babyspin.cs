using UnityEngine;

public class babyspin : MonoBehaviour {
	
	public float speed=1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the world up axis through its own position, at speed per second.
		transform.RotateAround(Vector3.up, speed*Time.deltaTime);
	
	}
}
