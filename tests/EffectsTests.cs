/*
 * xUnit tests for small effect and UI components. Each test adds one component to a made object,
 * steps time with Engine.Frame or Engine.Run, and checks transforms, material values, GUI.drawn
 * entries or whether the object has been destroyed. At the stub's fixed 0.02 s per frame, expected
 * angles and offsets follow straight from elapsed time; for example, 0.2 s of a fan is 10 degrees.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : Scene
{
	[Fact]
	public void MessageTickerAndAlternatingDialog()
	{
		var m = (MESSAGE)Make("msg", typeof(MESSAGE)).GetComponent(typeof(MESSAGE));
		Engine.Frame();
		Assert.NotNull(m.text);
		Assert.True(m.flip);
		Assert.Contains("Physics", m.text2);
		// drawn[3] is the ticker line, and its x must fall from one frame to the next.
		float x = GUI.drawn[3].rect.x;
		Engine.Frame();
		Assert.True(GUI.drawn[3].rect.x < x);
		// Emptied text is expected to be refilled within 5 s. By 7 s, flip has turned and the
		// dialog has moved from Physics to Mathematics.
		m.text = "";
		Engine.Run(5);
		Assert.NotEqual("", m.text);
		Engine.Run(2);
		Assert.False(m.flip);
		Assert.Contains("Mathematics", m.text2);
		Engine.Run(5);
		Assert.True(GUI.drawn[2].rect.y <= Screen.height * 0.2f);
	}

	[Fact]
	public void TipsComeRoundAllNine()
	{
		GameObject tips = Make("tips", typeof(TextMesh), typeof(TipsRotator));
		var seen = new System.Collections.Generic.HashSet<string>();
		// Five seconds per tip: nine steps must show nine different texts.
		for (int i = 0; i < 9; i++) { Engine.Run(5); seen.Add(Text(tips)); }
		Assert.Equal(9, seen.Count);
		Assert.Contains("Tips : Don't kill but save them", seen);
	}

	[Fact]
	public void CollapsibleTabBlinksAndSlides()
	{
		Camera cam = (Camera)Tagged("MainCamera", typeof(Camera)).GetComponent(typeof(Camera));
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject arrow = Tagged("arrow", typeof(Renderer), typeof(AudioSource));
		arrow.audio.clip = Clip(1);
		var tab = (CollapsibleTab)Make("tab", typeof(CollapsibleTab)).GetComponent(typeof(CollapsibleTab));
		tab.texArrowUp = new Texture(); tab.texArrowDown = new Texture();
		tab.transform.localPosition = new Vector3(0, -2, 0);
		arrow.renderer.enabled = false;
		// The arrow blinks: it is hidden at the start, shown within 0.12 s and hidden again 0.1 s
		// later.
		Engine.Run(0.12f);
		Assert.True(arrow.renderer.enabled);
		Engine.Run(0.1f);
		Assert.False(arrow.renderer.enabled);
		// A click lasts one OnGUI pass only, because Input.EndFrame clears it, so each click needs
		// its own Frame.
		Input.Click(cam.WorldToScreenPoint(arrow.transform.position));
		Engine.Frame();
		Assert.Equal(tab.texArrowUp, arrow.renderer.material.mainTexture);
		Assert.True(arrow.audio.isPlaying);
		Engine.Frame();
		// The tab climbs from -2 to -1 in one frame. After 0.2 s more it rests at 8 rather than 9,
		// so 8 is its limit.
		Assert.Equal(-1f, tab.transform.localPosition.y);
		Engine.Run(0.2f);
		Assert.Equal(8f, tab.transform.localPosition.y);
		Input.Click(cam.WorldToScreenPoint(arrow.transform.position));
		Engine.Run(0.2f);
		Assert.Equal(tab.texArrowDown, arrow.renderer.material.mainTexture);
		// A second click brings the tab back down to -1 and shows the down arrow.
		Assert.Equal(-1f, tab.transform.localPosition.y);
	}

	[Fact]
	public void InfoKeepsTheNewestMessageItsTwoSeconds()
	{
		var i = (info)Make("info", typeof(Text), typeof(info)).GetComponent(typeof(info));
		// old starts at 0 s and new at 1 s. At 2.1 s old's two seconds are over but new still
		// shows; at 3.1 s new's own two seconds have passed and the text is empty.
		i.StartCoroutine(i.show("old"));
		Engine.Run(1);
		i.StartCoroutine(i.show("new"));
		Engine.Run(1.1f);
		Assert.Equal("new", Label(i.gameObject));
		Engine.Run(1);
		Assert.Equal("", Label(i.gameObject));
	}

	[Fact]
	public void BobbingMotionSwings()
	{
		GameObject go = Make("bob", typeof(BobbingMotion));
		go.transform.localPosition = new Vector3(0, 1, 0);
		Engine.Run(0.4f);
		// The expected height is 1 + sin(2t) / 80 at the current Time.time; for example, t = 0.4
		// gives about 1.00897.
		Assert.Equal(1 + Mathf.Sin(Time.time * 2) / 80, go.transform.localPosition.y, 5);
	}

	[Fact]
	public void FansTurnEachWay()
	{
		fan[] f = new fan[3];
		for (int i = 0; i < 3; i++) f[i] = (fan)Make("fan", typeof(fan)).GetComponent(typeof(fan));
		// 0.2 s at 50 degrees a second is 10 degrees. reverse wraps -10 to 350, and left turns the
		// fan about z instead of y.
		f[1].reverse = true;
		f[2].left = true;
		Engine.Run(0.2f);
		Assert.Equal(10f, f[0].transform.eulerAngles.y, 2);
		Assert.Equal(350f, f[1].transform.eulerAngles.y, 2);
		Assert.Equal(10f, f[2].transform.eulerAngles.z, 2);
	}

	[Fact]
	public void LightSwaysBackAndForth()
	{
		GameObject go = Make("lamp", typeof(light));
		// 1.02 s gives 51 degrees at 50 a second, and another 1.02 s swings the lamp back to 0.
		Engine.Run(1.02f);
		Assert.Equal(51f, go.transform.eulerAngles.y, 2);
		Engine.Run(1.02f);
		Assert.Equal(0f, go.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void ScreenScrollsItsTexture()
	{
		var up = (screen)Make("up", typeof(Renderer), typeof(screen)).GetComponent(typeof(screen));
		var side = (screen)Make("side", typeof(Renderer), typeof(screen)).GetComponent(typeof(screen));
		side.ScrollHorizontal = true;
		// 0.5 s moves the texture offset by 1, on y by default or on x when ScrollHorizontal is
		// set.
		Engine.Run(0.5f);
		Assert.Equal(new Vector2(0, 1), up.renderer.material.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(1, 0), side.renderer.material.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void FlashFadesAndSwitchesItsLightOff()
	{
		var f = (flash)Make("flash", typeof(Renderer), typeof(flash)).GetComponent(typeof(flash));
		Light fx = (Light)Make("lightFX", f.gameObject, typeof(Light)).GetComponent(typeof(Light));
		Engine.Frame();
		// OnFlash turns the light on and sets the tint alpha to 1. The alpha fades to 0.5 in 0.1
		// s, and the light is off by 0.2 s.
		f.OnFlash();
		Assert.True(fx.enabled);
		Assert.Equal(1f, f.renderer.material.GetColor("_TintColor").a);
		Engine.Run(0.1f);
		Assert.Equal(0.5f, f.renderer.material.GetColor("_TintColor").a, 3);
		Engine.Run(0.1f);
		Assert.False(fx.enabled);
	}

	[Fact]
	public void FollowMirrorsItsParent()
	{
		GameObject parent = Make("p", typeof(Renderer));
		GameObject child = Make("c", parent, typeof(Renderer), typeof(follow));
		// On each Frame the child's renderer takes the parent's enabled flag.
		parent.renderer.enabled = false;
		Engine.Frame();
		Assert.False(child.renderer.enabled);
	}

	[Fact]
	public void MarkFacesThePlayerLyingFlat()
	{
		// With the player at (10, 5, 0) and the mark at the origin, the mark lies flat (x = 90)
		// with its up axis along +x, toward the player's ground position; the player's height
		// plays no part.
		Tagged("Player").transform.position = new Vector3(10, 5, 0);
		GameObject mark = Make("mark", typeof(mark));
		Engine.Frame();
		Assert.Equal(90f, mark.transform.eulerAngles.x);
		Assert.Equal(new Vector3(1, 0, 0), mark.transform.rotation * Vector3.up);
	}

	[Fact]
	public void RemoveClearFadesThenDestroys()
	{
		var r = (remove)Make("r", typeof(Renderer), typeof(remove)).GetComponent(typeof(remove));
		// Alpha drops to 0.4 in 0.1 s, and the object is destroyed by 0.2 s.
		r.StartCoroutine(r.Clear());
		Engine.Run(0.1f);
		Assert.Equal(0.4f, r.renderer.material.color.a, 3);
		Engine.Run(0.1f);
		Assert.True(r == null);
	}

	[Fact]
	public void SoundShootPlaysThenGoes()
	{
		GameObject go = Make("s", typeof(AudioSource));
		go.audio.clip = Clip(0.5f);
		// The component is added after the clip is set, and the object is gone once the 0.5 s clip
		// has played.
		go.AddComponent(typeof(soundshoot));
		Engine.Frame();
		Assert.True(go.audio.isPlaying);
		Engine.Run(0.6f);
		Assert.True(go == null);
	}

	[Fact]
	public void AttributeSlidesInFromTheRight()
	{
		GameObject go = Make("panel", typeof(attribute));
		Engine.Frame();
		// The panel starts 5.8 to the right after the first frame and is at 0 by 0.7 s.
		Assert.Equal(5.8f, go.transform.localPosition.x, 3);
		Engine.Run(0.7f);
		Assert.Equal(0f, go.transform.localPosition.x);
	}

	[Fact]
	public void ResetRestoresHealthAndAmmo()
	{
		player.health = 3;
		PlayerPrefs.SetFloat("ammo", 7);
		Make("reset", typeof(reset));
		Engine.Frame();
		// One Frame restores health to 100 and ammo to 50.
		Assert.Equal(100f, player.health);
		Assert.Equal(50f, PlayerPrefs.GetFloat("ammo"));
	}
}
