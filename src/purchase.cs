/*
 * The root of the credit-purchase scene. Start applies the saved mute setting and raises ammo to
 * at least 10. FixedUpdate shows the current credit. OnGUI draws a back button only when not
 * loading and when buying is 0; pressing it saves store as the target scene and loads the loading
 * scene.
 */
using UnityEngine;

[System.Serializable]
public class purchase : MonoBehaviour
{
	public bool loading;
	public Texture texButtBack;
	public GUIStyle myStyle;
	
	
	
	public virtual void  Start (){
		if (PlayerPrefs.GetInt("volume_off")==0){
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}else{
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}
		
		if (PlayerPrefs.GetFloat("ammo") < 10)
			PlayerPrefs.SetFloat ("ammo",10);
	}
	
		
	public virtual void  FixedUpdate (){
		Transform credit = transform.Find("credit");
		((TextMesh)credit.GetComponent(typeof(TextMesh))).text = "$"+PlayerPrefs.GetFloat("credit");
	}
	
	public virtual void  OnGUI (){
		if (!loading && PlayerPrefs.GetFloat ("buying")==0){
			var texture_size = Screen.width*7/100;
			// The back texture and its invisible button share one rect, three sizes wide, in the
			// bottom-right corner.
			GUI.DrawTexture(new Rect(Screen.width-texture_size*3,Screen.height-texture_size,texture_size*3,texture_size), texButtBack, ScaleMode.StretchToFill, true, 10.0f);
			if (GUI.Button (new Rect(Screen.width-texture_size*3,Screen.height-texture_size,texture_size*3,texture_size),"",myStyle))
			gotoLevel("store");
		}
	}
	
	public virtual void  gotoLevel ( string page  ){
		PlayerPrefs.SetString ("scene",page);
		Application.LoadLevel ("loading");
	}
	
	public virtual void  Main (){}
}
