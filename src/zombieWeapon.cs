/*
 * Ties a weapon to its zombie. Start climbs parents, up to 20 levels, to the one tagged zombie and
 * writes strength into its weapon field. Update then mirrors the zombie mesh's visibility, so the
 * weapon blinks with it. When the player's shot starts hit, it zeroes that bonus, flags the hit
 * reaction, adds a Rigidbody and unparents the weapon. After three seconds it disables the
 * collider, and it destroys itself two seconds later.
 */
using UnityEngine;
using System.Collections;

public class zombieWeapon : MonoBehaviour {

	public float strength;
	public bool found;
	public string nameit;
	public Transform obj;
	Vector3 size;

	public zombieWeapon() {
		strength = 50;
	}

	public virtual void Start() {
		float depth = 0;
		obj = transform.parent;
		
		while (!(obj.gameObject.tag == "zombie") && !(depth >= 20)) {
			depth++;
			obj = obj.parent;
			nameit = obj.gameObject.tag;
		}
		
		found = true;
		((zombie) obj.gameObject.GetComponent(typeof(zombie))).weapon = strength;
		size = transform.localScale;
	}

	public virtual void Update() {
		// found is cleared by hit, which stops this mirroring once the weapon has been knocked
		// off.
		if(found) renderer.enabled = obj.Find("zombie").renderer.enabled;
	}

	public virtual IEnumerator hit () {
		found = false;
		gameObject.AddComponent("Rigidbody");
		((zombie) obj.GetComponent(typeof(zombie))).weapon = 0;
		((zombie) obj.GetComponent(typeof(zombie))).hit = true;
		yield return new WaitForEndOfFrame();
		transform.SetParent (null);
		yield return new WaitForEndOfFrame();
		size = transform.localScale;
		yield return new WaitForEndOfFrame();
		transform.localScale = size;
		yield return new WaitForSeconds(3);
		collider.enabled = false;
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
}
