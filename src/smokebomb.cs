//1st smoke bomb that can blind zombie

using UnityEngine;
using System.Collections;

public class smokebomb : MonoBehaviour {
	GameObject gc,gcamera;
	Texture texTagSmokeBomb;
	Transform cPos,area;
	/// <summary>
	/// The GameController, camera and tag texture are cached once for OnGUI. The bomb then removes
	/// itself after ten seconds.
	/// </summary>
	IEnumerator Start () {
		gc = GameObject.FindWithTag("GameController");
		gcamera = GameObject.FindWithTag("MainCamera");
		texTagSmokeBomb = (gc.GetComponent(typeof(GameState)) as GameState).texTagSmokeBomb;
		cPos = transform;
		area = transform.Find("Area");
		yield return new WaitForSeconds(10);
		Destroy(gameObject);
	}
	void OnGUI() {
		// The tag is placed one world unit above the bomb.
		Vector3 screenPos = gcamera.camera.WorldToScreenPoint( new Vector3(cPos.position.x,cPos.position.y+1,cPos.position.z));
		screenPos.y = Screen.height-screenPos.y;
		// A positive z means the point is in front of the camera, so no tag is drawn when the bomb
		// is behind it.
		if(screenPos.z>0){
			int size =  Screen.width*7/100;  
			GUI.DrawTexture(new Rect(screenPos.x-size/2, screenPos.y-size/2,size, size), texTagSmokeBomb,ScaleMode.StretchToFill,true,10.0f);
		}
	}
	public virtual void FixedUpdate() {
		// Every physics step re-marks each zombie within 5 units as blind. Nothing here ever
		// clears the flag.
		AreaDamageEnemies (transform.position, 5);
	}
	public virtual void Update() {
		// Only the yaw of "Area" is kept: its x and then its z rotation are zeroed, so it stays
		// level.
		Vector3 angles = area.eulerAngles;
		angles.x = 0;
		area.eulerAngles = angles;
		angles = area.eulerAngles;
		angles.z = 0;
		area.eulerAngles = angles;
	}
	public virtual void AreaDamageEnemies(Vector3 location, float radius) {
		Collider[] hitColliders = Physics.OverlapSphere(location, radius);
		for (int i = 0; i < hitColliders.Length; ++i) {
			if(hitColliders[i].GetComponent(typeof(zombie))){
			(hitColliders[i].GetComponent(typeof(zombie)) as zombie).blind=true;
			}
		}
	}//void
	// Required by UnityScript
	public virtual void Main() { }
}
