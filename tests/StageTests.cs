/*
 * Checks the stage flow: the game controller's revive and fail rules, health and time sliders, the
 * finish trigger and score screen, and the health bar and resource pie fills. It also covers the
 * no-ammo panel and distance culling. Each case sets PlayerPrefs and the static player.health
 * first. It then wakes a component built with Sleeping, so its fields are in place before it
 * starts, and advances frames. Results are read from prefs, fills, labels and
 * Application.loadedLevelName.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Scene
{
	[Fact]
	public void GameStateRevivesWithACloverThenFails()
	{
		GameObject info = Tagged("info", typeof(Text), typeof(info));
		var game = (GameState)Make("gc", typeof(GameState)).GetComponent(typeof(GameState));
		game.zombieNum = 3;
		game.zombieDie = 5;
		PlayerPrefs.SetFloat("clover", 1);
		player.health = 0;
		// One frame at health 0 with one clover does several things: zombieNum 3 is copied into
		// zombieMax, health returns to 100, the clover is used and Auto Revive shows, without
		// leaving the level. A second death with no clover loads failed.
		Engine.Frame();
		Assert.Equal(3f, game.zombieMax);
		Assert.Equal(100f, player.health);
		Assert.Equal(0f, PlayerPrefs.GetFloat("clover"));
		Assert.Equal("Auto Revive", Label(info));
		Assert.Equal("", Application.loadedLevelName);
		player.health = 0;
		Engine.Frame();
		Assert.Equal("failed", Application.loadedLevelName);
	}

	[Fact]
	public void SixDeathsFailTheStage()
	{
		player.health = 100;
		var game = (GameState)Make("gc", typeof(GameState)).GetComponent(typeof(GameState));
		// A zombieDie of 6 fails the stage even at full health.
		game.zombieDie = 6;
		Engine.Frame();
		Assert.Equal("failed", Application.loadedLevelName);
	}

	[Fact]
	public void ControlHealthSliderHitsAndRevives()
	{
		player.health = 50;
		var bar = Sleeping<control>("health", typeof(Image), typeof(AudioSource));
		bar.HealthSlider = true;
		bar.SceneFailed = "lost";
		bar.audio.clip = Clip(1);
		bar.gameObject.SetActive(true);
		Engine.Frame();
		// Health 50 shows as a fill of 0.5.
		Assert.Equal(0.5f, ((Image)bar.GetComponent(typeof(Image))).fillAmount);
		PlayerPrefs.SetFloat("helmet", 99);
		bar.PlayerGettingHit();
		// With the helmet pref set, one hit takes health from 50 to 44 and plays the bar's clip.
		Assert.Equal(44f, player.health, 3);
		Assert.True(bar.audio.isPlaying);
		PlayerPrefs.SetFloat("clover", 1);
		player.health = 0;
		// The clover revive also works in 0.3 s steps. Once it is spent, the next death loads the
		// SceneFailed name, lost.
		Engine.Run(0.3f);
		Assert.Equal(100f, player.health);
		Assert.Equal(0f, PlayerPrefs.GetFloat("clover"));
		player.health = 0;
		Engine.Run(0.3f);
		Assert.Equal("lost", Application.loadedLevelName);
	}

	[Fact]
	public void ControlTimeSliderRunsOut()
	{
		var timer = Sleeping<control>("time", typeof(Image));
		timer.TimeSlider = true;
		timer.TimeLength = 1;
		timer.SceneFailed = "timeout";
		timer.gameObject.SetActive(true);
		// A TimeLength of 1 leaves about half the bar after 0.5 s and loads timeout by 1.02 s.
		Engine.Run(0.5f);
		Assert.Equal(0.5f, ((Image)timer.GetComponent(typeof(Image))).fillAmount, 1);
		Engine.Run(0.52f);
		Assert.Equal("timeout", Application.loadedLevelName);
	}

	[Fact]
	public void FinishScoresOnlyOnceNoZombiesAreLeft()
	{
		player.health = 100;
		PlayerPrefs.SetFloat("unlock", 1);
		PlayerPrefs.SetFloat("stage3star", 4);
		var game = (GameState)Tagged("GameController", typeof(GameState)).GetComponent(typeof(GameState));
		game.zombieNum = 1;
		game.zombieDie = 2;
		var end = Sleeping<finish>("finish", typeof(BoxCollider));
		((BoxCollider)end.collider).isTrigger = true;
		GameObject label = Make("Msg", end.gameObject, typeof(TextMesh));
		end.stage = 3;
		end.gameObject.SetActive(true);
		GameObject walker = Make("walker", typeof(CharacterController));
		walker.transform.position = new Vector3(0, 0, 10);
		Engine.Frame();
		// While one zombie is left, entering the trigger neither sets FINISH nor loads a level.
		walker.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.Equal("", Text(label));
		Assert.Equal("", Application.loadedLevelName);
		game.zombieNum = 0;
		walker.transform.position = new Vector3(0, 0, 10);
		Engine.Frame();
		Assert.Equal("FINISH", Text(label));
		walker.transform.position = Vector3.zero;
		Engine.Frame();
		// Entering with none left stores scoreStar 3 and raises unlock to 3. The higher stage3star
		// of 4 is kept, and score loads.
		Assert.Equal(3f, PlayerPrefs.GetFloat("scoreStar"));
		Assert.Equal(4f, PlayerPrefs.GetFloat("stage3star"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("unlock"));
		Assert.Equal("score", Application.loadedLevelName);
	}

	/// <summary>
	/// Builds a score screen for the given stage pref, with five star renderers and the reward
	/// text. It wakes the screen and runs a frame so OnGUI has drawn the buttons Press finds.
	/// </summary>
	static score Score(float stage)
	{
		PlayerPrefs.SetFloat("stage", stage);
		var s = Sleeping<score>("score");
		for (int i = 1; i <= 5; i++) Make("Star" + i, s.gameObject, typeof(Renderer));
		Make("txtScore", s.gameObject, typeof(TextMesh));
		s.starON = new Texture(); s.texButtNext = new Texture(); s.texButtMain = new Texture();
		s.gameObject.SetActive(true);
		Engine.Frame();
		return s;
	}

	[Fact]
	public void ScoreRewardsStarsAndRoutes()
	{
		PlayerPrefs.SetFloat("scoreStar", 4);
		PlayerPrefs.SetFloat("credit", 10);
		score s = Score(3);
		// Four stars pay 240, taking credit from 10 to 250. Star4 shows starON and Star5 does not.
		Assert.Equal(250f, PlayerPrefs.GetFloat("credit"));
		Assert.Equal("REWARD + $240", Text(s.transform.Find("txtScore").gameObject));
		Assert.Equal(s.starON, s.transform.Find("Star4").renderer.material.mainTexture);
		Assert.NotEqual(s.starON, s.transform.Find("Star5").renderer.material.mainTexture);
		// Next from stage 3 loads ads, while from stage 7 it goes through loading to dramaFinal.
		// Main from stage 1 stores main.
		Press(s.texButtNext);
		Assert.Equal("ads", Application.loadedLevelName);
		Press(Score(7).texButtNext);
		Assert.Equal("dramaFinal", PlayerPrefs.GetString("scene"));
		Assert.Equal("loading", Application.loadedLevelName);
		Press(Score(1).texButtMain);
		Assert.Equal("main", PlayerPrefs.GetString("scene"));
	}

	[Fact]
	public void HealthBarPicksItsBand()
	{
		PlayerPrefs.SetFloat("health", 100);
		PlayerPrefs.SetFloat("armor", 50);
		var bar = (HealthBar)Make("bar", typeof(Renderer), typeof(HealthBar)).GetComponent(typeof(HealthBar));
		var tex = new Texture[5];
		for (int i = 0; i < 5; i++) tex[i] = new Texture();
		bar.texBar1 = tex[0]; bar.texBar2 = tex[1]; bar.texBar3 = tex[2]; bar.texBar4 = tex[3]; bar.texBar5 = tex[4];
		bar.type = "health"; bar.type2 = "armor";
		Engine.Frame();
		// Health 100 with armor 50 picks texBar4, health alone picks texBar5, and health 19 picks
		// texBar1.
		Assert.Equal(tex[3], bar.renderer.material.mainTexture);
		bar.type2 = "";
		Engine.Frame();
		Assert.Equal(tex[4], bar.renderer.material.mainTexture);
		PlayerPrefs.SetFloat("health", 19);
		Engine.Frame();
		Assert.Equal(tex[0], bar.renderer.material.mainTexture);
	}

	[Fact]
	public void ResourcePieClimbsToItsWeightedTotal()
	{
		player.health = 60;
		var pie = Sleeping<ResourcePie>("pie", typeof(Image));
		pie.type1 = "life"; pie.allocatedPercent1 = 0.5f; pie.type2 = "armor";
		pie.gameObject.SetActive(true);
		var empty = Sleeping<ResourcePie>("empty", typeof(Image));
		empty.type1 = "a"; empty.type2 = "b";
		empty.gameObject.SetActive(true);
		Engine.Run(0.2f);
		// The pie copies player.health 60 into the life pref, and its fill climbs from 0.1 at 0.2
		// s to 0.3 at 1.2 s. A pie whose prefs are unset still reaches 0.05.
		Assert.Equal(60f, PlayerPrefs.GetFloat("life"));
		Assert.Equal(0.1f, ((Image)pie.GetComponent(typeof(Image))).fillAmount, 3);
		Engine.Run(1);
		Assert.Equal(0.3f, ((Image)pie.GetComponent(typeof(Image))).fillAmount, 3);
		Assert.Equal(0.05f, ((Image)empty.GetComponent(typeof(Image))).fillAmount, 3);
	}

	[Fact]
	public void CheckBulletShowsAtNoAmmoAndOpensTheStore()
	{
		Camera cam = (Camera)Tagged("MainCamera", typeof(Camera)).GetComponent(typeof(Camera));
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject panel = Make("panel", typeof(Renderer), typeof(checkBullet));
		PlayerPrefs.SetFloat("ammo", 5);
		Engine.Frame();
		Assert.False(panel.renderer.enabled);
		PlayerPrefs.SetFloat("ammo", 0);
		Engine.Frame();
		Assert.True(panel.renderer.enabled);
		// Once ammo is 0 the panel shows. A click at its screen point, got from the camera, loads
		// storev2.
		Input.Click(cam.WorldToScreenPoint(panel.transform.position));
		Engine.Frame();
		Assert.Equal("storev2", Application.loadedLevelName);
	}

	[Fact]
	public void CullingShowsNearChildrenInFront()
	{
		Tagged("MainCamera", typeof(Camera)).transform.position = new Vector3(0, 1, -10);
		Tagged("Player");
		GameObject root = Make("world", typeof(culling));
		GameObject near = Make("near", root), far = Make("far", root), behind = Make("behind", root), kept = Make("kept", root);
		near.transform.position = new Vector3(0, 0, 5);
		near.SetActive(false);
		far.transform.position = new Vector3(0, 0, 50);
		behind.transform.position = new Vector3(0, 0, -15);
		kept.transform.position = new Vector3(0, 0, 80);
		kept.tag = "ACTIVE";
		// With the camera at z −10, near at z 5 turns on, while far at z 50 and behind at z −15
		// turn off. kept at z 80 stays on through its ACTIVE tag. Moving far to z 10 turns it on
		// within 0.5 s.
		Engine.Frame();
		Assert.True(near.activeSelf);
		Assert.False(far.activeSelf);
		Assert.False(behind.activeSelf);
		Assert.True(kept.activeSelf);
		far.transform.position = new Vector3(0, 0, 10);
		Engine.Run(0.5f);
		Assert.True(far.activeSelf);
	}
}
