/*
 * Copies the parent renderer's visibility to this renderer every frame.
 */
using UnityEngine;

[System.Serializable]
public class follow : MonoBehaviour {
	public  void  Update (){
		renderer.enabled = transform.parent.renderer.enabled;
	}
}
