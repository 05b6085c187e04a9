using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class info : MonoBehaviour {
	Text txt;
	string validateStr;
	float count;
	
	public void Awake () {
		txt = (    (Text)GetComponent(typeof (Text))    );
		txt.text = "";
	}
	/// <summary>
	/// Shows the message for 2 s. An earlier call's clear can blank a newer message shown during
	/// that time.
	/// </summary>
	public IEnumerator show(string str) {

		txt.text = str ;
		
		yield return new WaitForSeconds(2);
		
		txt.text = "";
	}
}
