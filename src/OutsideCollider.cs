/*
 * Runs the ending sequence once the object named Player enters this trigger. DoEnding starts the
 * end music, freezes player control through the static CharacterMotor.CanMove, and after three
 * seconds sets fadesky. FixedUpdate then eases the player and camera into a fixed pose, shifts the
 * sky colour and moves the sun toward suntarget. Once the sun is within 2 units, it fades out
 * through CrossFade and tints screenplane and sun2 toward yellow.
 */
using UnityEngine;
using System.Collections;

public class OutsideCollider : MonoBehaviour {

	public Renderer sun2;

	public GameObject screenplane;

	public float screenplanefadespeed = 0.1f;
	public float fadesun2speed = 0.05f;
	public float skyfadespeed = 1f;
	public float sunvelocity = 1f;
	
	/// <summary>
	/// Latches to true at the first close approach of the sun, so FadeOut is called only once.
	/// </summary>
	bool beginfadeout=false;
	
	public GameObject sun;
	public GameObject suntarget;
	public Color targetskycol;
	bool fadesky;
	
	public GameObject player;
	
	public AudioClip endmusic;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
	
		if (!CharacterMotor.CanMove){
			// Each step moves a fraction (Time.deltaTime, the fixed step inside FixedUpdate) of
			// the remaining gap, so the approach slows as it nears the point; at 0.02 it covers 2%
			// per step.
			player.transform.position=Vector3.Lerp(player.transform.position, new Vector3(4.105528f,26.67086f,22.60082f),Time.deltaTime);
			player.transform.rotation=Quaternion.Slerp(player.transform.rotation,Quaternion.Euler(0f,0f,0f),Time.deltaTime);
			
			Camera.mainCamera.transform.rotation=Quaternion.Slerp(Camera.mainCamera.transform.rotation,Quaternion.Euler(0f,0f,0f),Time.deltaTime);
		}
		
		if (fadesky){
			Camera.mainCamera.backgroundColor=Color.Lerp(Camera.mainCamera.backgroundColor,targetskycol,skyfadespeed*Time.fixedDeltaTime);
			
			Vector3 xdir=(suntarget.transform.position-sun.transform.position).normalized;
			
			// The direction is normalized, so the sun moves at a steady sunvelocity*fixedDeltaTime
			// per step, e.g. 1*0.02 = 0.02 units.
			sun.transform.position+=xdir*sunvelocity*Time.fixedDeltaTime;		
		}
	
		if (!beginfadeout){
			// This check runs even before fadesky is set.
			if (Vector3.Distance(sun.transform.position,suntarget.transform.position)<2f){
				beginfadeout=true;
				CrossFade.crossfade.FadeOut();
				
				
			}
		
		}else{
			
			Color j=screenplane.renderer.material.GetColor("_TintColor");
			Debug.Log(j);
			// The target is the halfway blend of white and yellow.
			screenplane.renderer.material.SetColor("_TintColor",Color.Lerp(j,Color.Lerp(Color.white, Color.yellow,0.5f),screenplanefadespeed*Time.deltaTime));
			
			Color h=sun2.material.GetColor("_TintColor");
			sun2.material.SetColor("_TintColor",Color.Lerp(h,Color.yellow,fadesun2speed*Time.deltaTime));
		
			
		
		
		}
	
	}
	
	void OnTriggerEnter(Collider other){
		if (other.name=="Player"){
			StartCoroutine(DoEnding());
			
		}
	}
	
	public IEnumerator DoEnding(){
		CrossFade.crossfade.Play(endmusic);
		CharacterMotor.CanMove=false;
		yield return new WaitForSeconds(3f);
		fadesky=true;
		yield break;
	}
	
}
