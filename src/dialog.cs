/*
 * Types each entry of word in turn on the Text, then loads the named scene after a pause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
[System.Serializable]
public class dialog : MonoBehaviour {

	public string scene;

	public string[] word;
	private bool finish;

	public dialog(){
		finish = true;
	}

	public IEnumerator Start(){
		for(int i = 0; i < word.Length;i++){
			while(!finish) yield return new WaitForFixedUpdate();
			yield return new WaitForSeconds(1);
			finish = false;
			StartCoroutine(display(word[i]));
		}
		while(!finish) yield return new WaitForFixedUpdate();
		// Holds the last line for two seconds before switching scene.
		yield return new WaitForSeconds(2);
		Application.LoadLevel(scene);
	}

	public IEnumerator display(string str){
		int count = 0;
		string msg = "";
		((Text)GetComponent(typeof(Text))).text = msg;
		audio.Play();
		while(count < str.Length){
			msg += str[count];
			((Text)GetComponent(typeof(Text))).text = msg;
			count +=1;
			yield return new WaitForSeconds(0.05f);
		}
		audio.Stop();
		finish = true;
	}
}
