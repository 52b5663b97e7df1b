/*
 * Handles first-person interaction. Update bobs the camera and casts a 2.5-unit ray forward that
 * only hits layer 9, then acts on the hit collider's name. Those actions pick up drinks, give the
 * left drink to BlueMan, set the right one on the counter, show dancers and start a sip. The
 * static hasldrink and hasrdrink flags track what each hand holds.
 */
using UnityEngine;
using System.Collections.Generic;


public class Player : MonoBehaviour {

	Camera cam;
	
	
	public GameObject ArmR;
	public GameObject ArmL;
	
	public GameObject BlueManDrink;
	
	/// <summary>
	/// Only the right arm counts, so the dance collider follows the right-hand drink.
	/// </summary>
	bool holdingglasses(){
		return ArmR.active;

	}
	
	
	public bool stalkmode=false;
	
	public GameObject dancecollider;
	
	public GameObject baby;
	public GameObject crash;
	
	public AudioClip drinkgetfx;
	public AudioClip drinkgivesfx;
	
	public const bool dancing=true;
	
	
	
	
	public float moveradius=1f;
	
	public float movespeed=2f;
	
	void GetGlasses(){
		if (!hasldrink)
			ArmL.SetActiveRecursively(true);
		if (!hasrdrink)
			ArmR.SetActiveRecursively(true);
		
		
		UpdateDanceCollider();
		
		
	}
	
	void UpdateDanceCollider(){
		dancecollider.SetActiveRecursively(holdingglasses());
	}
	
	bool boughtdrinks=false;
	public GameObject CounterDrink;
	/// <summary>
	/// Static, so the value is shared by every instance and lasts across scene objects.
	/// </summary>
	public static bool hasrdrink=false;
	public static bool hasldrink=false;
	
	public AudioClip setdrinkfx;
	
	public AudioClip sfxsip;
	
	// Use this for initialization
	void Start () {
		cam=Camera.mainCamera;
		Screen.showCursor=false;	
	}
	
	
	// Update is called once per frame
	void Update () {
		


		// The height swings around 0.907 by plus or minus moveradius; with speed 2 one cycle takes
		// about 3.14 seconds.
		cam.transform.localPosition=new Vector3(0f,0.9070835f + moveradius*Mathf.Sin(Time.time*movespeed),0f);

		
		Ray r=new Ray(cam.transform.position,cam.transform.forward);
		
		RaycastHit hit;
		if (Physics.Raycast(r, out hit, 2.5f,1<<9)){
			switch(hit.collider.name){
			case "Drinks":
				// GetGlasses reads the flags before they are set, so it activates only the empty
				// hands.
				if (!hasldrink || !hasrdrink){
					GetGlasses();
					hasldrink=true;
					hasrdrink=true;
					CrossFade.crossfade.PlaySFX(drinkgetfx,1f);
				}
				
				break;
			case "BlueMan":
				if (ArmL.active){
					ArmL.SetActiveRecursively(false);
						BlueManDrink.SetActiveRecursively(true);
					hasldrink=false;
					
					CrossFade.crossfade.PlaySFX(drinkgivesfx,1f);
					
					UpdateDanceCollider();
					
				}else{
					// The static EntryTrigger.triggered flag lets the friend animation play at
					// most once.
					if (!EntryTrigger.triggered){
					EntryTrigger.triggered=true;
					CrossFade.crossfade.PlaySFX(friendmovefx,1f);
					hit.collider.transform.parent.animation.Play();
					}
			}
			
			break;
		case "CounterTop":

			// A drink cannot be set down while a sip is running.
			if (!sipping){
				if (ArmR.active){
					ArmR.SetActiveRecursively(false);
					CounterDrink.SetActiveRecursively(true);
					hasrdrink=false;
					CounterDrink.transform.position = hit.point;
					
					CrossFade.crossfade.PlaySFX(setdrinkfx,1f);
					UpdateDanceCollider();
				}
			}
			
			
			
			break;
		case "dancer1target":
            if (!crash.active){
                    crash.SetActiveRecursively(true);
            }
			break;
		case "dancer2target":
                if (!baby.active){
                        baby.SetActiveRecursively(true);
                }
			break;
		case "drink":
			if (!sipping){
			// Set before the coroutine starts, so later frames of the same gaze do not start a
			// second sip.
			sipping=true;
			StartCoroutine("Sip");
				hit.collider.transform.parent.gameObject.SetActiveRecursively(false);
			}
			break;
			
		}
		}
		
	}
	
	

	public AudioClip friendmovefx;
	
	public GameObject drinktosip;
	
	bool sipping=false;
	
	/// <summary>
	/// Shows drinktosip for 1.5 seconds in place of CounterDrink, then swaps back and clears
	/// sipping.
	/// </summary>
	public IEnumerator Sip(){
		sipping=true;
		
		CrossFade.crossfade.PlaySFX(sfxsip,1f);
		CounterDrink.SetActiveRecursively(false);
		drinktosip.SetActiveRecursively(true);
		
		
		yield return new WaitForSeconds(1.5f);
		
		drinktosip.SetActiveRecursively(false);
		CounterDrink.SetActiveRecursively(true);
		sipping=false;
		
		
		yield return new WaitForSeconds(1.5f);
		
		yield break;
	}
}
