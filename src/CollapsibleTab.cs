/*
 * Makes a panel slide up or down when the player taps a blinking arrow. The arrow is found by its
 * "arrow" tag on every use. Start blinks the arrow's renderer forever. OnGUI lays a button over
 * the arrow's screen position and, on a click, flips the target height posy, swaps the arrow
 * texture and plays its sound. FixedUpdate then walks the panel's local y toward posy by one unit
 * per physics step.
 */
using UnityEngine;
using System.Collections;

public class CollapsibleTab : MonoBehaviour {
	public Texture texArrowUp;
	public Texture texArrowDown;
	public GUIStyle myStyle;
	/// <summary>
	/// Target local y for the panel. It is only ever -2 (down) or 8 (up), and FixedUpdate chases
	/// it.
	/// </summary>
	private float posy ;
	public virtual IEnumerator Start() {
		posy = -2;
		while(true){
			// Each cycle shows the arrow for 0.1 s and hides it for 0.1 s, so it blinks about five
			// times a second.
			yield return new WaitForSeconds(0.1f);
			GameObject.FindWithTag("arrow").renderer.enabled = true;
			yield return new WaitForSeconds(0.1f);
			GameObject.FindWithTag("arrow").renderer.enabled = false;
		}
	}
	
	public virtual void OnGUI() {
	GameObject gcamera = GameObject.FindWithTag("MainCamera");
	Vector3 screenPos = gcamera.camera.WorldToScreenPoint( GameObject.FindWithTag("arrow").transform.position);
	// WorldToScreenPoint counts y up from the bottom, but GUI rectangles count down from the top,
	// so y is mirrored.
	screenPos.y = Screen.height-screenPos.y;
	// Integer math: a 800 px wide screen gives size 80, so the button is 96 by 72 px and starts
	// about 47 px left of the arrow.
	int size =  Screen.width*10/100;
	if(GUI.Button(new Rect(screenPos.x-size/1.7f, screenPos.y-size/2.2f,size*1.2f, size*0.9f), string.Empty, myStyle)){
		// A panel below 0 (down at -2) is sent up to 8. Any other height, including partway down,
		// is sent back to -2.
		if(transform.localPosition.y<0){
			posy=8;
			GameObject.FindWithTag("arrow").renderer.material.mainTexture = texArrowUp;
		}else{
			posy=-2;
			GameObject.FindWithTag("arrow").renderer.material.mainTexture = texArrowDown;
		}
		GameObject.FindWithTag("arrow").audio.Play();
		}
	}
	
	public virtual void FixedUpdate() {
		
		// Moving one unit per fixed step takes ten steps to go from -2 to 8.
		if(transform.localPosition.y<posy){
			float up = transform.localPosition.y+1;
			Vector3 position = transform.localPosition;
			position.y = up;
			transform.localPosition = position;
		}
		if(transform.localPosition.y>posy){
			float down = transform.localPosition.y-1;
			Vector3 position = transform.localPosition;
			position.y = down;
			transform.localPosition = position;
		}
	}
	
	// Required by UnityScript
	public virtual void Main() { }
}
