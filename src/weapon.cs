/*
 * Fires a raycast weapon along this object's forward axis. The F key or Shoot checks the ammo
 * preference and counts trigger pulls into the static bullet counter. On a fire-rate-limited shot
 * it spends ammo and applies an effect that depends on the tag of what the ray hits. When bullet
 * reaches reload, Update starts a two-second reload coroutine that resets the counter, and
 * indicator shows the remaining fraction of the clip. OnGUI repeats the raycast to draw a marker
 * on infect or laser targets and to stretch the LineRenderer to the hit distance.
 */
using UnityEngine;
using System.Collections;

public class weapon : MonoBehaviour {
	
	public bool targetToggle;
	public GUIStyle myStyle;
	public Texture texHitMark;
	public Texture texHitInfect;
	public float wRelax, wTarget, wPos, fireRate = 0.5f;
	public AnimationController weapon1;
	/// <summary>
	/// bullet, reload and isReload are static, so every weapon instance shares them, and each Start
	/// resets them.
	/// </summary>
	public static float bullet;
	public static float reload = 5;
	public static bool isReload;
    public UnityEngine.UI.Image indicator;
	private float nextFire, wCamera;
	private Transform myTransform;
	private GameObject gcamera, gp;

    public GameObject panelNoBullet, panelObjective;

	void Start () {
		gcamera = GameObject.FindWithTag("MainCamera");
		gp = GameObject.FindWithTag("Player");
		bullet = 0;
		reload = 5;
		isReload = false;
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.F)) Shoot();

        // e.g. bullet 2 of reload 5 gives a fill of 1 - 0.4 = 0.6.
        indicator.fillAmount = 1 - bullet/reload;
		
		// isReload makes the coroutine start only once per emptied clip.
		if(bullet >= reload && !isReload) {
			isReload = true;
			StartCoroutine(AnimateReload());
		}		
	}

	public IEnumerator AnimateReload() {
		audio.Play();
		weapon1.stateReload();
		// bullet stays at reload during this wait, which keeps Shoot from firing.
		yield return new WaitForSeconds(2.0f);
		isReload = false;
		bullet = 0;
	}

	public void Shoot() {
        // With no ammo left, the no-bullet panel is moved to its parent's origin and shown, and
        // the objective panel is hidden.
        if (PlayerPrefs.GetFloat("ammo") <= 0) {
            panelNoBullet.transform.localPosition = Vector3.zero;
            panelNoBullet.SetActive(true);
            panelObjective.SetActive(false);
        }

		// bullet counts every accepted pull, including pulls blocked by fireRate below, so rapid
		// pulls still empty the clip while only spaced shots hit.
		if(!(PlayerPrefs.GetFloat("ammo") <= 0) && !(bullet >= reload)) {
			weapon1.stateShoot();
			bullet ++;

			// nextFire holds the earliest time of the next hit; a fireRate of 0.5 allows at most
			// two hits per second.
			if(!(Time.time <= nextFire)) {
				nextFire = Time.time + fireRate;
				ApplyShotHit ();
				Instantiate(Resources.Load("SoundShoot"));
			}
		}
	}

	void OnGUI () {
		int imSize = Screen.width * 15 / 100;

		RaycastHit hit;

		if(Physics.Raycast(transform.position, transform.forward, out hit)) {
			float distanceToObstacle = hit.distance;
			Vector3 screenPos = gcamera.camera.WorldToScreenPoint(hit.point);
			// Screen coordinates grow upward and GUI coordinates grow downward, so y is flipped.
			screenPos.y = Screen.height - screenPos.y;

			if (hit.transform.gameObject.tag == "infect" || hit.transform.gameObject.tag == "laser") {
				imSize = Screen.width * 4 / 100;
			GUI.DrawTexture(new Rect(screenPos.x - (imSize/2), screenPos.y - (imSize/2), imSize, imSize),texHitInfect, ScaleMode.StretchToFill, true, 10f);
			}

			LineRenderer lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
			// This object must carry a LineRenderer; its first point is set to five times the hit
			// distance along local z.
			lineRenderer.SetPosition (0, (new Vector3(0,0,distanceToObstacle * 5))) ;
		}

	}

	public void ApplyShotHit() {
		// Spends one ammo unit while any remains, then raycasts again independently of OnGUI.
		if(!(PlayerPrefs.GetFloat("ammo") <= 0)) PlayerPrefs.SetFloat("ammo", PlayerPrefs.GetFloat("ammo") - 1);

		RaycastHit hit;

		if(Physics.Raycast(transform.position, transform.forward, out hit)) {
			float distanceToObstacle = hit.distance;
			
			if(hit.transform.gameObject.tag == "infect") {		
				// An infect object is released only while the zombie on its linked obj still has
				// health above zero.
				if(!(((zombie) ((infect) hit.transform.GetComponent(typeof(infect))).obj.GetComponent(typeof(zombie))).health <= 0))
					((infect) hit.transform.gameObject.GetComponent(typeof(infect))).Release();
			}
			
			else if(hit.transform.gameObject.tag == "zombie") {
				// A zombie hit directly has its health set to 0, which zombie.Update turns into
				// its death sequence; this happens only when health is not below zero and infect
				// is above zero.
				if (!(((zombie) hit.transform.gameObject.GetComponent(typeof(zombie))).health < 0) &&
					!(((zombie) hit.transform.gameObject.GetComponent(typeof(zombie))).infect <= 0)) {
						((zombie) hit.transform.gameObject.GetComponent(typeof(zombie))).health = 0;
				}
			}

			else if(hit.transform.gameObject.tag == "laser") {
				StartCoroutine(((info) GameObject.FindWithTag("info").GetComponent(typeof(info))).show("Electro Cut"));
				// The laser branch destroys the hit object's grandparent, so the tagged collider
				// must sit two levels below the object to remove.
				Destroy(hit.transform.parent.parent.gameObject);
			}
			
			else if(hit.transform.gameObject.tag == "mouse") {
				StartCoroutine(((mouse) hit.transform.gameObject.GetComponent(typeof(mouse))).Hit());
			}
			
			else {
				// For any other tag, several effects can apply to the same object: a fixed push on
				// a rigidbody, breaking a crate not yet hit, and knocking off a zombie weapon.
				if(hit.transform.gameObject.rigidbody)
					hit.transform.gameObject.rigidbody.AddForceAtPosition(-new Vector3(500,500,500), hit.transform.position);
				
				if(hit.transform.gameObject.GetComponent(typeof(crate)) && !((crate)hit.transform.gameObject.GetComponent(typeof(crate))).hit)
					StartCoroutine(((crate) hit.transform.gameObject.GetComponent(typeof(crate))).Break());
				
				if(hit.transform.gameObject.GetComponent(typeof(zombieWeapon)))
					StartCoroutine(((zombieWeapon) hit.transform.gameObject.GetComponent(typeof(zombieWeapon))).hit());
			}
		}
	}
}
