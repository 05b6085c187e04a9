/*
 * Lets a touch drag slide this object sideways between fixed local limits, and provides a
 * rectangle hit test for screen touch positions.
 */
using UnityEngine;

[System.Serializable]
public class StageMap : MonoBehaviour {
	public Texture texSlideLeft,texSlideRight,texClose;
	public GUIStyle myStyle;
	public Vector3 Touch1,Touch2;
	private bool isTouch;
	private float posx;

	void  OnGUI (){
		GameObject gcamera = GameObject.FindWithTag ("MainCamera");
		bool loading = ((select)gcamera.GetComponent(typeof(select))).loading;
		if(!loading){
		}
	}

	void  Update (){
		foreach (Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began){
				isTouch = true;
				Touch1 = touch.position;
				posx = transform.position.x ;
			}
			Touch2 = touch.position;

			Vector3 position = transform.position;
			// The offset is the drag distance in pixels divided by 100, measured from where the
			// touch began; a 250-pixel drag to the right moves it 2.5 units.
			position.x = posx + ( Touch2.x-Touch1.x)/100;
			transform.position = position;

				Vector3 localPosition = transform.localPosition;
				// Clamping after the move keeps local x between -7.6 and 0.5, however far the
				// finger travels.
				localPosition.x = Mathf.Clamp(transform.localPosition.x,-7.6f,0.5f);
				transform.localPosition = localPosition;


			if(touch.phase == TouchPhase.Ended)isTouch = false;
		}

	}
	/// <summary>
	/// Screen.height minus pos.y turns bottom-origin touch y into top-origin GUI y: at height 480,
	/// a touch at y 400 becomes 80. Points exactly on an edge count as outside.
	/// </summary>
	public bool  ButtonTouch ( Vector3 pos ,   float x1 ,   float y1 ,   float width ,   float height  ){ return pos.x > x1 && pos.x < x1 + width && Screen.height - pos.y > y1 && Screen.height - pos.y < y1 + height;
	}
}
