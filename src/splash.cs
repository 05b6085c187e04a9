/*
 * Shows the splash scene for seven seconds, then loads "main".
 */
using UnityEngine;
using System.Collections;

public class splash : MonoBehaviour {
	public virtual void Start() {
		StartCoroutine(Splash());
	}
	public virtual IEnumerator Splash() {
		yield return new WaitForSeconds(7);
		Application.LoadLevel("main");
	}
	
	// Required by UnityScript
	public virtual void Main() { }
}
