/*
 * Fades the object's material toward transparency in Clear, then destroys the object once alpha
 * reaches zero.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class remove : MonoBehaviour {
	
	public remove(){}

	public void Start () {
	
	}

	public void Update () {
	
	}

	public IEnumerator Clear () {
		while(true){
			// Alpha drops 0.1 per frame, so starting from 1 the object goes after about ten
			// frames.
			renderer.material.color = new Color(renderer.material.color.r,
			                                    renderer.material.color.g,
			                                    renderer.material.color.b,
			                                    renderer.material.color.a-0.1f);
			if(renderer.material.color.a <= 0) Destroy(gameObject);
			yield return new WaitForEndOfFrame();
		}
	}
}
