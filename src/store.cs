/*
 * Runs the store screen and its navigation. Start applies the mute setting and raises saved ammo
 * to at least 50. On the first visit it also grants 100 credit. FixedUpdate keeps the credit label
 * current and carries out a one-shot wipe of all saved data. OnGUI offers Next, Buy and Main
 * buttons, and each one routes through the "loading" scene by name.
 */
using UnityEngine;

public class store : MonoBehaviour {
	public bool loading;
	public bool reset;
	
	public Texture texButtNext;
	public Texture texButtMain;
	public Texture texButtBuy;
	
	public GUIStyle myStyle ;
	
	public virtual void Start() {
	
		// A "volume_off" of 0, or a missing key, turns sound on. Any other value mutes it.
		if(PlayerPrefs.GetInt("volume_off")==0){
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}
		else{
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}
		if(!(PlayerPrefs.GetFloat("ammo")>=50)){
			PlayerPrefs.SetFloat("ammo",50);
		}
		// Any nonzero value marks the gift as given, so the 100 credit is granted only while
		// "first_give" reads 0.
		if(PlayerPrefs.GetFloat("first_give")==0){
			PlayerPrefs.SetFloat("credit",100);
			PlayerPrefs.SetFloat("first_give",100);
		}
	}
	
	public virtual void FixedUpdate() {

		// The label is found and rewritten on every physics step, so credit changes appear without
		// a refresh call.
		Transform credit = transform.Find("credit");
		(credit.GetComponent(typeof(TextMesh)) as TextMesh).text = "$"+PlayerPrefs.GetFloat("credit");
		
		// This runs when the reset toggle is on. It wipes all PlayerPrefs once, then clears itself.
		if(reset){
			PlayerPrefs.DeleteAll();
			reset=false;
		}
	}
	
	public virtual void OnGUI(){
		int size =  Screen.width*7/100;  
		GUI.DrawTexture(new Rect(Screen.width-size*3, Screen.height-size,size*3, size), texButtNext,ScaleMode.StretchToFill,true,10.0f);
		if(GUI.Button(new Rect(Screen.width-size*3, Screen.height-size,size*3, size),string.Empty,myStyle)){gotoLevel("story");}
		// Buy sits 2.2 sizes from the bottom, leaving a gap of 0.2 × size above the Next button.
		GUI.DrawTexture(new Rect(Screen.width-size*3, Screen.height-size*2.2f,size*3, size), texButtBuy,ScaleMode.StretchToFill,true,10.0f);
		if(GUI.Button(new Rect(Screen.width-size*3, Screen.height-size*2.2f,size*3, size),string.Empty,myStyle)){gotoLevel("purchase");}
		GUI.DrawTexture(new Rect(0, Screen.height-size,size*3, size), texButtMain,ScaleMode.StretchToFill,true,10.0f);
		if(GUI.Button(new Rect(0, Screen.height-size,size*3, size),string.Empty,myStyle)){gotoLevel("select");}
	}
	public virtual void gotoLevel(string scene) {
		// The "loading" scene is given its destination through the "scene" key.
		PlayerPrefs.SetString("scene",scene);
		Application.LoadLevel("loading");
	}
	
	// Required by UnityScript
	public virtual void Main() { }
}
