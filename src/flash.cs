/*
 * OnFlash sets the tint to opaque white and turns on lightFX. FixedUpdate then fades the alpha by
 * 0.1 each step, and Start's loop turns the light back off within about 0.1 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class flash : MonoBehaviour {
	public bool noFx;
	
	void FixedUpdate (){
		Color col = renderer.material.GetColor("_TintColor");
		
		if(col.a > 0) col.a = col.a - 0.1f;
		
		renderer.material.SetColor("_TintColor",col);
	}
	
	public IEnumerator  Start (){
		if(!noFx)
		while(true){
			if(transform.FindChild ("lightFX").light.enabled){
				transform.FindChild ("lightFX").light.enabled = false;
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void  OnFlash (){
		Color col;

		col.r = 1;
		col.g = 1;
		col.b = 1;
		col.a = 1;
		
		renderer.material.SetColor("_TintColor",col);		
		if(!noFx) transform.FindChild ("lightFX").light.enabled = true;
	}
}
