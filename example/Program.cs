// The start: builds the title and level 1 as their scenes would, does the engine's part, prints.
using System.Linq;
using UnityEngine;

public class Program {

	/// <summary>
	/// Every clip in both scenes is this tone: one second of a 500 Hz sine at 8000 samples a
	/// second, amplitude 0.5. For example, sample 4 gives 0.5·sin(π/2) = 0.5.
	/// </summary>
	public static AudioClip Tone(){
		float[] samples=new float[8000];
		for (int i=0; i<samples.Length; i++)
			samples[i]=0.5f*Mathf.Sin(2f*System.MathF.PI*500f*i/8000f);
		return new AudioClip { samples=samples, frequency=8000 };
	}

	/// <summary>
	/// Returns the first object whose name matches exactly, or null when there is none.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.Find(g => g.name==name);

	public static void Step(int frames){
		for (int i=0; i<frames; i++)
			Engine.Frame();
	}

	public static TitleScreen Title(){
		// Clearing both lists first keeps the previous scene's objects and pending routines out of
		// later frames.
		Engine.objects.Clear();
		Engine.routines.Clear();
		GameObject cam=new GameObject("Main Camera");
		// Constructing this camera makes it Camera.main, and the tests read the title's blips from
		// the AudioSource added next.
		cam.AddComponent<Camera>().backgroundColor=Color.white;
		cam.AddComponent<AudioSource>();
		GameObject title=new GameObject("Title");
		title.transform.localScale=Vector3.one*5f;
		title.AddComponent<Renderer>().material.SetColor("_Emission",Color.white);
		TitleScreen t=title.AddComponent<TitleScreen>();
		t.flickermaterial=new Material();
		t.clicksfx=Tone();
		t.blipon=Tone();
		t.blipoff=Tone();
		return t;
	}

	static GameObject Off(string name){
		GameObject g=new GameObject(name);
		g.active=false;
		return g;
	}

	// A collider on layer 9, dist ahead of the player when it looks yaw degrees round.
	static GameObject Target(string name, float yaw, float dist=2f){
		GameObject g=new GameObject(name);
		// For yaw 90 and dist 2 this gives (2,1,0), and the 4-high box then spans y from -1 to 3.
		g.transform.position=Quaternion.Euler(0f,yaw,0f)*new Vector3(0f,0f,dist)+Vector3.up;
		g.transform.localScale=new Vector3(1f,4f,1f);
		g.layer=9;
		g.AddComponent<Collider>();
		return g;
	}

	public static Player Level1(){
		Engine.objects.Clear();
		Engine.routines.Clear();
		// CrossFade's Awake runs inside AddComponent and sets CrossFade.crossfade, which the tests
		// read.
		CrossFade cf=new GameObject("CrossFade").AddComponent<CrossFade>();
		cf.music=new GameObject("Music").AddComponent<AudioSource>();
		cf.alt=new GameObject("Alt").AddComponent<AudioSource>();
		cf.sfx=new GameObject("SFX").AddComponent<AudioSource>();
		GameObject player=new GameObject("Player");
		// This camera is made after the title's camera, so it becomes Camera.main, and as the
		// player's child it moves with the player.
		new GameObject("Main Camera").AddComponent<Camera>().transform.parent=player.transform;
		player.AddComponent<Collider>();
		Player p=player.AddComponent<Player>();
		p.ArmL=Off("ArmL");
		p.ArmR=Off("ArmR");
		p.BlueManDrink=Off("BlueManDrink");
		p.dancecollider=Off("dancecollider");
		p.drinktosip=Off("drinktosip");
		p.crash=Off("crash");
		p.baby=Off("baby");
		p.CounterDrink=new GameObject("CounterDrink");
		// At dist 0 the drink sits one unit above CounterDrink, because its position was set while
		// it had no parent. As a child it follows CounterDrink and goes inactive with it on the
		// next line.
		Target("drink",0f,0f).transform.parent=p.CounterDrink.transform;
		p.CounterDrink.SetActiveRecursively(false);
		p.drinkgetfx=Tone();
		p.drinkgivesfx=Tone();
		p.setdrinkfx=Tone();
		p.sfxsip=Tone();
		p.friendmovefx=Tone();
		Target("BlueMan",90f).transform.parent=new GameObject("Friend").AddComponent<Animation>().transform;
		Target("Drinks",0f);
		Target("CounterTop",180f);
		Target("dancer1target",270f);
		Target("dancer2target",135f);
		return p;
	}

	/// <summary>
	/// Turns only the camera, not the player object, and then runs the frames.
	/// </summary>
	public static void Aim(float yaw, int frames){
		Camera.main.transform.rotation=Quaternion.Euler(0f,yaw,0f);
		Step(frames);
	}

	static void Main(){
		TitleScreen t=Title();
		GameObject title=t.gameObject;
		foreach (string m in new[]{"OnMouseEnter","OnMouseExit","OnMouseDown"})
			title.SendMessage(m,null);
		// Each round runs two seconds (100 frames of 0.02 s) and logs the fade, until level 1 is
		// requested.
		while (Application.loadedLevel!=1){
			Step(100);
			Debug.Log("fade: background "+Camera.main.backgroundColor+", title "+t.renderer.material.GetColor("_Emission"));
		}
		Debug.Log("level 1 asked for");
		Level1();
		foreach (var (look, yaw) in new[] { ("the drinks", 0f), ("BlueMan", 90f), ("the counter", 180f), ("the drink on it", 180f) }){
			// A snapshot of every object's active flag, so the log lists only what one frame at
			// this yaw switched.
			var before=Engine.objects.ToDictionary(g => g, g => g.active);
			Aim(yaw,1);
			Debug.Log("at "+look+": "+string.Join(", ",Engine.objects.Where(g => g.active!=before[g]).Select(g => g.name+(g.active ? " on" : " off"))));
		}
	}
}
