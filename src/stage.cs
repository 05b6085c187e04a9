/*
 * Drives one stage icon on a swipeable stage map. Start greys out stages beyond the unlocked
 * range, clears the loading state kept on the camera's select component, and lights the saved
 * stars. OnGUI turns the icon into a button that is ignored during a swipe. A tap on an open stage
 * starts gotoLevel, which marks loading, saves the stage number and loads its scene.
 */
using UnityEngine;
using System.Collections;

public class stage : MonoBehaviour {
	public 	float StageNumber;
	public GUIStyle myStyle;
	public Texture starON;
	GameObject gcamera;

	
	public virtual void Start() {
		gcamera = GameObject.FindWithTag("MainCamera");
		//lock - close 
		if(StageNumber>(PlayerPrefs.GetFloat("unlock")+1)){
		renderer.material.mainTexture = (transform.parent.GetComponent(typeof(StageMap)) as StageMap).texClose;
		}
		GameObject loadingtag = GameObject.FindWithTag("loading");
		loadingtag.renderer.enabled = false;
		(gcamera.GetComponent(typeof(select)) as select).loading = false;
		
		Transform star1 = transform.Find("Star1");
		Transform star2 = transform.Find("Star2");
		Transform star3 = transform.Find("Star3");
		Transform star4 = transform.Find("Star4");
		Transform star5 = transform.Find("Star5");
		
		// The float joins the string as text, so stage 3 reads the key "stage3star".
		float star = PlayerPrefs.GetFloat("stage"+StageNumber+"star");
		if(star>0){star1.renderer.material.mainTexture = starON;}
		if(star>1){star2.renderer.material.mainTexture = starON;}
		if(star>2){star3.renderer.material.mainTexture = starON;}
		if(star>3){star4.renderer.material.mainTexture = starON;}
		if(star>4){star5.renderer.material.mainTexture = starON;}

	}
	
	
	
	public virtual void OnGUI() {
		Vector3 screenPos = gcamera.camera.WorldToScreenPoint( transform.position);
		screenPos.y = Screen.height-screenPos.y;
		// A horizontal gap of 10 px or more between the map's two touch points counts as a swipe,
		// and taps are then ignored.
		var swipeInterval = (transform.root.GetComponent(typeof(StageMap)) as StageMap).Touch1.x-(transform.root.GetComponent(typeof(StageMap)) as StageMap).Touch2.x;
		
		if(!(gcamera.GetComponent(typeof(select)) as select).loading && Mathf.Abs(swipeInterval)<10){
			int size =  Screen.width*20/100;
		if(GUI.Button(new Rect(screenPos.x-size/2, screenPos.y-size/2,size, size), string.Empty, myStyle)){
			if(!(StageNumber>(PlayerPrefs.GetFloat("unlock")+1))){
				StartCoroutine(gotoLevel((int)StageNumber));
			}else{
			// A tap on a locked stage only plays the parent map's sound.
			transform.parent.audio.Play();
			}
       	}
		}
		
		GameObject loadingtag = GameObject.FindWithTag("loading");
		// While loading, the loading marker is shown and all audio is paused and muted.
		if((gcamera.GetComponent(typeof(select)) as select).loading){
			loadingtag.renderer.enabled = true;
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}else{
			loadingtag.renderer.enabled = false;
		
		}
	}
	
	
		public virtual IEnumerator gotoLevel(int level) {
		GameObject gcamera = GameObject.FindWithTag("MainCamera");
		(gcamera.GetComponent(typeof(select)) as select).loading = true;
		yield return new WaitForSeconds(1f);
		// The stage must be saved before loading its level, at build index stage + 4. The reward
		// screen reads "stage" for its payout.
		PlayerPrefs.SetFloat("stage",level);
		Application.LoadLevel(level+4);
	}
	
	
	// Required by UnityScript
	public virtual void Main() { }
}
