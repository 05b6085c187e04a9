/*
 * Shows the end-of-stage reward and handles the two exit buttons. Start applies the saved mute
 * setting and adds the reward, stage × 20 × stars, to the saved credit. It then lights one star
 * sprite per whole star earned. OnGUI sends the player on to the next screen or back to the main
 * menu.
 */
using UnityEngine;

public class score : MonoBehaviour {
	public Texture texButtMain;
	public Texture texButtNext;
	public Texture starON;
	public GUIStyle myStyle;
	public bool loading;
	
	void Start () {
		// A "volume_off" value of 0, which is also the value when the key is missing, means sound
		// on. Any other value pauses and mutes the listener.
		if(PlayerPrefs.GetInt("volume_off")==0){
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}
		else{
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}
		Transform star1 = transform.Find("Star1");
		Transform star2 = transform.Find("Star2");
		Transform star3 = transform.Find("Star3");
		Transform star4 = transform.Find("Star4");
		Transform star5 = transform.Find("Star5");
		Transform txtScore = transform.Find("txtScore");
		
		float star = PlayerPrefs.GetFloat("scoreStar");
		(txtScore.GetComponent(typeof(TextMesh)) as TextMesh).text = "REWARD + $"+(PlayerPrefs.GetFloat("stage")*20*star);
		// The credit is added again each time this Start runs. For example, stage 3 with 4 stars
		// adds 3 × 20 × 4 = 240.
		PlayerPrefs.SetFloat("credit",PlayerPrefs.GetFloat("credit")+(PlayerPrefs.GetFloat("stage")*20*star));
		// Each test lights one more star, so a score of 2.5 lights stars 1 to 3.
		if(star>0){star1.renderer.material.mainTexture = starON;}
		if(star>1){star2.renderer.material.mainTexture = starON;}
		if(star>2){star3.renderer.material.mainTexture = starON;}
		if(star>3){star4.renderer.material.mainTexture = starON;}
		if(star>4){star5.renderer.material.mainTexture = starON;}
	
	}
	
	void OnGUI(){
		// At 7% of screen width, a 1000 px screen gives 70 px, so each button is 210 by 70 in a
		// bottom corner.
		int size =  Screen.width*7/100;  
		GUI.DrawTexture(new Rect(Screen.width-size*3, Screen.height-size,size*3, size), texButtNext,ScaleMode.StretchToFill,true,10.0f);
		// The texture is drawn first, and then an empty button in myStyle over the same rectangle
		// catches the click.
		if(GUI.Button(new Rect(Screen.width-size*3, Screen.height-size,size*3, size),string.Empty,myStyle)){
			if(PlayerPrefs.GetFloat("stage")==7){
				// Stage 7 goes to "dramaFinal" through the "loading" scene, which is handed its
				// target name in "scene".
				PlayerPrefs.SetString("scene","dramaFinal");
				Application.LoadLevel("loading");
			}else{
				Application.LoadLevel("ads");
			}
			
		}
		GUI.DrawTexture(new Rect(0, Screen.height-size,size*3, size), texButtMain,ScaleMode.StretchToFill,true,10.0f);
		if(GUI.Button(new Rect(0, Screen.height-size,size*3, size),string.Empty,myStyle)){
			PlayerPrefs.SetString("scene","main");
			Application.LoadLevel("loading");
		}
	}
	
	public virtual void gotoLevel(int page) {
		Application.LoadLevel("ads");
	}
	
	// Required by UnityScript
	public virtual void Main() { }
}
