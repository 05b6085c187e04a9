/*
 * Spins this object every physics step at speed degrees per second: around up, around down if
 * reverse is set, or around forward if left is set. left takes precedence over reverse.
 */
using UnityEngine;

[System.Serializable]
public class fan : MonoBehaviour {
	public float speed = 50;
	public bool reverse,left;
	void FixedUpdate () {
		if(!left){
			if(!reverse){
				transform.Rotate(Vector3.up * Time.deltaTime * speed);
			}else{
				transform.Rotate(Vector3.down * Time.deltaTime * speed);
			}
		}else{
			transform.Rotate(Vector3.forward * Time.deltaTime * speed);
		}
	}
}
