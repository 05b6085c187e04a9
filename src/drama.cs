/*
 * Intro sequence: types three lines one character at a time with a typing sound, pausing between
 * them. It then sets "scene" to "tutorialv2" and loads "loading", while a parallel loop counts the
 * year on the satellite display. Start also applies the stored mute setting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class drama : MonoBehaviour {
	public Text txt;
	public bool isFirstAct;
	public Color color;
	bool textFinish;
	private GameObject satellite;
	
	public void Start() {
		satellite = GameObject.FindWithTag("satellite");
		StartCoroutine(Drama1());
		StartCoroutine(countYear());

		
		// volume_off equal to 0 means sound on; any other value pauses and silences the listener.
		if(PlayerPrefs.GetInt("volume_off")==0){
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}else{
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}
	}
	
	public IEnumerator Drama1() {

		// StartCoroutine runs TypeText up to its first yield before returning, so textFinish is
		// already true when the wait loop below checks it.
		StartCoroutine(TypeText("The world is falling apart, and the only ones left are the ones strong enough to fend for themselves. "));
		while(textFinish)yield return new WaitForFixedUpdate();
		
		yield return new WaitForSeconds(3);

		StartCoroutine(TypeText("Groups are made, and the strongest of them all is called the 'Alliance'."));
		while(textFinish)yield return new WaitForFixedUpdate();

		yield return new WaitForSeconds(3);
		
		StartCoroutine(TypeText("Now they have rescue mission to bring back infected virologists who can find the cure to save the world."));
		while(textFinish)yield return new WaitForFixedUpdate();

		yield return new WaitForSeconds(5);
		PlayerPrefs.SetString("scene","tutorialv2");
		Application.LoadLevel("loading");
	}
	public IEnumerator TypeText(string text) {
		int count=0;
		txt.text="";
		audio.Play() ;
		textFinish = true;
		while (count < text.Length) {
			txt.text = txt.text + text[count];
			count++;
			// At 0.05 s per character, a 100-character line takes about 5 s.
			yield return new WaitForSeconds(0.05f);
		}
		textFinish = false;
		audio.Stop();
	}
	
	public IEnumerator  countYear (){
		
		float year = 2050;
		while (true){
			((TextMesh)satellite.transform.Find("year").GetComponent(typeof(TextMesh))).text = "A.C\n" + year;
			yield return new WaitForSeconds(2);
			// The year rises by one every 2 s from 2050 and holds at 2055 after 10 s.
			if(year<2055)year+=1;
		}
	}
}
