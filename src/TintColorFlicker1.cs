using UnityEngine;

public class TintColorFlicker1 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Sets a new random tint every frame, with each channel from 0 to 1. The three-argument
		// Color keeps alpha at 1.
		renderer.material.SetColor("_TintColor",new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f)));
	}
}
