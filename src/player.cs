/*
 * A first-person player controller. Each Update writes health, heading and 5 minus
 * GameState.zombieDie to the weapon panel and UI. It reads movement from the keyboard axes plus
 * the first DragJoystick delta, and turns the view from the second delta and the H, K, U and J
 * keys. Movement is recomputed only while grounded, and gravity builds up in moveDirection.y until
 * CharacterController.Move applies it. Collisions push non-stage rigidbodies with a force scaled
 * by the energy pref.
 */
using UnityEngine;

[System.Serializable]
public class player : MonoBehaviour
{
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	public float speedLook = 0.3f;
	public Vector3 tMove;
	public string tRotate;
	public float tRotH;
	public float tRotV;
	public bool blink;
	private Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;
	private Transform myTransform;
	private float mySpeed;
	private TextMesh objHealth;
	private TextMesh objDegree;
	private UnityEngine.UI.Text objNoKill;
	private GameState myGame;
	
	[System.NonSerialized]
	public static float health = 100;
	public virtual void  Start (){
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		myTransform = transform;
		// Speed pref read once at Start; later changes have no effect until the next Start.
		mySpeed = PlayerPrefs.GetFloat("speed");
		objHealth = (TextMesh)transform.Find("Weapon/m4a1/DigitalPanel/Health").GetComponent(typeof(TextMesh));
		objDegree = (TextMesh)transform.Find("Weapon/m4a1/DigitalPanel/Degree").GetComponent(typeof(TextMesh));
		objNoKill = (UnityEngine.UI.Text)transform.Find("UI/Canvas/Inventory/Skull/nosToKill").GetComponent(typeof(UnityEngine.UI.Text));
		myGame =  (GameState)GameObject.FindWithTag("GameController").GetComponent(typeof(GameState));
	}
	
	
	public virtual void  AreaDamageEnemies ( Vector3 location ,   float radius  ){
		var hitColliders = Physics.OverlapSphere(location, radius);
		// Calls SetActiveRecursively(true) on every zombie-tagged object whose collider overlaps
		// the sphere.
		foreach (Collider hit in hitColliders){ if (hit.gameObject.tag=="zombie") hit.gameObject.SetActiveRecursively(true);}
	}
	
	public virtual void  Update (){
		if (health>0)	objHealth.text = Mathf.Round(health)+"\n"+"%";
		else	objHealth.text = "0"+"\n"+"%";
		objDegree.text = ""+Mathf.Round(myTransform.eulerAngles.y);
		objNoKill.text = ""+(5-myGame.zombieDie)+"+";
		
		if (controller.isGrounded){
			// Drag delta divided by 50 and clamped, so 25 pixels gives 0.5 and 100 pixels gives 1.
			tMove.x = Mathf.Clamp((DragJoystick.delta[0].x/50),-1,1);
			tMove.z = Mathf.Clamp((DragJoystick.delta[0].y/50),-1,1);
			moveDirection = new Vector3(Input.GetAxis("Horizontal")+tMove.x, 0, Input.GetAxis("Vertical")+tMove.z);
			moveDirection = myTransform.TransformDirection(moveDirection);
			// Scale is speed*(1+(mySpeed+1)/100); with speed 6 and mySpeed 49 it is 9.
			moveDirection *= speed+(speed*(mySpeed+1)/100);
			if (moveDirection!=Vector3.zero){
				if (!audio.isPlaying) audio.Play ();
			}else{
				audio.Stop ();
			}
			if (Input.GetButton("Jump")){
				moveDirection.y = jumpSpeed;
			}
		}//onground

		
		// Carries only a hundredth of last frame's turn forward, so turning almost stops when
		// input ends.
		tRotH = tRotH /100;
		tRotV = tRotV /100;
		tRotH += (DragJoystick.delta[1].x/50);
		tRotV += (DragJoystick.delta[1].y/50);
		if (Input.GetKey(KeyCode.K))
			tRotH += 0.2f;
		if (Input.GetKey(KeyCode.H))
			tRotH -= 0.2f;
		if (Input.GetKey(KeyCode.U))
			tRotV += 0.2f;
		if (Input.GetKey(KeyCode.J))
			tRotV -= 0.2f;
		
		// The factor per unit is speedLook/2 + 1 - focus/100; with speedLook 0.3 and focus 50 it
		// is 0.65.
		if (tRotH!=0)	myTransform.Rotate(Vector3.up* (speedLook/2+((1-1*PlayerPrefs.GetFloat("focus")/100))) * tRotH);
		if (tRotV!=0)	myTransform.Rotate(Vector3.left* (speedLook/2+((1-1*PlayerPrefs.GetFloat("focus")/100))) * tRotV);
		
		// eulerAngles.x lies in 0 to 360. Values from 200 to 335 snap to 335 and values from 35 to
		// 180 snap to 35, which bounds pitch at 25 degrees one way and 35 the other.
		if (myTransform.eulerAngles.x < 335){
			if (myTransform.eulerAngles.x > 200){
				Vector3 angles = myTransform.eulerAngles;
				angles.x = 335;
				myTransform.eulerAngles = angles;
			}
		}
		if (myTransform.eulerAngles.x > 35){
			if (myTransform.eulerAngles.x < 180){
				Vector3 angles = myTransform.eulerAngles;
				angles.x = 35;
				myTransform.eulerAngles = angles;
			}
		}
		
		
		// Rotating around local axes can add roll, so z is forced back to 0.
		Vector3 flat = myTransform.eulerAngles;
		flat.z = 0;
		myTransform.eulerAngles = flat;
		
		// While grounded, y was reset above to 0 or jumpSpeed, so gravity builds up only in the
		// air.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
	
	
	public virtual void  OnControllerColliderHit ( ControllerColliderHit hit  ){
		// With energy 50 the force is 2+4=6, applied equally on x, y and z at the player position.
		float force = 2+(8*(PlayerPrefs.GetFloat ("energy")/100));
		if ((hit.gameObject.tag!="stage")&&(hit.gameObject.rigidbody))
			hit.gameObject.rigidbody.AddForceAtPosition(new Vector3(force,force,force), transform.position);
	}
	
	public virtual void  Main (){}
}
