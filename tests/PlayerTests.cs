/*
 * Drives the player with keys, a drag joystick and two touch controllers. It checks position,
 * rotation, HUD text, footstep sound, pushing bodies and waking zombies. Each case builds the
 * stage with World, finds the player by its tag and advances time with Engine.Run or Engine.Frame.
 * Input is fed between those steps through SetKey, the mouse position or SetTouches. Touch cases
 * turn the stage floor off first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Scene
{
	/// <summary>
	/// Reads the TextMesh text at a child path under the player, such as the digital panel's Health
	/// or Degree.
	/// </summary>
	static string Hud(player p, string path) { return Text(p.transform.Find(path).gameObject); }

	[Fact]
	public void PlayerMovesTurnsJumpsAndShowsItsHud()
	{
		GameState game = World();
		game.zombieDie = 2;
		player p = Player();
		Engine.Run(0.1f);
		Assert.Equal("100\n%", Hud(p, "Weapon/m4a1/DigitalPanel/Health"));
		Assert.Equal("3+", Label(p.transform.Find("UI/Canvas/Inventory/Skull/nosToKill").gameObject));
		Input.SetKey(KeyCode.W, true);
		Engine.Run(1);
		// One second of W from z 0 is expected to end near z 6.06. The footstep clip plays while
		// moving and stops the frame after release.
		Assert.Equal(6.06f, p.transform.position.z, 1);
		Assert.True(p.audio.isPlaying);
		Input.SetKey(KeyCode.W, false);
		Engine.Frame();
		Assert.False(p.audio.isPlaying);
		Input.SetKey(KeyCode.K, true);
		Engine.Run(1);
		Input.SetKey(KeyCode.K, false);
		float yaw = p.transform.eulerAngles.y;
		Assert.InRange(yaw, 5f, 30f);
		Engine.Frame();
		// The Degree text shows the yaw rounded to a whole degree, one frame after the turn.
		Assert.Equal("" + Mathf.Round(yaw), Hud(p, "Weapon/m4a1/DigitalPanel/Degree"));
		Vector3 from = p.transform.position;
		Input.SetKey(KeyCode.W, true);
		Engine.Run(0.5f);
		Input.SetKey(KeyCode.W, false);
		Vector3 moved = p.transform.position - from;
		// Walking after a turn follows the new heading: the atan2 of the x and z step, in degrees,
		// matches the yaw to the nearest degree.
		Assert.Equal(yaw, Mathf.Atan2(moved.x, moved.z) * 180 / Mathf.PI, 0);
		Input.SetKey(KeyCode.U, true);
		Engine.Run(3);
		Input.SetKey(KeyCode.U, false);
		// Unity reports a pitch of −25° as 335. U held for 3 s gives 335, and J held for 6 s ends
		// at 35 on the other side.
		Assert.Equal(335f, p.transform.eulerAngles.x, 1);
		Input.SetKey(KeyCode.J, true);
		Engine.Run(6);
		Input.SetKey(KeyCode.J, false);
		Assert.Equal(35f, p.transform.eulerAngles.x, 1);
		Input.SetKey(KeyCode.Space, true);
		Engine.Run(0.2f);
		Input.SetKey(KeyCode.Space, false);
		// A 0.2 s Space press lifts the player above y 2, and it is back at y 1 within two more
		// seconds.
		Assert.True(p.transform.position.y > 2);
		Engine.Run(2);
		Assert.Equal(1f, p.transform.position.y, 1);
	}

	[Fact]
	public void PlayerPushesBodiesAndWakesZombies()
	{
		PlayerPrefs.SetFloat("energy", 100);
		World();
		player p = Player();
		GameObject box = Make("box", typeof(BoxCollider), typeof(Rigidbody));
		box.transform.position = new Vector3(0, 0.5f, 2);
		GameObject near = Tagged("zombie", typeof(SphereCollider));
		GameObject skin = Make("skin", near);
		skin.SetActive(false);
		GameObject far = Tagged("zombie", typeof(SphereCollider));
		far.transform.position = new Vector3(50, 0, 0);
		GameObject farSkin = Make("skin", far);
		farSkin.SetActive(false);
		Input.SetKey(KeyCode.W, true);
		Engine.Run(0.3f);
		Input.SetKey(KeyCode.W, false);
		Assert.True(box.transform.position.z > 2.1f);
		// Only the zombie at the origin, within radius 10, gets its inactive skin child turned on;
		// the one at x 50 keeps it off.
		p.AreaDamageEnemies(p.transform.position, 10);
		Assert.True(skin.activeSelf);
		Assert.False(farSkin.activeSelf);
	}

	[Fact]
	public void DragJoystickMovesAndTurnsThePlayer()
	{
		Screen.SetResolution(1600, 1200, false);
		World();
		player p = Player();
		var move = (DragJoystick)Make("stick", typeof(DragJoystick)).GetComponent(typeof(DragJoystick));
		move.transform.localPosition = new Vector3(10, 10, 0);
		var look = (DragJoystick)Make("look", typeof(DragJoystick)).GetComponent(typeof(DragJoystick));
		look.id = 1;
		Engine.Run(0.1f);
		Input.SetMousePosition(new Vector3(100, 100, 0));
		move.DragBegin();
		Input.SetMousePosition(new Vector3(200, 100, 0));
		move.Drag();
		// A 100-pixel drag to the right moves the stick from (10,10) to (60,10). Release puts it
		// back and the player stops moving.
		Assert.Equal(new Vector3(60, 10, 0), move.transform.localPosition);
		Engine.Run(1);
		Assert.True(p.transform.position.x > 5);
		move.DragEnd();
		Assert.Equal(new Vector3(10, 10, 0), move.transform.localPosition);
		float x = p.transform.position.x;
		Engine.Run(0.5f);
		Assert.Equal(x, p.transform.position.x, 3);
		look.DragBegin();
		Input.SetMousePosition(new Vector3(300, 100, 0));
		look.Drag();
		Engine.Run(0.5f);
		look.DragEnd();
		Assert.True(p.transform.eulerAngles.y > 5);
		// Dragging with no new begin and then loading another level must still leave delta[0] at
		// zero within 0.04 s.
		move.Drag();
		Application.AddLevel("stage", () => Make("stick", typeof(DragJoystick)));
		Application.LoadLevel("stage");
		Engine.Run(0.04f);
		Assert.Equal(Vector2.zero, DragJoystick.delta[0]);
	}

	static Touch Finger(int id, float x, float y, TouchPhase phase) { return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase }; }

	[Fact]
	public void TouchControllerMovesBySectorTurnsAndDrawsEachStick()
	{
		World();
		player p = Player();
		GameObject.FindWithTag("stage").SetActive(false);
		var tc = (Interaction.TouchController)p.gameObject.AddComponent(typeof(Interaction.TouchController));
		tc.texTouch1 = new Texture();
		Input.SetTouches(Finger(0, 200, 300, TouchPhase.Began));
		Engine.Frame();
		Input.SetTouches(Finger(0, 260, 300, TouchPhase.Moved));
		Engine.Frame();
		Assert.Equal(new Vector3(1, 0, 0), p.tMove);
		// The first touch anchors the stick, so drawn[0] is a 160-pixel square centred on
		// (200,300). drawn[2] sits at (640,360) until a right-side finger moves it to (600,300).
		Assert.Equal(new Rect(120, 220, 160, 160), GUI.drawn[0].rect);
		Assert.Equal(new Vector2(640, 360), GUI.drawn[2].rect.center);
		// A 5-pixel offset gives no movement, and so does a 290-pixel one, while 60 up gives
		// forward (0,0,1).
		Input.SetTouches(Finger(0, 205, 300, TouchPhase.Moved));
		Engine.Frame();
		Assert.Equal(Vector3.zero, p.tMove);
		Input.SetTouches(Finger(0, 200, 360, TouchPhase.Moved));
		Engine.Frame();
		Assert.Equal(new Vector3(0, 0, 1), p.tMove);
		Input.SetTouches(Finger(0, 200, 590, TouchPhase.Moved));
		Engine.Frame();
		Assert.Equal(Vector3.zero, p.tMove);
		Input.SetTouches(Finger(1, 600, 300, TouchPhase.Began));
		Engine.Frame();
		Input.SetTouches(Finger(1, 650, 300, TouchPhase.Moved));
		Engine.Run(0.5f);
		Assert.True(p.transform.eulerAngles.y > 5);
		Assert.Equal(new Vector2(600, 300), GUI.drawn[2].rect.center);
	}

	[Fact]
	public void Interaction2KeepsFingersByIdAndFires()
	{
		World();
		player p = Player();
		GameObject.FindWithTag("stage").SetActive(false);
		p.gameObject.AddComponent(typeof(Interaction2));
		Input.SetTouches(Finger(0, 160, 240, TouchPhase.Began), Finger(1, 600, 300, TouchPhase.Began));
		Engine.Frame();
		// Finger 2 arrives already Moved. The expected tMove of (1,0,0) and tRotH of 50, finger
		// 1's 50-pixel move, must be unaffected by it.
		Input.SetTouches(Finger(0, 300, 240, TouchPhase.Moved), Finger(1, 650, 300, TouchPhase.Moved), Finger(2, 400, 100, TouchPhase.Moved));
		Engine.Frame();
		Assert.Equal(new Vector3(1, 0, 0), p.tMove);
		Assert.Equal(50f, p.tRotH, 3);
		// A new finger at (720,90) sets shoot to 1 and, with finger 0 gone, zeroes tMove. An empty
		// touch list sets shoot back to 0.
		Input.SetTouches(Finger(3, 720, 90, TouchPhase.Began));
		Engine.Frame();
		Assert.Equal(1f, PlayerPrefs.GetFloat("shoot"));
		Assert.Equal(Vector3.zero, p.tMove);
		Input.SetTouches();
		Engine.Frame();
		Assert.Equal(0f, PlayerPrefs.GetFloat("shoot"));
	}
}
