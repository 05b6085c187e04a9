using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : Scene
{
	/// <summary>
	/// Builds a weapon that is ready to fire at the given spot. The m4a1 child carries the
	/// animation names the weapon plays. The indicator, both panels, the infect texture and a
	/// SoundShoot prefab tagged sound are all linked before SetActive(true), so the weapon finds
	/// them when it is switched on. The closing Frame lets that start-up run before the caller
	/// shoots.
	/// </summary>
	static weapon Gun(Vector3 at)
	{
		var w = Sleeping<weapon>("Bullet", typeof(AudioSource), typeof(LineRenderer));
		w.transform.position = at;
		w.audio.clip = Clip(1);
		var ac = (AnimationController)Make("m4a1", typeof(Animation), typeof(AnimationController)).GetComponent(typeof(AnimationController));
		ac.idle = "idle"; ac.activate = "activate"; ac.shoot = "shoot"; ac.reload = "reload"; ac.walk = "walk";
		w.weapon1 = ac;
		w.indicator = (Image)Make("indicator", typeof(Image)).GetComponent(typeof(Image));
		w.panelNoBullet = Make("noBullet");
		// The no-bullet panel starts hidden, so the empty-ammo case can see the weapon switch it
		// on.
		w.panelNoBullet.SetActive(false);
		w.panelObjective = Make("objective");
		w.texHitInfect = new Texture();
		Prefab("SoundShoot", "sound", typeof(AudioSource));
		w.gameObject.SetActive(true);
		Engine.Frame();
		return w;
	}

	/// <summary>
	/// Puts the gun 3 units short of the target along z and keeps the target's x and y; the tests
	/// use this to bring each target into the line of fire.
	/// </summary>
	static void Aim(weapon w, GameObject target) { w.transform.position = target.transform.position + new Vector3(0, 0, -3); }

	/// <summary>
	/// Registers the two prefabs a crate uses. CrateBreak is tagged pieces and holds twelve
	/// collider boxes, Box01 to Box12; the "00" format pads the number to two digits, matching the
	/// Find calls. itemMoney is tagged money, and its Mark child holds the itemTake pickup, a sound
	/// and the nos TextMesh.
	/// </summary>
	static void CratePrefabs()
	{
		GameObject pieces = Prefab("CrateBreak", "pieces");
		for (int i = 1; i <= 12; i++) Make("Box" + i.ToString("00"), pieces, typeof(BoxCollider), typeof(Renderer));
		GameObject money = Prefab("itemMoney", "money");
		Make("Cube", money, typeof(Renderer));
		GameObject mark = Make("Mark", money, typeof(Renderer), typeof(AudioSource), typeof(itemTake));
		mark.audio.clip = Clip(1);
		Make("nos", mark, typeof(TextMesh));
	}

	[Fact]
	public void WeaponShootsCountsTheClipAndReloads()
	{
		World();
		// Ammo is set before the gun exists; with 3 in stock, the first shot leaves 2.
		PlayerPrefs.SetFloat("ammo", 3);
		weapon w = Gun(new Vector3(30, 1, 0));
		GameObject box = Make("box", typeof(BoxCollider), typeof(Rigidbody));
		((BoxCollider)box.collider).size = new Vector3(2, 2, 2);
		box.transform.position = new Vector3(30, 1, 5);
		// SetKey stamps F with the next frame number, so GetKeyDown(F) is true only during the
		// Frame that follows, and the key is released right after it.
		Input.SetKey(KeyCode.F, true);
		Engine.Frame();
		Input.SetKey(KeyCode.F, false);
		// bullet is static and counts the rounds fired from the clip, not the rounds left.
		Assert.Equal(1f, weapon.bullet);
		Assert.Equal(2f, PlayerPrefs.GetFloat("ammo"));
		Assert.True(w.weapon1.animation.IsPlaying("shoot"));
		Assert.NotNull(GameObject.FindWithTag("sound"));
		// The shot is expected to push the box it hits to a velocity of -10 along x, checked to
		// three decimals.
		Assert.Equal(-10f, box.rigidbody.velocity.x, 3);
		// A second shot in the same frame counts in bullet, but ammo stays at 2.
		w.Shoot();
		Assert.Equal(2f, weapon.bullet);
		Assert.Equal(2f, PlayerPrefs.GetFloat("ammo"));
		// 0.52 s is 26 frames at the stub's fixed 0.02 s step.
		Engine.Run(0.52f);
		w.Shoot();
		Engine.Frame();
		Assert.Equal(1f, PlayerPrefs.GetFloat("ammo"));
		// After three shots, 0.4 equals (5 - 3) / 5, the part of a five-round clip that is still
		// unfired.
		Assert.Equal(0.4f, w.indicator.fillAmount, 3);
		w.Shoot();
		w.Shoot();
		Engine.Frame();
		Assert.True(w.audio.isPlaying);
		// The fifth shot fills the clip, so the reload sound and the reload animation start.
		Assert.True(w.weapon1.animation.IsPlaying("reload"));
		// A shot during the reload is ignored: bullet stays at 5 and only drops to 0 once the
		// reload has run its two seconds.
		w.Shoot();
		Assert.Equal(5f, weapon.bullet);
		Engine.Run(2);
		Assert.Equal(0f, weapon.bullet);
		PlayerPrefs.SetFloat("ammo", 10);
		for (int i = 0; i < 5; i++) w.Shoot();
		Engine.Frame();
		// LoadLevel only records the request. The next Frame runs Application.LoadPending, which
		// destroys every object, so a fresh gun is built afterwards. bullet is static and survives
		// the load.
		Application.LoadLevel("stage");
		Engine.Frame();
		w = Gun(new Vector3(30, 1, 0));
		for (int i = 0; i < 5; i++) w.Shoot();
		// The reload started by five shots on the new gun still ends within 2.1 s.
		Engine.Run(2.1f);
		Assert.Equal(0f, weapon.bullet);
		// With no ammo, a shot fires nothing and shows the no-bullet panel, while the objective
		// panel stays hidden.
		PlayerPrefs.SetFloat("ammo", 0);
		w.Shoot();
		Assert.Equal(0f, weapon.bullet);
		Assert.True(w.panelNoBullet.activeSelf);
		Assert.False(w.panelObjective.activeSelf);
	}

	[Fact]
	public void ShotsHitEachKindOfTarget()
	{
		GameState game = World();
		// One gun with 100 rounds is aimed at each kind of target in turn.
		PlayerPrefs.SetFloat("ammo", 100);
		weapon w = Gun(new Vector3(0, 5, 0));
		zombie z = Zombie(new Vector3(10, 1, 30), 0);
		// The marker is tagged infect and parented to the zombie before it is switched on, with
		// one hit left.
		var marker = Sleeping<infect>("marker", typeof(SphereCollider), typeof(Renderer));
		marker.tag = "infect";
		marker.transform.parent = z.transform;
		marker.transform.localPosition = new Vector3(0, 1, -3);
		marker.hit = 1;
		marker.gameObject.SetActive(true);
		Aim(w, marker.gameObject);
		Engine.Frame();
		// Aiming at the marker is expected to make the weapon draw its texHitInfect cue during the
		// frame's GUI pass.
		Assert.Contains(GUI.drawn, d => d.texture == w.texHitInfect);
		// The first hit takes the marker's single hit to 0 and angers its zombie. The second hit
		// removes the marker, which shows only after the following Frame.
		w.ApplyShotHit();
		Assert.Equal(0f, marker.hit);
		Assert.True(z.angry);
		w.ApplyShotHit();
		Engine.Frame();
		Assert.True(marker == null);

		Prefab("Killed", "killed");
		zombie z2 = Zombie(new Vector3(20, 1, 10), 1);
		Aim(w, z2.gameObject);
		w.ApplyShotHit();
		// A single hit takes z2's health to 0.
		Assert.Equal(0f, z2.health);

		GameObject set = Make("laserSet");
		// The beam sits two levels below laserSet. Hitting it shows Electro Cut and destroys the
		// whole set, which is checked after the next Frame.
		GameObject beam = Make("beam", Make("laser", set), typeof(BoxCollider));
		beam.tag = "laser";
		beam.transform.position = new Vector3(30, 1, 10);
		Aim(w, beam);
		w.ApplyShotHit();
		Assert.Equal("Electro Cut", Label(GameObject.FindWithTag("info")));
		Engine.Frame();
		Assert.True(set == null);

		// The rat needs its objRat1 child and the mouse tag; a hit is expected to switch its
		// animation off.
		var rat = Sleeping<mouse>("rat", typeof(Animation), typeof(CharacterController));
		rat.tag = "mouse";
		Make("objRat1", rat.gameObject, typeof(Renderer));
		rat.transform.position = new Vector3(40, 1, 10);
		rat.gameObject.SetActive(true);
		Aim(w, rat.gameObject);
		w.ApplyShotHit();
		Assert.False(rat.animation.enabled);

		// CratePrefabs is called first, so the crate has its pieces and money prefabs if the hit
		// breaks it.
		CratePrefabs();
		var box = (crate)Make("crate", typeof(BoxCollider), typeof(Renderer), typeof(crate)).GetComponent(typeof(crate));
		box.transform.position = new Vector3(50, 1, 10);
		Aim(w, box.gameObject);
		w.ApplyShotHit();
		Assert.True(box.hit);

		zombie z3 = Zombie(new Vector3(60, 1, 10), 1);
		// The arm under z3 registers 50 on the zombie's weapon on the first Frame, and one shot
		// knocks that to 0.
		var arm = Sleeping<zombieWeapon>("arm", typeof(BoxCollider), typeof(Renderer));
		arm.transform.parent = z3.transform;
		arm.transform.localPosition = new Vector3(0, 0, -1);
		arm.gameObject.SetActive(true);
		Engine.Frame();
		Assert.Equal(50f, z3.weapon);
		Aim(w, arm.gameObject);
		w.ApplyShotHit();
		Assert.Equal(0f, z3.weapon);
		// There are seven ApplyShotHit calls in this test, each costing one round: 100 - 7 = 93.
		Assert.Equal(93f, PlayerPrefs.GetFloat("ammo"));
	}

	[Fact]
	public void AnimationControllerStates()
	{
		// This test uses no World; the controller needs only the Animation component and the five
		// clip names.
		var ac = Sleeping<AnimationController>("gun", typeof(Animation));
		ac.idle = "idle"; ac.activate = "activate"; ac.shoot = "shoot"; ac.reload = "reload"; ac.walk = "walk";
		ac.gameObject.SetActive(true);
		Engine.Frame();
		Assert.True(ac.animation.IsPlaying("activate"));
		// While activate is still playing, a walk request is ignored, but a shoot request replaces
		// activate.
		ac.stateWalk();
		Assert.False(ac.animation.IsPlaying("walk"));
		ac.stateShoot();
		Assert.True(ac.animation.IsPlaying("shoot"));
		Assert.False(ac.animation.IsPlaying("activate"));
		// AnimationController.state is static. 1.02 s, or 51 frames, lets the shoot animation
		// finish and fall back to idle; after that, walk is accepted.
		Engine.Run(1.02f);
		Assert.Equal(STATE.idle, AnimationController.state);
		ac.stateWalk();
		Assert.True(ac.animation.IsPlaying("walk"));
		ac.stateReload();
		Assert.Equal(STATE.reload, AnimationController.state);
		Assert.True(ac.animation.IsPlaying("reload"));
	}

	[Fact]
	public void ZombieChasesAttacksIdlesAndStaggers()
	{
		GameState game = World();
		game.setZombieStrength = 20;
		// Strength and armor are set before the zombie exists; each attack is then expected to
		// cost exactly 12 health.
		PlayerPrefs.SetFloat("armor", 99);
		zombie z = Zombie(new Vector3(0, 1, 12), 1);
		Assert.Equal(1f, game.zombieNum);
		Engine.Run(0.5f);
		Assert.True(z.animation.IsPlaying("shamble"));
		// Within 0.5 s the zombie must shamble at least 0.4 units toward lower z.
		Assert.True(z.transform.position.z < 11.6f);
		Engine.Run(7.5f);
		// By 8 s it stops between 4.9 and 5.2 on z and attacks.
		Assert.InRange(z.transform.position.z, 4.9f, 5.2f);
		Assert.True(z.animation.IsPlaying("attack2"));
		// The number of attacks is worked out from the health lost, so the check holds however
		// many attacks landed. For example, health 76 gives Round(24 / 12) = 2 attacks, and 100 -
		// 12 * 2 = 76.
		float hits = Mathf.Round((100 - player.health) / 12);
		Assert.True(hits >= 1);
		Assert.Equal(100 - 12 * hits, player.health, 3);
		Assert.True(Player().transform.Find("SoundHurt").audio.isPlaying);
		// Blinding the zombie makes it idle within one frame. A hit plays gethit2, and hit is
		// cleared again by 0.6 s.
		z.blind = true;
		Engine.Frame();
		Assert.True(z.animation.IsPlaying("idle"));
		z.hit = true;
		Engine.Run(0.2f);
		Assert.True(z.animation.IsPlaying("gethit2"));
		Engine.Run(0.4f);
		Assert.False(z.hit);
		// With the player moved out to z = -20, the zombie goes idle instead of chasing.
		Player().transform.position = new Vector3(0, 1, -20);
		Engine.Run(0.1f);
		Assert.True(z.animation.IsPlaying("idle"));
	}

	[Fact]
	public void ZombieDeathUsesALicenceOrCounts()
	{
		GameState game = World();
		Prefab("Killed", "killed");
		// A kill value of 1 is one licence. The first death spends it and is not counted in
		// zombieDie; the second death finds none left and is counted.
		PlayerPrefs.SetFloat("kill", 1);
		zombie a = Zombie(new Vector3(20, 1, 0), 1), b = Zombie(new Vector3(-20, 1, 0), 1);
		Engine.Frame();
		a.health = 0;
		Engine.Run(0.1f);
		Assert.Equal("License To Kill", Label(GameObject.FindWithTag("info")));
		Assert.Equal(0f, PlayerPrefs.GetFloat("kill"));
		Assert.Equal(0f, game.zombieDie);
		// The killed prefab is expected at y = -3 after the death.
		Assert.Equal(-3f, GameObject.FindWithTag("killed").transform.position.y);
		b.health = 0;
		Engine.Run(0.1f);
		Assert.Equal("No Casualties!", Label(GameObject.FindWithTag("info")));
		Assert.Equal(1f, game.zombieDie);
		// Both deaths remove a zombie from zombieNum, licensed or not, and the dead zombie's
		// collider is switched off.
		Assert.Equal(0f, game.zombieNum);
		Assert.False(b.collider.enabled);
	}

	[Fact]
	public void ZombieRescuedAtInfectZero()
	{
		GameState game = World();
		Prefab("Rescued", "rescued");
		// With 0 passed, the zombie is rescued on its first Frame: Target safe is shown, it leaves
		// zombieNum and it is retagged ACTIVE.
		zombie z = Zombie(new Vector3(20, 1, 0), 0);
		Renderer skin = z.transform.Find("zombie").renderer;
		Engine.Frame();
		Assert.Equal("Target safe", Label(GameObject.FindWithTag("info")));
		Assert.Equal(0f, game.zombieNum);
		Assert.Equal("ACTIVE", z.tag);
		Assert.False(skin.enabled);
		// The skin is hidden and then shown again after 0.2 s. By 2.1 s the zombie is gone and the
		// rescued prefab has appeared.
		Engine.Run(0.2f);
		Assert.True(skin.enabled);
		Assert.Null(GameObject.FindWithTag("rescued"));
		Engine.Run(1.9f);
		Assert.True(z == null);
		Assert.NotNull(GameObject.FindWithTag("rescued"));
	}

	[Fact]
	public void InfectMarkersCountTintReleaseAndSwitchOff()
	{
		World();
		zombie z = Zombie(new Vector3(20, 1, 0), 0);
		// The zombie is off while the two markers are added under a body child. SetActive(true)
		// then counts both at once, so infect is 2 without a Frame.
		z.gameObject.SetActive(false);
		infect[] m = new infect[2];
		for (int i = 0; i < 2; i++)
		{
			m[i] = (infect)Make("marker", Make("body", z.gameObject), typeof(SphereCollider), typeof(Renderer), typeof(infect)).GetComponent(typeof(infect));
			m[i].hit = 1;
		}
		z.gameObject.SetActive(true);
		Assert.Equal(2f, z.infect);
		// Each marker's sphere collider radius is expected to be 1.5 once it is active.
		Assert.Equal(1.5f, ((SphereCollider)m[0].collider).radius);
		Engine.Frame();
		Assert.Equal(new Color(0, 0.5f, 0, 1), m[0].renderer.material.GetColor("_TintColor"));
		// Release shrinks the marker to a scale of 0.998 and turns its tint red on the next Frame.
		// A second Release destroys it and drops the zombie's infect count to 1.
		m[0].Release();
		Assert.Equal(0.998f, m[0].transform.localScale.x, 4);
		Engine.Frame();
		Assert.Equal(new Color(1, 0.3f, 0.2f), m[0].renderer.material.GetColor("_TintColor"));
		m[0].Release();
		Engine.Frame();
		Assert.True(m[0] == null);
		Assert.Equal(1f, z.infect);
		// Health below zero switches off the remaining marker's collider.
		z.health = -2;
		Engine.Frame();
		Assert.False(m[1].collider.enabled);
	}

	[Fact]
	public void ZombieWeaponKnockedOff()
	{
		World();
		zombie z = Zombie(new Vector3(20, 1, 0), 1);
		// The arm sits under a hand child of the zombie and registers 50 on z.weapon on the first
		// Frame.
		var arm = (zombieWeapon)Make("arm", Make("hand", z.gameObject), typeof(BoxCollider), typeof(Renderer), typeof(zombieWeapon)).GetComponent(typeof(zombieWeapon));
		Engine.Frame();
		Assert.Equal(50f, z.weapon);
		// Hiding the zombie's skin hides the arm on the next Frame.
		z.transform.Find("zombie").renderer.enabled = false;
		Engine.Frame();
		Assert.False(arm.renderer.enabled);
		// StartCoroutine runs hit() up to its first yield at once, as Unity does, so the
		// rigidbody, the dropped weapon and z.hit can be checked without a Frame.
		arm.StartCoroutine(arm.hit());
		Assert.NotNull(arm.rigidbody);
		Assert.Equal(0f, z.weapon);
		Assert.True(z.hit);
		Engine.Frame();
		// After one frame the arm is unparented. Its collider is off by 3.1 s, and the arm is
		// destroyed about 2 s later.
		Assert.Null(arm.transform.parent);
		Engine.Run(3.1f);
		Assert.False(arm.collider.enabled);
		Engine.Run(2);
		Assert.True(arm == null);
	}

	[Fact]
	public void ZombieIdlePhaseAndSkinFromPosition()
	{
		// The phase is checked by reseeding. After Random.seed = 7, the first Random.value must
		// equal the idle clip's start time, so the component is expected to seed with 7 for a body
		// at (3, 0, 4).
		var idle = Sleeping<zombieIdle>("idle", typeof(Animation));
		idle.transform.position = new Vector3(3, 0, 4);
		// walk is set to 1 first, so the check below shows the component halving it.
		idle.animation["walk"].speed = 1;
		idle.gameObject.SetActive(true);
		Engine.Frame();
		Random.seed = 7;
		Assert.Equal(Random.value, idle.animation["idle"].time, 3);
		Assert.Equal(WrapMode.PingPong, idle.animation.wrapMode);
		Assert.Equal(0.5f, idle.animation["walk"].speed);
		var skins = new Texture[5];
		for (int i = 0; i < 5; i++) skins[i] = new Texture();
		GameObject body = Make("body");
		body.transform.position = new Vector3(1.5f, 0, 2);
		// Local builder: makes a skin under body with the five textures and a preassign value, all
		// set before it is switched on.
		zombieTex Skin(float preassign)
		{
			var t = Sleeping<zombieTex>("skin", typeof(Renderer));
			t.transform.parent = body.transform;
			t.zombie1 = skins[0]; t.zombie2 = skins[1]; t.zombie3 = skins[2]; t.zombie4 = skins[3]; t.zombie5 = skins[4];
			t.preassign = preassign;
			t.gameObject.SetActive(true);
			return t;
		}
		// preassign 3 picks skins[2], so the value counts from 1; preassign 0 draws a skin at
		// random.
		zombieTex fixedSkin = Skin(3), drawn = Skin(0);
		Engine.Frame();
		Assert.Equal(skins[2], fixedSkin.renderer.material.mainTexture);
		Random.seed = 3;
		float v = Random.value;
		// Ceiling(v * 5) - 1 maps v in (0, 1] to the indexes 0 to 4; for example, v = 0.43 gives
		// Ceiling(2.15) - 1 = 2.
		Assert.Equal(skins[(int)System.Math.Ceiling(v * 5) - 1], drawn.renderer.material.mainTexture);
	}

	[Fact]
	public void SmokeBombBlindsNearZombiesAndGoes()
	{
		GameState game = World();
		game.texTagSmokeBomb = new Texture();
		// near is 3 units from the bomb and far is 12; only near must be blinded within 0.1 s.
		zombie near = Zombie(new Vector3(3, 1, 5), 1), far = Zombie(new Vector3(12, 1, 5), 1);
		var bomb = Sleeping<smokebomb>("bomb");
		bomb.transform.position = new Vector3(0, 1, 5);
		GameObject area = Make("Area", bomb.gameObject);
		// The Area child's tilt is dropped and only its y turn of 45 is kept.
		area.transform.rotation = Quaternion.Euler(30, 45, 20);
		bomb.gameObject.SetActive(true);
		Engine.Run(0.1f);
		Assert.True(near.blind);
		Assert.False(far.blind);
		Assert.Equal(new Vector3(0, 45, 0), area.transform.eulerAngles);
		Assert.Contains(GUI.drawn, d => d.texture == game.texTagSmokeBomb);
		// The bomb is destroyed within 10 s more.
		Engine.Run(10);
		Assert.True(bomb == null);
	}

	[Fact]
	public void CrateBreaksDropsMoneyAndThePickupPays()
	{
		GameState game = World();
		// Credit starts at 10, and the pickup is expected to add mark.amount to it.
		PlayerPrefs.SetFloat("treasure", 100);
		PlayerPrefs.SetFloat("credit", 10);
		CratePrefabs();
		var box = (crate)Make("crate", typeof(BoxCollider), typeof(Renderer), typeof(crate)).GetComponent(typeof(crate));
		box.renderer.material.mainTexture = new Texture();
		box.transform.position = new Vector3(0, 1, 4);
		Engine.Frame();
		// Break runs to its first yield at once, so the pieces and the money exist straight after
		// it.
		box.StartCoroutine(box.Break());
		Transform pieces = GameObject.FindWithTag("pieces").transform;
		// The crate's texture is copied onto the pieces (Box12 is checked). The pieces sit at y 0
		// under a crate at y 1.
		Assert.Equal(box.renderer.material.mainTexture, pieces.Find("Box12").renderer.material.mainTexture);
		Assert.Equal(0f, pieces.position.y);
		Assert.False(box.renderer.enabled);
		GameObject money = GameObject.FindWithTag("money");
		var mark = (itemTake)money.transform.Find("Mark").GetComponent(typeof(itemTake));
		// The pickup pays on the next Frame: the message shows, credit grows, the sound plays, and
		// Mark is hidden and raised 1.2 above the Cube.
		Engine.Frame();
		Assert.Equal("Receive $" + mark.amount, Label(GameObject.FindWithTag("info")));
		Assert.Equal(10 + mark.amount, PlayerPrefs.GetFloat("credit"));
		Assert.Equal(mark.amount, game.credit);
		Assert.True(mark.audio.isPlaying);
		Assert.False(mark.renderer.enabled);
		Assert.Equal(money.transform.Find("Cube").position.y + 1.2f, mark.transform.position.y, 3);
		// Timeline from here: the money is gone by 1 s, the piece colliders are off by 3 s, and
		// the crate and pieces are destroyed by 6 s.
		Engine.Run(1);
		Assert.True(money == null);
		Assert.False(box.collider.enabled);
		Assert.True(pieces.Find("Box01").collider.enabled);
		Engine.Run(2);
		Assert.False(pieces.Find("Box01").collider.enabled);
		Engine.Run(3);
		Assert.True(box == null);
		Assert.True(pieces == null);
	}

	[Fact]
	public void LaserBurnsThePlayerEveryTenthFrameAndPatrols()
	{
		World();
		// 200 health leaves room to see two burns of 50.
		player.health = 200;
		GameObject set = Make("laserSet");
		// position1 and position2 are the two ends the beam moves between once moving is set.
		Make("position1", set).transform.position = new Vector3(0, 1, -5);
		Make("position2", set).transform.position = new Vector3(10, 1, -5);
		var beam = Sleeping<laser>("laser");
		beam.transform.parent = set.transform;
		beam.transform.position = new Vector3(0, 1, -5);
		beam.transform.rotation = Quaternion.Euler(0, 0, 30);
		Make("Sphere1", beam.gameObject, typeof(SphereCollider));
		Make("Sphere2", beam.gameObject, typeof(SphereCollider)).transform.localPosition = new Vector3(3, 0, 0);
		beam.gameObject.SetActive(true);
		// The first Frame burns 50 at once. Run(0.18f) adds 9 frames without damage, and the next
		// Frame, ten frames after the first, burns again: 200, then 150, then 100.
		Engine.Frame();
		Assert.Equal(150f, player.health);
		Assert.True(Player().transform.Find("SoundHurt").audio.isPlaying);
		var line = (LineRenderer)beam.GetComponent(typeof(LineRenderer));
		Assert.Equal(-5f, line.GetPosition(0).x);
		Assert.Equal(-2.5f, line.GetPosition(1).x);
		Engine.Run(0.18f);
		Assert.Equal(150f, player.health);
		Engine.Frame();
		Assert.Equal(100f, player.health);
		// Once moving, the beam reaches x ≈ 9 by 9.1 s, facing y 270 with its z tilt of 30 kept.
		// It then heads back below 8.5, and no burn lands in that time.
		beam.moving = true;
		Engine.Run(9.1f);
		Assert.InRange(beam.transform.position.x, 8.9f, 9.1f);
		Assert.Equal(new Vector3(0, 270, 30), beam.transform.eulerAngles);
		Engine.Run(1);
		Assert.True(beam.transform.position.x < 8.5f);
		Assert.Equal(100f, player.health);
	}

	[Fact]
	public void RatWandersBitesAndBlinksOut()
	{
		World();
		// With defend at 50, the first Frame's bite leaves 99.99 health and shows Rat Bite!.
		PlayerPrefs.SetFloat("defend", 50);
		var rat = Sleeping<mouse>("rat", typeof(Animation), typeof(CharacterController));
		GameObject skin = Make("objRat1", rat.gameObject, typeof(Renderer));
		rat.transform.position = new Vector3(3, 1, 0);
		rat.gameObject.SetActive(true);
		Engine.Frame();
		Assert.Equal(99.99f, player.health, 4);
		Assert.Equal("Rat Bite!", Label(GameObject.FindWithTag("info")));
		Assert.Equal(1.2f, rat.animation["idle"].speed);
		Vector3 from = rat.transform.position;
		Engine.Run(0.5f);
		Assert.True(Vector3.Distance(from, rat.transform.position) > 1);
		// Hit hides the objRat1 skin at once and shows it again by 0.2 s; the rat is destroyed
		// about 1.85 s later.
		rat.StartCoroutine(rat.Hit());
		Assert.False(skin.renderer.enabled);
		Engine.Run(0.2f);
		Assert.True(skin.renderer.enabled);
		Engine.Run(1.85f);
		Assert.True(rat == null);
	}
}
