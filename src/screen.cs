/*
 * Scrolls this object's main texture offset over time, vertically unless ScrollHorizontal is set.
 */
using UnityEngine;

public class screen : MonoBehaviour {
	public float scrollSpeed;
	public bool ScrollHorizontal = false;
	
	public screen(){
		scrollSpeed =2;
	}

	public virtual void FixedUpdate() {
		// The offset grows with game time, so at 3 s with speed 2 it is 6.
		float offset = Time.time * scrollSpeed;
		if(ScrollHorizontal==false){
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0,offset));
		}else{
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));		
		}
	}
	
	// Required by UnityScript
	public virtual void Main() { }
}
