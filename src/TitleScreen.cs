/*
 * Drives a title button. Each frame, audio spectrum bins 2, 16 and 8 lower the flicker colour's
 * red, blue and green. For example, a bin 2 value of 0.1 gives red 0.5. Hovering scales the object
 * from 5 to 6 with blip sounds. The first click sets done, locks the cursor and fades the
 * background and emission to black. After 8 seconds it loads level 1 asynchronously.
 */
using UnityEngine;
using System.Collections;

public class TitleScreen : MonoBehaviour {

	public Material flickermaterial;
	
	bool done=false;
	
	
	
	public AudioClip clicksfx;
	
	public AudioClip blipon;
	public AudioClip blipoff;
	
	bool fading=false;
	
	void Awake(){
		
	}
	
	float[] samples=new float[128];
	
	void Update(){
		AudioListener.GetSpectrumData(samples,0,FFTWindow.Rectangular);
		
		float r=(1f - samples[2]*5f);
		float g=(1f - samples[16]*100f);
		float b=(1f - samples[8]*50f);
		
		
		
		flickermaterial.color=new Color(r,b,g);
	}
	
	void OnMouseEnter(){
		if (done)
			return;
		Camera.mainCamera.audio.PlayOneShot(blipon);
		transform.localScale=Vector3.one*5f*1.2f;
	}
	void OnMouseExit(){
		if (done)
			return;
		Camera.mainCamera.audio.PlayOneShot(blipoff);
		transform.localScale=Vector3.one*5f;
	}
	
	void OnMouseDown(){
		if (done)
			return;
		// Set before the coroutine so later hovers and clicks are ignored.
		done=true;
		StartCoroutine(OnClick());
		
		
	}
	
	void FixedUpdate(){
		if (fading){
			Camera.mainCamera.backgroundColor = Color.Lerp (Camera.mainCamera.backgroundColor,Color.black,Time.fixedDeltaTime*0.5f);		
			
			Color c=renderer.material.GetColor("_Emission");
			
			renderer.material.SetColor("_Emission", Color.Lerp(c,Color.black, Time.fixedDeltaTime*0.5f));
			
			
		}
	}
	
	IEnumerator OnClick(){
		
		
		
		Screen.showCursor=false;
		Screen.lockCursor=true;
		Camera.mainCamera.audio.PlayOneShot(clicksfx);
		fading=true;
		yield return new WaitForSeconds(8f);
		
		
		
		Application.LoadLevelAsync(1);
		
		
		
		
		
		yield break;
	}

}
