/*
 * Checks the game scripts by driving the Engine loop. Each test resets the statics that survive
 * between tests, rebuilds level 1, then sends frames, aims and trigger messages and asserts on
 * active flags, sounds, volumes and positions. Enter fakes a trigger contact by sending
 * OnTriggerEnter with another object's collider, and Sfx inspects the newest effect on the
 * CrossFade's sfx source. Frame counts map to time at 0.02 s per frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

// Each test starts from level 1 as the start builds it; one class, so they run one at a time.
public class GameTests {

	Player p;
	CrossFade cf;

	/// <summary>
	/// xUnit builds a new instance for each test, but static fields persist, so the flags are reset
	/// here; Time.time is never reset and keeps growing.
	/// </summary>
	public GameTests(){
		Player.hasldrink=Player.hasrdrink=EntryTrigger.triggered=false;
		CharacterMotor.CanMove=true;
		Application.loadedLevel=0;
		p=Level1();
		cf=CrossFade.crossfade;
	}

	T New<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();
	void Enter(Component trigger, string who) => trigger.gameObject.SendMessage("OnTriggerEnter",Find(who).GetComponent<Collider>());
	/// <summary>
	/// Looks only at the newest one-shot, and Last throws when none has played.
	/// </summary>
	bool Sfx(AudioClip clip) => cf.sfx.oneshots.Last().clip==clip;

	[Fact]
	public void Title_NothingAfterTheClick_Level1After8s(){
		TitleScreen t=Title();
		GameObject g=t.gameObject;
		Screen.showCursor=true;
		g.SendMessage("OnMouseEnter",null);
		Step(1);
		Assert.True(t.transform.localScale.x==6f && t.flickermaterial.color.b<0f);
		foreach (string m in new[]{"OnMouseExit","OnMouseDown","OnMouseEnter","OnMouseDown"})
			g.SendMessage(m,null);
		// Hover, leave and the first click give three sounds; the second hover and click after the
		// click add none.
		Assert.Equal(new[]{t.blipon,t.blipoff,t.clicksfx},Camera.main.audio.oneshots.Select(s => s.clip));
		Assert.True(t.transform.localScale.x==5f && Screen.lockCursor && !Screen.showCursor);
		// 395 frames after the click are 7.9 s and 10 more make 8.1 s, so the load must fall
		// between them.
		Step(395);
		Assert.True(Application.loadedLevel==0 && Camera.main.backgroundColor.g<0.02f && t.renderer.material.GetColor("_Emission").g<0.02f);
		Step(10);
		Assert.Equal(1,Application.loadedLevel);
	}

	[Fact]
	public void CameraBobs(){
		Step(3);
		// Time.time carries over from earlier tests, so the expected height is computed from it
		// rather than fixed.
		Assert.Equal(0.9070835f+Mathf.Sin(Time.time*2f),Camera.main.transform.localPosition.y,4);
	}

	[Fact]
	public void LeftGlassToBlueMan_ThenTheFriendMovesOnce(){
		Aim(0f,1);
		Aim(90f,1);
		Assert.True(!p.ArmL.active && p.BlueManDrink.active && Sfx(p.drinkgivesfx));
		// Five more frames on BlueMan must still give friendmovefx only once.
		Aim(90f,5);
		Assert.True(Find("Friend").GetComponent<Animation>().isPlaying);
		Assert.Single(cf.sfx.oneshots,s => s.clip==p.friendmovefx);
	}

	[Fact]
	public void RightGlassOnTheCounter_DanceColliderFollows(){
		Aim(0f,1);
		Aim(180f,1);
		Assert.True(!p.ArmR.active && p.CounterDrink.active && !p.dancecollider.active && Sfx(p.setdrinkfx));
		// CounterTop's box is centred at z -2 and is 1 deep, so its near face, where the ray meets
		// it, is at z -1.5.
		Assert.Equal(-1.5f,p.CounterDrink.transform.position.z,3);
		Aim(0f,1);
		Assert.True(p.ArmR.active && p.dancecollider.active);
	}

	[Fact]
	public void Sip1_5s_NothingSetDownMeanwhile(){
		Aim(0f,1);
		Aim(180f,2);
		p.ArmR.active=true;
		Aim(180f,70);
		Assert.True(p.drinktosip.active && !p.CounterDrink.active && p.ArmR.active);
		Assert.Single(cf.sfx.oneshots,s => s.clip==p.sfxsip);
		Aim(320f,10);
		Assert.True(!p.drinktosip.active && p.CounterDrink.active);
	}

	[Fact]
	public void DancersWake(){
		Aim(270f,1);
		Aim(135f,1);
		Assert.True(p.crash.active && p.baby.active);
	}

	[Fact]
	public void DrinksFillBothArms_NotOffLayer9_Beyond2_5_OrWithHandsFull(){
		// Three tries must fail: hands full, Drinks off layer 9, and Drinks at z 3.1, whose near
		// face at 2.6 lies past 2.5. At z 2 the face is at 1.5.
		GameObject drinks=Find("Drinks");
		Player.hasldrink=Player.hasrdrink=true;
		Aim(0f,1);
		Player.hasldrink=Player.hasrdrink=false;
		drinks.layer=0;
		Aim(0f,1);
		drinks.layer=9;
		drinks.transform.position=new Vector3(0f,1f,3.1f);
		Aim(0f,1);
		Assert.True(!p.ArmR.active && cf.sfx.oneshots.Count==0);
		drinks.transform.position=new Vector3(0f,1f,2f);
		Aim(0f,1);
		Assert.True(p.ArmL.active && p.ArmR.active && Sfx(p.drinkgetfx));
	}

	[Fact]
	public void DrugTrigger_PlayerOnlyAndOnce(){
		MotionBlur blur=Camera.main.gameObject.AddComponent<MotionBlur>();
		blur.enabled=false;
		drgtrgr d=New<drgtrgr>();
		// Drinks has a collider but is not the player, so nothing may change.
		Enter(d,"Drinks");
		Assert.False(blur.enabled);
		Enter(d,"Player");
		Enter(d,"Player");
		Assert.True(blur.enabled && cf.sfx.oneshots.Count==1);
	}

	[Fact]
	public void TowerMusic_AndBackOnLeaving(){
		TowerRoom t=New<TowerRoom>();
		t.towermusic=Tone();
		Enter(t,"Player");
		// With fadespeed 1, 150 frames shrink each gap by 0.98^150 ≈ 0.05, so music falls from 1
		// to about 0.05 while alt, starting at 1, stays there.
		Step(150);
		Assert.True(cf.alt.clip==t.towermusic && cf.alt.isPlaying && cf.alt.volume>0.9f && cf.music.volume<0.1f);
		t.gameObject.SendMessage("OnTriggerExit",null);
		// Leaving reverses the fade: music rises to about 0.95 and alt falls to about 0.05.
		Step(150);
		Assert.True(cf.music.volume>0.9f && cf.alt.volume<0.1f);
	}

	[Fact]
	public void Ending_PlayerOnly(){
		OutsideCollider o=New<OutsideCollider>();
		o.player=p.gameObject;
		o.sun=new GameObject("sun");
		(o.suntarget=new GameObject("suntarget")).transform.position=new Vector3(3f,0f,0f);
		o.screenplane=New<Renderer>().gameObject;
		o.sun2=New<Renderer>();
		o.targetskycol=Color.white;
		o.endmusic=Tone();
		Enter(o,"Drinks");
		Assert.True(CharacterMotor.CanMove);
		Enter(o,"Player");
		Assert.True(!CharacterMotor.CanMove && cf.music.clip==o.endmusic && cf.music.isPlaying);
		Step(140);
		Assert.True(p.transform.position.y>20f && Camera.main.backgroundColor.r==0f);
		Step(120);
		Assert.True(Camera.main.backgroundColor.r>0f && cf.music.volume<0.9f && o.sun2.material.GetColor("_TintColor").g>0f
			&& o.screenplane.renderer.material.GetColor("_TintColor").b>0f);
	}

	[Fact]
	public void CrossFade_FadeOutLeavesTheSFX(){
		AudioClip song=Tone();
		cf.Play(song);
		cf.PlaySFX(song,0.7f);
		Assert.True(cf.music.clip==song && cf.music.isPlaying && cf.sfx.oneshots.Last().volume==0.7f);
		cf.FadeOut();
		// 300 frames leave 0.98^300 ≈ 0.002 of the starting volume. Update never fades sfx, so its
		// volume stays at 1.
		Step(300);
		Assert.True(cf.music.volume<0.01f && cf.alt.volume<0.01f && cf.sfx.volume==1f);
	}

	[Fact]
	public void SpatterAtHalfToFullVolume(){
		PissSpatter s=New<PissSpatter>();
		for (int i=0; i<20; i++)
			s.gameObject.SendMessage("OnParticleCollision",null);
		Assert.Equal(20,cf.sfx.oneshots.Count);
		Assert.All(cf.sfx.oneshots,o => Assert.InRange(o.volume,0.5f,1f));
	}

	[Fact]
	public void PlasmaBoundsHoldLocal100Up(){
		MeshFilter m=New<MeshFilter>();
		m.gameObject.AddComponent<PlasmaBounds>();
		Step(1);
		Assert.Equal(100f,m.mesh.bounds.max.y);
	}

	[Fact]
	public void TintFlickers(){
		Renderer r=New<Renderer>();
		r.gameObject.AddComponent<TintColorFlicker1>();
		Step(1);
		Color a=r.material.GetColor("_TintColor");
		Step(1);
		Assert.NotEqual(a,r.material.GetColor("_TintColor"));
	}

	[Fact]
	public void BabySpinsInPlace(){
		babyspin b=New<babyspin>();
		b.transform.position=Vector3.one;
		b.speed=90f;
		Step(50);
		// 50 frames are one second; the expected forward x of 1 is a quarter turn from the
		// starting facing of (0,0,1).
		Assert.Equal(1f,b.transform.forward.x,3);
		Assert.Equal(Vector3.one,b.transform.position);
	}
}
