/*
 * xUnit tests for the menu, story and stage-select flow. Level changes are checked through
 * Application.loadedLevel and loadedLevelName. LoadLevel only records a request; the Frame that
 * ends after it performs the load and sets the name even when no level of that name was added.
 * Scene hand-offs go through PlayerPrefs: components write scene, stage or map, and the loading
 * component opens the stored scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
	[Fact]
	public void SplashOpensMainAfterSevenSeconds()
	{
		Make("splash", typeof(splash));
		Engine.Run(7);
		// Before any load, loadedLevelName is empty; the switch to main comes between 7 and 7.04
		// s.
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.04f);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuSoundLinksAndStart()
	{
		// stage 4 is copied to rank when the menu starts, and volume_off 1 makes it start paused.
		PlayerPrefs.SetFloat("stage", 4);
		PlayerPrefs.SetInt("volume_off", 1);
		var m = (main)Make("main", typeof(main)).GetComponent(typeof(main));
		m.texButtStart = new Texture(); m.texSoundOn = new Texture(); m.texSoundOff = new Texture();
		m.texFacebook = new Texture(); m.texMoreGames = new Texture();
		Engine.Frame();
		Assert.Equal(4f, PlayerPrefs.GetFloat("rank"));
		Assert.True(AudioListener.pause);
		// Each sound button flips the state. Pressing texSoundOff unpauses at volume 1 and stores
		// 0; pressing texSoundOn pauses at volume 0 and stores 1.
		Press(m.texSoundOff);
		Assert.False(AudioListener.pause);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("volume_off"));
		Press(m.texSoundOn);
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("volume_off"));
		// The two link buttons each record their address through OpenURL.
		Press(m.texFacebook);
		Assert.Equal("http://www.facebook.com/SampleMaker", Application.openedURL);
		Press(m.texMoreGames);
		Assert.Equal("http://www.moregames.example", Application.openedURL);
		// Start opens loading with intro stored as the scene. Unset prefs read 0, so the
		// Player_Type check also holds if that key was never written.
		Press(m.texButtStart);
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal("intro", PlayerPrefs.GetString("scene"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("Player_Type"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("Player_Life"));
	}

	[Fact]
	public void LoadingOpensTheStoredScene()
	{
		PlayerPrefs.SetString("scene", "intro");
		Make("loading", typeof(loading));
		// One Frame is enough for loading to read the stored scene and open it.
		Engine.Frame();
		Assert.Equal("intro", Application.loadedLevelName);
	}

	[Fact]
	public void DramaTypesThreeLinesCountsYearsThenTutorial()
	{
		// The year TextMesh sits under the object tagged satellite.
		GameObject satellite = Tagged("satellite");
		GameObject year = Make("year", satellite, typeof(TextMesh));
		var d = Sleeping<drama>("drama", typeof(AudioSource), typeof(Text));
		d.txt = (Text)d.GetComponent(typeof(Text));
		d.gameObject.SetActive(true);
		// The first Frame types one letter and shows the year 2050. The year reads 2051 at 2 s and
		// 2055 at 22 s, when the third line has started.
		Engine.Frame();
		Assert.Equal("T", d.txt.text);
		Assert.Equal("A.C\n2050", Text(year));
		Engine.Run(2);
		Assert.Equal("A.C\n2051", Text(year));
		Engine.Run(10);
		Assert.StartsWith("Groups are", d.txt.text);
		Engine.Run(10);
		Assert.StartsWith("Now they have", d.txt.text);
		Assert.Equal("A.C\n2055", Text(year));
		// Nothing loads until the last line is done. After 30 s, tutorialv2 is stored and loading
		// is opened.
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(8);
		Assert.Equal("tutorialv2", PlayerPrefs.GetString("scene"));
		Assert.Equal("loading", Application.loadedLevelName);
	}

	[Fact]
	public void DialogTypesEachLineThenLoads()
	{
		var d = Sleeping<dialog>("dialog", typeof(AudioSource), typeof(Text));
		d.word = new[] { "abc", "de" };
		d.scene = "next";
		d.gameObject.SetActive(true);
		// By 1.1 s two of abc's letters show. By 2.3 s the second line, de, is complete, and by
		// 4.4 s the scene named in scene has loaded.
		Engine.Run(1.1f);
		Assert.Equal("ab", Label(d.gameObject));
		Engine.Run(1.2f);
		Assert.Equal("de", Label(d.gameObject));
		Engine.Run(2.1f);
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void DialogWithNoLinesStillLoads()
	{
		var d = Sleeping<dialog>("dialog", typeof(AudioSource), typeof(Text));
		d.word = new string[0];
		d.scene = "next";
		d.gameObject.SetActive(true);
		// An empty word array must still reach the load, within 2.1 s.
		Engine.Run(2.1f);
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void TypewriterRetypesItsTextWithSound()
	{
		GameObject go = Make("tw", typeof(AudioSource), typeof(Text));
		// The 10 s clip outlasts the typing, so the test can see the component stop the sound
		// itself once abc is fully typed by 0.2 s.
		go.audio.clip = Clip(10);
		((Text)go.GetComponent(typeof(Text))).text = "abc";
		go.AddComponent(typeof(TypewriterWord));
		// The first Frame clears the text and types one letter.
		Engine.Frame();
		Assert.Equal("a", Label(go));
		Assert.True(go.audio.isPlaying);
		Engine.Run(0.2f);
		Assert.Equal("abc", Label(go));
		Assert.False(go.audio.isPlaying);
	}

	[Fact]
	public void TutorialLessonsGuideAndSkip()
	{
		var t = Sleeping<tutorial>("tutorial");
		GameObject lesson = Make("Tutorial", t.gameObject, typeof(AudioSource));
		lesson.audio.clip = Clip(5);
		t.texButtSkip = new Texture(); t.texTutor3 = new Texture(); t.texTutor5 = new Texture();
		t.gameObject.SetActive(true);
		Engine.Frame();
		// Each lesson button moves the Tutorial child, to 8.3 for lesson 3 and 27.6 for lesson 5,
		// and plays its audio.
		Press(t.texTutor3);
		Engine.Frame();
		Assert.Equal(8.3f, lesson.transform.localPosition.y, 3);
		Assert.True(lesson.audio.isPlaying);
		Press(t.texTutor5);
		Engine.Frame();
		Assert.Equal(27.6f, lesson.transform.localPosition.y, 3);
		var line = (LineRenderer)t.GetComponent(typeof(LineRenderer));
		// Lesson 5 also draws the line; its point 19 ends at y 4.3, with x between 2 and 3.
		Assert.Equal(4.3f, line.GetPosition(19).y, 3);
		Assert.InRange(line.GetPosition(19).x, 2f, 3f);
		// Skip stores select as the scene and opens loading.
		Press(t.texButtSkip);
		Assert.Equal("select", PlayerPrefs.GetString("scene"));
		Assert.Equal("loading", Application.loadedLevelName);
	}

	[Fact]
	public void TutorLineFollowsBothEnds()
	{
		GameObject end = Make("end");
		end.transform.position = new Vector3(5, 0, 0);
		var t = Sleeping<tutor>("tutor");
		t.endPosition = end.transform;
		t.gameObject.SetActive(true);
		// The line runs from the tutor to endPosition, and each Frame it follows both ends.
		Engine.Frame();
		var line = (LineRenderer)t.GetComponent(typeof(LineRenderer));
		Assert.Equal(new Vector3(5, 0, 0), line.GetPosition(1));
		t.transform.position = new Vector3(1, 2, 3);
		end.transform.position = new Vector3(0, 9, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(1, 2, 3), line.GetPosition(0));
		Assert.Equal(new Vector3(0, 9, 0), line.GetPosition(1));
	}

	/// <summary>
	/// Builds a stage button with five Star children. The GameObject is off while StageNumber and
	/// starON are set, so the stage reads them when it is switched on.
	/// </summary>
	static stage Stage(GameObject map, float number, float x, Texture starOn)
	{
		GameObject go = Make("stage" + number, map, typeof(Renderer), typeof(AudioSource));
		go.transform.localPosition = new Vector3(x, 0, 0);
		for (int i = 1; i <= 5; i++) Make("Star" + i, go, typeof(Renderer));
		go.SetActive(false);
		var s = (stage)go.AddComponent(typeof(stage));
		s.StageNumber = number;
		s.starON = starOn;
		go.SetActive(true);
		return s;
	}

	[Fact]
	public void StageMapLocksLightsSwipesAndLoads()
	{
		// unlock 1 and stage2star 3 leave stage 2 open with three stars lit and stage 3 closed.
		PlayerPrefs.SetFloat("unlock", 1);
		PlayerPrefs.SetFloat("stage2star", 3);
		GameObject cam = Tagged("MainCamera", typeof(Camera), typeof(select));
		cam.transform.position = new Vector3(0, 0, -10);
		var sel = (select)cam.GetComponent(typeof(select));
		sel.texButtMain = new Texture();
		Tagged("loading", typeof(Renderer));
		GameObject map = Make("map", typeof(StageMap), typeof(AudioSource));
		map.audio.clip = Clip(1);
		var close = new Texture();
		((StageMap)map.GetComponent(typeof(StageMap))).texClose = close;
		var on = new Texture();
		stage two = Stage(map, 2, -2, on), three = Stage(map, 3, 2, on);
		Engine.Frame();
		Assert.Equal(close, three.renderer.material.mainTexture);
		Assert.NotEqual(close, two.renderer.material.mainTexture);
		Assert.Equal(on, two.transform.Find("Star3").renderer.material.mainTexture);
		Assert.NotEqual(on, two.transform.Find("Star4").renderer.material.mainTexture);

		// A drag from 700 to 100 pixels moves the map to -6, at 600 pixels for 6 units. Dragging
		// on to -900 stops at -7.6, the map's limit.
		Input.SetTouches(new Touch { position = new Vector2(700, 300), phase = TouchPhase.Began });
		Engine.Frame();
		Input.SetTouches(new Touch { position = new Vector2(100, 300), phase = TouchPhase.Moved });
		Engine.Frame();
		Assert.Equal(-6f, map.transform.position.x, 3);
		Assert.Equal(2, GUI.drawn.Count);
		Input.SetTouches(new Touch { position = new Vector2(-900, 300), phase = TouchPhase.Moved });
		Engine.Frame();
		Assert.Equal(-7.6f, map.transform.position.x, 3);
		// A new Began touch and then no touches end the drag before the map is put back at 0.
		Input.SetTouches(new Touch { position = new Vector2(700, 300), phase = TouchPhase.Began });
		Engine.Frame();
		Input.SetTouches();
		map.transform.position = Vector3.zero;
		Engine.Frame();

		// Clicking the closed stage only plays the map sound. Clicking stage 2 shows the loading
		// sign and pauses audio, and after 1 s stage is 2.
		Input.Click(cam.camera.WorldToScreenPoint(three.transform.position));
		Engine.Frame();
		Assert.True(map.audio.isPlaying);
		Assert.False(sel.loading);
		Input.Click(cam.camera.WorldToScreenPoint(two.transform.position));
		Engine.Frame();
		Engine.Frame();
		Assert.True(GameObject.FindWithTag("loading").renderer.enabled);
		Assert.True(AudioListener.pause);
		Engine.Run(1);
		Assert.Equal(2f, PlayerPrefs.GetFloat("stage"));
		// The level is loaded by number, so loadedLevel is 6 while loadedLevelName stays empty,
		// since no level was added at that index.
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void SelectMainButtonOpensLevelOne()
	{
		var sel = (select)Make("select", typeof(select)).GetComponent(typeof(select));
		sel.texButtMain = new Texture();
		Engine.Frame();
		// The main button sets loading and opens level 1 after 1 s.
		Press(sel.texButtMain);
		Assert.True(sel.loading);
		Engine.Run(1);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SelectStageOpenGoesToTheStore()
	{
		var s = (Select_Stage)Make("open", typeof(Select_Stage)).GetComponent(typeof(Select_Stage));
		s.map = "city";
		s.stage = 3;
		// Open writes map and stage, stores storev2 as the scene and opens loading on the next
		// Frame.
		s.Open();
		Engine.Frame();
		Assert.Equal("city", PlayerPrefs.GetString("map"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("stage"));
		Assert.Equal("storev2", PlayerPrefs.GetString("scene"));
		Assert.Equal("loading", Application.loadedLevelName);
	}

	[Fact]
	public void ExamplePlaysTheMenusIntoTheIntro()
	{
		var lines = new System.Collections.Generic.List<string>();
		// Example.Play reports each step through the callback. The first four lines name the
		// levels in load order, and the fifth starts the intro text.
		Example.Play(lines.Add);
		Assert.Equal(new[] { "level: splash", "level: main", "level: loading", "level: intro" }, lines.GetRange(0, 4));
		Assert.StartsWith("intro: The world is falling apart", lines[4]);
	}
}
