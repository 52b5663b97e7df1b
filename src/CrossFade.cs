/*
 * Fades between a main music source and an alternate one, and plays one-shot effects on a third
 * source. Scripts reach it through the static crossfade, which Awake sets.
 */
using UnityEngine;

public class CrossFade : MonoBehaviour {

	public static CrossFade crossfade;

	public AudioSource music;
	public AudioSource alt;
	public AudioSource sfx;

	public float fadespeed=1f;

	bool usealt=false;
	bool fadingout=false;

	void Awake () {
		crossfade=this;
	}

	// Each frame closes fadespeed×deltaTime of the gap to each source's target volume.
	void Update () {
		float step=fadespeed*Time.deltaTime;
		// With fadespeed 1 and deltaTime 0.02, a volume of 1 heading for 0 becomes 0.98, then
		// 0.9604, so it nears the target geometrically without reaching it.
		music.volume+=((usealt || fadingout ? 0f : 1f)-music.volume)*step;
		alt.volume+=((usealt && !fadingout ? 1f : 0f)-alt.volume)*step;
	}

	public void Play(AudioClip clip){
		music.clip=clip;
		music.Play();
	}

	public void PlayAlt(AudioClip clip){
		alt.clip=clip;
		alt.Play();
		usealt=true;
	}

	public void StopAlt(AudioClip clip){
		usealt=false;
	}

	public void FadeOut(){
		fadingout=true;
	}

	public void PlaySFX(AudioClip clip, float volume){
		sfx.PlayOneShot(clip,volume);
	}
}
