/*
 * Runs the stage-select screen's menu button. The public loading flag, which stage also sets,
 * hides the button and blocks more clicks while a scene change is pending.
 */
using UnityEngine;
using System.Collections;

public class select : MonoBehaviour {
	public Texture texButtMain;
	public GUIStyle myStyle;
	public bool loading;

	// Use this for initialization
	void Start () {
		// A "volume_off" of 0, or a missing key, turns sound on. Any other value mutes it.
		if(PlayerPrefs.GetInt("volume_off")==0){
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}
		else{
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}//if
	}//Start
	
	void OnGUI(){
	    if(!loading){
			int size =  Screen.width*7/100;  
			GUI.DrawTexture(new Rect(0, Screen.height-size,size*3, size), texButtMain,ScaleMode.StretchToFill,true,10.0f);
			if(GUI.Button(new Rect(0, Screen.height-size,size*3, size),string.Empty,myStyle)){StartCoroutine(gotoLevel(1));}
		}
	}
	
	public virtual IEnumerator gotoLevel(int page) {
		loading=true;
		// loading is set before the wait, so the button vanishes at once and can't start a second
		// load during this second.
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(page);
	}
	
	// Required by UnityScript
	public virtual void Main() { }
}
