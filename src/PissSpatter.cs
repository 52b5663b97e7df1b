/*
 * Plays sfx through CrossFade with a random value from 0.5 to 1 on each particle collision.
 */
using UnityEngine;

public class PissSpatter : MonoBehaviour {

	public AudioClip sfx;
	
	
	
	void OnParticleCollision(GameObject other) {
		Debug.Log("trigger");
		
		CrossFade.crossfade.PlaySFX(sfx,Random.Range(0.5f,1f));
	}
}
