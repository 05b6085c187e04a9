/*
 * Checks an enemy AI with an Animator and again with legacy Animation. It should idle when far,
 * walk toward the origin and attack up close. On Die it plays its sound, disables its controller
 * and later enables a path light. The second case checks that an exit sends the game on once the
 * camera comes near it.
 */
using UnityEngine;
using Xunit;

public class PartOneTests : Scene
{
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AIIdlesWalksAttacksAndDies(bool mecanim)
	{
		Tagged("MainCamera").transform.position = new Vector3(0, 5, 0);
		GameObject floor = Make("floor", typeof(BoxCollider));
		((BoxCollider)floor.collider).size = new Vector3(500, 1, 500);
		floor.transform.position = new Vector3(0, -0.5f, 0);
		var ai = Sleeping<AI>("enemy", typeof(CharacterController), typeof(Animator), typeof(Animation), typeof(AudioSource), typeof(splineStopper));
		ai.isCamera = true; ai.isMecanim = mecanim;
		ai.idle = "idle"; ai.walk = "walk"; ai.attack = "attack"; ai.die = "die";
		ai.dieSound = Clip(1);
		Light follower = (Light)Make("path", typeof(Light)).GetComponent(typeof(Light));
		follower.enabled = false;
		((splineStopper)ai.GetComponent(typeof(splineStopper))).follower = follower;
		ai.transform.position = new Vector3(0, 1, 60);
		ai.gameObject.SetActive(true);
		ai.animation.wrapMode = WrapMode.Loop;
		// Reads the base-layer Animator state under mecanim and legacy Animation otherwise, so one
		// set of asserts covers both InlineData cases.
		System.Func<string, bool> Is = s => mecanim ? ((Animator)ai.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName(s) : ai.animation.IsPlaying(s);
		Engine.Frame();
		Assert.True(Is("idle"));
		ai.transform.position = new Vector3(0, 1, 20);
		Engine.Run(1);
		Assert.True(Is("walk"));
		// From z 20, one second of walking is expected to end near z 17, and pitch stays 0 even
		// though the camera sits 5 units up.
		Assert.Equal(17f, ai.transform.position.z, 1);
		Assert.Equal(0f, ai.transform.eulerAngles.x);
		ai.transform.position = new Vector3(0, 1, 2);
		Engine.Frame();
		Assert.True(Is("attack"));
		ai.SendMessage("Die");
		Assert.True(ai.audio.isPlaying);
		Assert.False(ai.GetComponent<CharacterController>().enabled);
		Assert.True(Is("die"));
		// The follower light stays off through 1.9 s after Die and is on by 2.1 s.
		Engine.Run(1.9f);
		Assert.False(follower.enabled);
		Engine.Run(0.2f);
		Assert.True(follower.enabled);
	}

	[Theory]
	[InlineData(false, "stage2")]
	[InlineData(true, "city")]
	public void ExitSendsTheCameraOn(bool map, string next)
	{
		PlayerPrefs.SetString("map", "city");
		GameObject cam = Tagged("MainCamera");
		var exit = (ExitController)Make("exit", typeof(ExitController)).GetComponent(typeof(ExitController));
		exit.scene = "stage2"; exit.map = map;
		exit.transform.position = new Vector3(0, 0, 10);
		Engine.Frame();
		Assert.Equal("", Application.loadedLevelName);
		// At distance 10 nothing loads. At 4 the exit stores its next scene and loads loading:
		// stage2, or with map set the stored map, city.
		cam.transform.position = new Vector3(0, 0, 6);
		Engine.Frame();
		Assert.Equal(next, PlayerPrefs.GetString("scene"));
		Assert.Equal("loading", Application.loadedLevelName);
	}
}
