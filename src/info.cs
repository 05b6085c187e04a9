using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class info : MonoBehaviour {
	Text txt;
	float count;
	
	public void Awake () {
		txt = (Text)GetComponent(typeof(Text));
		txt.text = "";
	}
	/// <summary>
	/// Shows the message for 2 s. count numbers the calls, so only the latest call's clear blanks
	/// the text.
	/// </summary>
	public IEnumerator show(string str) {

		float mine = ++count;
		txt.text = str;
		
		yield return new WaitForSeconds(2);
		
		if(mine == count) txt.text = "";
	}
}
