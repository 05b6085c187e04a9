/*
 * Loads the loading scene when the main camera comes within distance of this object, first storing
 * the destination under the "scene" PlayerPrefs key.
 */
using UnityEngine;

public class ExitController : MonoBehaviour {
	public string scene;
	public bool map;
	private GameObject target;
	public float distance = 5.0f;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("MainCamera");
	
	}
	
	// Update is called once per frame
	void Update () {
		float dist = Vector3.Distance(target.transform.position, transform.position);
		if (dist < distance) {
			// With map set, the destination is copied from the "map" key instead of the scene
			// field.
			if (map) {PlayerPrefs.SetString ("scene", PlayerPrefs.GetString ("map"));} else {
				PlayerPrefs.SetString ("scene", scene);
			}
			Application.LoadLevel ("loading");
		}
	}
	void OnDrawGizmos () {
		Gizmos.color = new Color(0,1,0,0.2F);
		Gizmos.DrawSphere(transform.position, distance);
	}

}
