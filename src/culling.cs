/*
 * Every half second, turns on child objects that are near the player and in front of the camera
 * and turns off the rest. Per-child flags make each switch happen only once per change.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class culling : MonoBehaviour {
	private float[] inRange,outRange;
	private float dist;
	public float range = 20;
	public float childCount;

	public  IEnumerator  Start (){
		// Waits one physics step, then sizes both flag arrays to the child count plus one.
		yield return new WaitForFixedUpdate();
		inRange = new float[transform.childCount+1];
		outRange = new float[transform.childCount+1];
		childCount = transform.childCount;
		StartCoroutine(Check());
	}

	public IEnumerator  Check (){
		GameObject gcamera = GameObject.FindWithTag("MainCamera");
		GameObject player = GameObject.FindWithTag("Player");

		while (true) {

		int count = 0;
		Vector3 screenPos = Vector3.zero;

		foreach (Transform child in transform) {
			// Children tagged ACTIVE are skipped and not counted, so the array index counts only
			// the other children.
			if(child.tag == "ACTIVE")continue;
			screenPos = gcamera.camera.WorldToScreenPoint(child.position);
			dist = Vector3.Distance (player.transform.position, child.position);
			if (dist < range && inRange [count] == 0 && screenPos.z >= 0) {
				child.gameObject.SetActiveRecursively (true);
				inRange [count] = 1;
				outRange [count] = 0;
			}
			// A negative screen z means the child is behind the camera. With range 20, a child at
			// distance 25 is switched off and flagged, then switched on again once it is within 20
			// and in front.
			if ((dist >= range || screenPos.z < 0) && outRange [count] == 0) {
				child.gameObject.SetActiveRecursively (false);
				outRange [count] = 1;
				inRange [count] = 0;
			}
			count++;
					}
					yield return new WaitForSeconds (0.5f);
				}

	}

}
