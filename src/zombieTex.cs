/*
 * Picks this zombie's texture. A preassign of 1 to 5 selects that texture directly, while 0 draws
 * a random value seeded by the parent's x + z, so a zombie at a given position always gets the
 * same look.
 */
using UnityEngine;

public class zombieTex : MonoBehaviour {

	public Texture zombie1, zombie2, zombie3, zombie4, zombie5;
	public float preassign;

	void Start () {
		Random.seed = Mathf.FloorToInt(transform.parent.position.x + transform.parent.position.z);
		var selectTex = Random.value;
		
		if(preassign == 1) renderer.material.mainTexture = zombie1;
		if(preassign == 2) renderer.material.mainTexture = zombie2;
		if(preassign == 3) renderer.material.mainTexture = zombie3;
		if(preassign == 4) renderer.material.mainTexture = zombie4;
		if(preassign == 5) renderer.material.mainTexture = zombie5;
		
		if(preassign == 0) {
			// Random.value lies in 0 to 1 inclusive and is split into five bands of 0.2; e.g. 0.55
			// selects zombie3.
			if (selectTex >= 0 && selectTex <= 0.2f) renderer.material.mainTexture = zombie1;
			if (selectTex > 0.2f && selectTex <= 0.4f) renderer.material.mainTexture = zombie2;
			if (selectTex > 0.4f && selectTex <= 0.6f) renderer.material.mainTexture = zombie3;
			if (selectTex > 0.6f && selectTex <= 0.8f) renderer.material.mainTexture = zombie4;
			if (selectTex > 0.8f && selectTex <= 1) renderer.material.mainTexture = zombie5;
		}
	}
}
