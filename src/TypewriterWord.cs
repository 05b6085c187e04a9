/*
 * Reveals the Text's existing string one character every 0.05 seconds, playing audio while typing
 * and stopping it once the whole string shows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
[System.Serializable]
public class TypewriterWord : MonoBehaviour {

	public TypewriterWord(){}

	public IEnumerator Start () {
		int count = 0;
		string wd = ((Text)GetComponent(typeof(Text))).text;
		string msg = "";
		((Text)GetComponent(typeof(Text))).text = msg;
		audio.Play();
		while(count < wd.Length){
			msg += wd[count];
			((Text)GetComponent(typeof(Text))).text = msg;
			count +=1;
			yield return new WaitForSeconds(0.05f);
		}
		audio.Stop();
	}
}
