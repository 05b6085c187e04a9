/*
 * Drives one zombie with a CharacterController. While grounded and alive, it chases the Player
 * within the GameState scan range (or at any range when angry), stops to attack within about 5
 * units, and plays hit reactions. Health doubles as a state: 0 starts the die animation, -1 runs
 * the death bookkeeping once, and -2 means finished. If infect reaches 0 while alive, the zombie
 * is rescued instead: blinkBlink flashes the mesh, spawns a Rescued marker and destroys the
 * object. GameState.zombieNum rises in Awake and falls on either ending, and weapon and hit are
 * written by zombieWeapon and weapon.ApplyShotHit.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class zombie : MonoBehaviour {
	
	private Vector3 moveDirection = Vector3.zero;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	public float health = 100;
	public float infect;
	public bool angry;
	public bool blind;
	public float weapon;
	public bool hit, isActive;
	private GameObject gc;
	private GameObject gp;
	private GameObject gcamera;
	private CharacterController controller;
	private float scan, speed;
	private Texture texTagInfected;
	public bool forceKill;
	public bool blink = false;

	public virtual void Awake() {
		gc = GameObject.FindWithTag("GameController");
		gcamera = GameObject.FindWithTag("MainCamera");
		gp = GameObject.FindWithTag("Player");
		// Settings come from GameState on the GameController-tagged object, which must already
		// exist when this Awake runs.
		texTagInfected = ((GameState) gc.GetComponent(typeof(GameState))).texTagInfected;
		((GameState)gc.GetComponent(typeof(GameState))).zombieNum ++;
		animation.CrossFade("idle");
		scan = ((GameState)gc.GetComponent(typeof(GameState))).setZombieScan;
		speed = ((GameState)gc.GetComponent(typeof(GameState))).setZombieSpeed;
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		isActive = true;
		
		StartCoroutine(Blind());
		StartCoroutine(Blink());
	}

	void OnEnable () {
		StartCoroutine(Blind());
		StartCoroutine(Blink());
	}
	
	/// <summary>
	/// Clears blind every three seconds, so a blinded zombie stays idle for at most about three
	/// seconds.
	/// </summary>
	public IEnumerator Blind() {
		while(true) {
			
			yield return new WaitForSeconds(3);
			blind = false;
		}
	}
	
	/// <summary>
	/// blink is true for 0.5 s, then false for 0.2 s, repeating.
	/// </summary>
	public IEnumerator Blink() {
		while(true) {
			blink = true;		
			yield return new WaitForSeconds(0.5f);
			blink = false;	
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	void OnGUI() {
		Vector3 target = transform.position;
		target.y = target.y + 4.3f;

		if( !(health <= 0) && !(Time.time <= 1) && blink ) {
			Vector3 screenPos = gcamera.camera.WorldToScreenPoint(target);
			screenPos.y = Screen.height - screenPos.y;
			int imSize = Screen.width * 20 / 100;
		}
	}

	void Update() {
		if(controller.isGrounded && !(health <= 0)) {
			float dist = Vector3.Distance(gp.transform.position, transform.position);

			// LookAt followed by zeroing the x angle turns the zombie toward the player without
			// tilting it when heights differ.
			if(dist < scan || angry)
				if(!(dist <= 5f)) {
					moveDirection = new Vector3(0, 0, 1);
					transform.LookAt(gp.transform.position);
					Vector3 angles = transform.eulerAngles;
					angles.x = 0;
					transform.eulerAngles = angles;
					animation.CrossFade("shamble");
				}

			// The 5 to 5.2 band lets attacking begin before chasing stops; within 5.2 the zombie
			// stands still and attacks.
			if(!(dist > 5.2f)) {
				moveDirection = new Vector3(0, 0, 0);
				transform.LookAt(gp.transform.position);
				Vector3 angles = transform.eulerAngles;
				angles.x = 0;
				transform.eulerAngles = angles;
				animation.CrossFade("attack2");
				
				// Each time attack2 reaches 0.6 s, its time rewinds to 0 and AttackHit deals
				// damage, giving one hit per 0.6 s of animation.
				if (!(animation["attack2"].time < 0.6f)) {
					animation["attack2"].time = 0;
					AttackHit();
				}
			}

			// && binds tighter than ||, so this reads (out of range and not angry) or blind, and
			// it overrides any chase move set above.
			if( !(dist < scan) && !angry || blind ) {
				moveDirection = new Vector3(0, 0, 0);
				animation.CrossFade("idle");
			}			
			
			// hit is set by zombieWeapon.hit; the zombie stands still until gethit2 has played 0.5
			// s.
			if(hit) {
				animation.CrossFade("gethit2");
				moveDirection = Vector3.zero;
				
				if (!(animation["gethit2"].time < 0.5f)) {
					hit = false;
					animation.CrossFade("idle");
					animation["gethit2"].time = 0;
				}
			}
			
			// moveDirection is built in local space, then turned into world space and scaled by
			// speed.
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			
			if(Input.GetButton("Jump"))
				moveDirection.y = jumpSpeed;
		}

		Vector3 upright = transform.eulerAngles;
		upright.z = 0;
		transform.eulerAngles = upright;
		// moveDirection persists between frames, so gravity keeps accumulating while the zombie is
		// airborne.
		moveDirection.y -= gravity * Time.deltaTime;
		
		if(!(health <= 0) && animation.enabled)
			controller.Move(moveDirection * Time.deltaTime);
		
		// Only an exact 0, as set by weapon, becomes -1, so the die crossfade starts once.
		if (health == 0) {
			animation.CrossFade("die");
			health = -1;
		}

		if (health == -1) {
			if (!(animation.IsPlaying("die")))
				animation.Stop();
			((GameState)gc.GetComponent(typeof(GameState))).zombieNum --;
			
			((Collider) GetComponent(typeof(CharacterController))).enabled = false;
			
			// A positive kill preference is decremented; otherwise zombieDie is incremented. Each
			// path shows its own message.
			if(!(PlayerPrefs.GetFloat("kill") <= 0)) {
				PlayerPrefs.SetFloat("kill", PlayerPrefs.GetFloat("kill") - 1);
				StartCoroutine(((info) GameObject.FindWithTag("info").GetComponent(typeof(info))).show("License To Kill"));
			} else {
			((GameState)gc.GetComponent(typeof(GameState))).zombieDie ++;	
			((Collider) GetComponent(typeof(CharacterController))).enabled = false;
			StartCoroutine(((info) GameObject.FindWithTag("info").GetComponent(typeof(info))).show("No Casualties!"));
			}
			
			// -2 ends the -1 branch, so the counter change and the marker spawn happen only once.
			health = -2;
			audio.enabled = false;
			
			GameObject killed = Instantiate (Resources.Load("Killed"), transform.position, Quaternion.identity) as GameObject;
			Vector3 killedPos = killed.transform.position;
			// The Killed marker keeps the zombie's x and z, with y fixed at -3.
			killedPos.y = -3;
			killed.transform.position = killedPos;
		}
		
		// blinkBlink sets infect to -1 before its first yield, so this branch runs only in the
		// frame where infect reaches 0.
		if (infect == 0 && !(health <= 0) && isActive) {
			StartCoroutine(((info) GameObject.FindWithTag("info").GetComponent(typeof(info))).show("Target safe"));

			((GameState)gc.GetComponent(typeof(GameState))).zombieNum --;
			audio.enabled = false;
			StartCoroutine(blinkBlink());
		}
	}

	public virtual void OnControllerColliderHit(ControllerColliderHit hit) {
		if(hit.gameObject.tag != "stage" && hit.gameObject.rigidbody)		{
			hit.gameObject.rigidbody.AddForceAtPosition(new Vector3(5,5,5), transform.position);
		}		
	}
	
	public virtual void AttackHit () {
		GameObject slash = GameObject.FindWithTag("slash");
		float str = 0;
		
		if( gp ) {
			slash.audio.Play();
			
			if(!((player) gp.GetComponent(typeof(player))).blink)
				str = ((GameState)gc.GetComponent(typeof(GameState))).setZombieStrength + weapon;
				
			// Damage is str - 0.8·str·(helmet + armor + 1)/200; e.g. str 20, helmet 50 and armor
			// 49 give 20 - 8 = 12. While the player blinks, str stays 0, but the flash and sound
			// still play.
			player.health -= str - str * 0.8f * ( PlayerPrefs.GetFloat("helmet") + PlayerPrefs.GetFloat("armor") + 1 ) / 200;
			((flash) ((player) gp.GetComponent(typeof(player))).transform.Find("Camera/Cut").GetComponent(typeof(flash))).OnFlash();
			
			if(!( ((player) gp.GetComponent(typeof(player))).transform.Find("SoundHurt").audio.isPlaying ))
				((player) gp.GetComponent(typeof(player))).transform.Find("SoundHurt").audio.Play();
		}
	}

	public virtual IEnumerator blinkBlink () {
		float count = 0;
		infect = -1;
		// Retagging to ACTIVE stops weapon.ApplyShotHit from taking its zombie branch for this
		// object.
		transform.tag = "ACTIVE";
		Transform skin = transform.Find("zombie");
		
		// Ten toggles 0.2 s apart take about two seconds; disabling animation also halts
		// controller.Move in Update.
		while (count < 10) {
			animation.enabled = false;
			
			if(skin.renderer.enabled)
				skin.renderer.enabled = false;
			else
				skin.renderer.enabled = true;
			
			count ++;
			yield return new WaitForSeconds(0.2f);
		}
		
		GameObject rescued = Instantiate (Resources.Load("Rescued"), transform.position, Quaternion.identity) as GameObject;
		Vector3 rescuedPos = rescued.transform.position;
		rescuedPos.y = -3;
		rescued.transform.position = rescuedPos;
		Destroy(gameObject);
	}
}
