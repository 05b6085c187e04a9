/*
 * Bobs the object up and down around its starting local height, leaving x and z unchanged.
 */
using UnityEngine;
[System.Serializable]
public class BobbingMotion : MonoBehaviour {
	public Vector3 OriginalPosition; 
	public BobbingMotion(){}

	public void Start () {
		OriginalPosition= transform.localPosition;
	}

	public void Update () {
		Vector3 pos = transform.localPosition;
		pos.y = OriginalPosition.y+Mathf.Sin(Time.time*2)/80;
		transform.localPosition = pos;
	}
}
