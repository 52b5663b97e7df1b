/*
 * The first time the object named Player enters, plays activatenoise and enables MotionBlur on the
 * main camera; activated blocks repeats.
 */
using UnityEngine;

public class drgtrgr : MonoBehaviour {
	
	
	public bool activated=false;
	
	public AudioClip activatenoise;
	
	void OnTriggerEnter(Collider other){
		
		
		if (activated)
			return;
		if (other.name=="Player"){
			activated=true;
			
			CrossFade.crossfade.PlaySFX(activatenoise,1f);
			
			Camera.main.GetComponent<MotionBlur>().enabled=true;
		}
		
	}
	
	void Update () {
		
	}
	
}
