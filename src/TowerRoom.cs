/*
 * Calls CrossFade PlayAlt with towermusic when any collider enters, StopAlt on exit.
 */
using UnityEngine;

public class TowerRoom : MonoBehaviour {
	
	public AudioClip towermusic;
	
	void OnTriggerEnter(Collider other){
		CrossFade.crossfade.PlayAlt(towermusic);
	}
	
	void OnTriggerExit(Collider other){
		CrossFade.crossfade.StopAlt(towermusic);
	}
}
