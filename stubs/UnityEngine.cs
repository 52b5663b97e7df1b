// A plain stand-in for the Unity engine: what src/ calls, and Engine.Frame, the engine's part of a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
	public static List<GameObject> objects=new();
	public static List<(IEnumerator routine, float until)> routines=new();

	/// <summary>
	/// Routines keep running here after their object is deactivated, unlike Unity, which stops a
	/// GameObject's coroutines when it becomes inactive.
	/// </summary>
	internal static void Run(IEnumerator e){
		if (e.MoveNext())
			routines.Add((e, Time.time+((e.Current as WaitForSeconds)?.seconds ?? 0f)));
	}

	/// <summary>
	/// Every active, enabled script gets exactly one FixedUpdate and then one Update per frame,
	/// with deltaTime fixed at 0.02 s. In Unity, FixedUpdate runs zero or more times per frame at
	/// the fixed step, and deltaTime is the measured frame time.
	/// </summary>
	public static void Frame(){
		Time.deltaTime=Time.fixedDeltaTime;
		Time.time+=Time.fixedDeltaTime;
		foreach (GameObject g in objects.ToArray())
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
				if (g.active && m.enabled){
					if (!m.started)
						m.Call("Start");
					m.started=true;
					m.Call("FixedUpdate");
					m.Call("Update");
				}
		var waiting=routines.ToArray();
		routines.Clear();
		foreach (var r in waiting)
			if (r.until<=Time.time) Run(r.routine); else routines.Add(r);
	}
}

public class Object {
	public string name;
}

public class GameObject : Object {
	public bool active=true;
	public int layer;
	public Transform transform;
	internal List<Component> components=new();

	public GameObject(string name){
		this.name=name;
		Engine.objects.Add(this);
		transform=AddComponent<Transform>();
	}

	public Renderer renderer => GetComponent<Renderer>();
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

	public void SetActiveRecursively(bool state){
		active=state;
		foreach (GameObject child in Engine.objects.Where(g => g.transform.parent==transform))
			child.SetActiveRecursively(state);
	}

	public T AddComponent<T>() where T : Component, new() {
		T c=new T { gameObject=this, name=name };
		components.Add(c);
		(c as MonoBehaviour)?.Call("Awake");
		return c;
	}

	public void SendMessage(string method, object value){
		foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
			m.Call(method, value);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Renderer renderer => GetComponent<Renderer>();
	public AudioSource audio => GetComponent<AudioSource>();
	public Animation animation => GetComponent<Animation>();
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Behaviour : Component {
	public bool enabled=true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	internal object Call(string method, object value=null){
		MethodInfo m=GetType().GetMethod(method, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
		return m?.Invoke(this, m.GetParameters().Length==0 ? null : new[]{value});
	}

	public void StartCoroutine(IEnumerator routine){ Engine.Run(routine); }
	public void StartCoroutine(string method){ Engine.Run((IEnumerator)Call(method)); }
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds){ this.seconds=seconds; }
}

public class Transform : Component {
	public Vector3 localPosition, localScale=Vector3.one;
	public Quaternion rotation=Quaternion.Euler(0f,0f,0f);
	public Transform parent;
	/// <summary>
	/// World position is the parent's position plus the local offset; the parent's rotation and
	/// scale, which Unity applies, are ignored here.
	/// </summary>
	public Vector3 position {
		get => parent==null ? localPosition : parent.position+localPosition;
		set => localPosition=parent==null ? value : value-parent.position;
	}
	public Vector3 forward => rotation*new Vector3(0f,0f,1f);
	public void RotateAround(Vector3 axis, float angle){ rotation=Quaternion.AngleAxis(angle, axis)*rotation; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z){ this.x=x; this.y=y; this.z=z; }
	internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
	internal N.Vector3 numerics => new(x, y, z);
	public static Vector3 one => new(1f,1f,1f);
	public static Vector3 up => new(0f,1f,0f);
	public float this[int i] => i==0 ? x : i==1 ? y : z;
	public Vector3 normalized => new(N.Vector3.Normalize(numerics));
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.numerics+b.numerics);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.numerics-b.numerics);
	public static Vector3 operator *(Vector3 a, float f) => new(a.numerics*f);
	public static float Distance(Vector3 a, Vector3 b) => (a-b).numerics.Length();
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a+(b-a)*Mathf.Clamp01(t);
}

public struct Quaternion {
	N.Quaternion q;
	Quaternion(N.Quaternion q){ this.q=q; }
	internal static Quaternion AngleAxis(float angle, Vector3 axis) => new(N.Quaternion.CreateFromAxisAngle(axis.numerics, angle*MathF.PI/180f));
	public static Quaternion Euler(float x, float y, float z) => new(N.Quaternion.CreateFromYawPitchRoll(y*MathF.PI/180f, x*MathF.PI/180f, z*MathF.PI/180f));
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
	public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q*b.q);
	public static Vector3 operator *(Quaternion r, Vector3 v) => new(N.Vector3.Transform(v.numerics, r.q));
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a=1f){ this.r=r; this.g=g; this.b=b; this.a=a; }
	public static Color white => new(1f,1f,1f);
	public static Color black => new(0f,0f,0f);
	public static Color yellow => new(1f,0.92f,0.016f);
	public static Color Lerp(Color x, Color y, float t){
		t=Mathf.Clamp01(t);
		return new(x.r+(y.r-x.r)*t, x.g+(y.g-x.g)*t, x.b+(y.b-x.b)*t, x.a+(y.a-x.a)*t);
	}
	public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

public static class Mathf {
	public static float Sin(float f) => MathF.Sin(f);
	internal static float Clamp01(float t) => Math.Clamp(t, 0f, 1f);
}

public static class Random {
	static System.Random numbers=new();
	public static float Range(float min, float max) => min+(float)numbers.NextDouble()*(max-min);
}

public static class Time {
	public static float time, deltaTime, fixedDeltaTime=0.02f;
}

public static class Debug {
	public static void Log(object message){ Console.WriteLine(message); }
}

public static class Screen {
	public static bool showCursor=true, lockCursor;
}

public static class Application {
	public static int loadedLevel;
	/// <summary>
	/// Only records the index here, while Unity loads the scene in the background.
	/// </summary>
	public static void LoadLevelAsync(int level){ loadedLevel=level; }
}

public class Camera : Behaviour {
	public static Camera main;
	public static Camera mainCamera => main;
	public Color backgroundColor;
	/// <summary>
	/// Each new camera becomes main here, whereas Unity's Camera.main is the first enabled camera
	/// tagged MainCamera.
	/// </summary>
	public Camera(){ main=this; }
}

public class Material {
	Dictionary<string, Color> colors=new();
	public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
	public Color GetColor(string property) => colors.GetValueOrDefault(property);
	public void SetColor(string property, Color value){ colors[property]=value; }
}

public class Renderer : Component {
	public Material material=new();
}

public struct Bounds {
	public Vector3 min, max;
	public void Encapsulate(Vector3 p){
		min=new(N.Vector3.Min(min.numerics, p.numerics));
		max=new(N.Vector3.Max(max.numerics, p.numerics));
	}
}

public class Mesh {
	public Bounds bounds;
}

public class MeshFilter : Component {
	public Mesh mesh=new();
}

public class Animation : Component {
	public bool isPlaying;
	public void Play(){ isPlaying=true; }
}

public class Collider : Component { }

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction){ this.origin=origin; this.direction=direction.normalized; }
}

public struct RaycastHit {
	public Collider collider;
	public Vector3 point;
}

public static class Physics {
	// Each collider is a box around its transform, localScale wide.
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask){
		hit=new();
		foreach (GameObject g in Engine.objects){
			Collider c=g.GetComponent<Collider>();
			if (c==null || !g.active || (layerMask & 1<<g.layer)==0)
				continue;
			float enter=0f, leave=distance;
			for (int i=0; i<3; i++){
				float o=g.transform.position[i]-ray.origin[i], h=g.transform.localScale[i]/2f, d=ray.direction[i];
				enter=Math.Max(enter, Math.Min((o-h)/d, (o+h)/d));
				leave=Math.Min(leave, Math.Max((o-h)/d, (o+h)/d));
			}
			if (enter<=leave){
				distance=enter;
				hit.collider=c;
				hit.point=ray.origin+ray.direction*enter;
			}
		}
		return hit.collider!=null;
	}
}

public class AudioClip : Object {
	public float[] samples;
	public int frequency;
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float volume=1f;
	public bool isPlaying;
	public List<(AudioClip clip, float volume, float start)> oneshots=new();
	float start;

	public void Play(){ isPlaying=true; start=Time.time; }
	public void PlayOneShot(AudioClip clip){ PlayOneShot(clip, 1f); }
	public void PlayOneShot(AudioClip clip, float volume){ oneshots.Add((clip, volume, Time.time)); }

	internal void Mix(float[] into){
		var playing=oneshots.ToList();
		if (isPlaying)
			playing.Add((clip, 1f, start));
		foreach (var s in playing){
			int at=(int)((Time.time-s.start)*s.clip.frequency);
			for (int i=0; i<into.Length && at+i<s.clip.samples.Length; i++)
				into[i]+=volume*s.volume*s.clip.samples[at+i];
		}
	}
}

public enum FFTWindow { Rectangular }

public static class AudioListener {
	// The magnitude spectrum of what the active sources sound now, by a plain DFT.
	public static void GetSpectrumData(float[] samples, int channel, FFTWindow window){
		int n=samples.Length*2;
		float[] heard=new float[n];
		foreach (GameObject g in Engine.objects)
			if (g.active)
				g.GetComponent<AudioSource>()?.Mix(heard);
		for (int k=0; k<samples.Length; k++){
			N.Complex sum=0;
			for (int i=0; i<n; i++)
				sum+=heard[i]*N.Complex.FromPolarCoordinates(1, 2*Math.PI*k*i/n);
			samples[k]=(float)(sum.Magnitude/n);
		}
	}
}
