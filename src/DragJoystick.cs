/*
 * Moves a UI handle by mouse drag from its rest spot, publishing the scaled offset in a shared
 * two-slot static array indexed by id, then snapping back on release.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class DragJoystick : MonoBehaviour {
	//int 變數要記得加上小數點
	float scaler;

	Vector2 origin_position;
	public static Vector2[] delta = new Vector2[2];
	Vector2 origin_mouse;
	
	public int id;

	public DragJoystick(){}

    public void Start () {
		origin_position = transform.localPosition;
		// Rescales pixels to an 800-wide reference, so a 1600-pixel screen gives 0.5.
		scaler = 800f/Screen.width;
		delta[id] = Vector2.zero;
	}

	public void DragBegin(){
		origin_mouse = Input.mousePosition * scaler;
	}
    
    public void Drag () {
		delta[id] = (Vector2)(Input.mousePosition*scaler) - origin_mouse;
		transform.localPosition = origin_position + delta[id];
	}
    

	public void DragEnd(){
		transform.localPosition = origin_position;
		delta[id] = Vector2.zero;
	}
}
