/*
 * A breakable crate. Break swaps it for a twelve-piece broken prefab that uses the same texture,
 * and may drop a money item whose odds and amount grow with the stored "treasure" and "stage"
 * values. It then turns off collisions and removes everything over about six seconds. Start caches
 * scene objects only in levels whose name contains "stage".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class crate : MonoBehaviour {
	private GameObject gc,gp,gcamera;
	private Texture texTagObject;
	private Transform cPos,pPos;
	public bool hit;

	public void  Start (){
		// Outside "stage" levels, the cached fields stay null.
		if(Application.loadedLevelName.Contains("stage")){
		gc = GameObject.FindWithTag ("GameController");
		gp = GameObject.FindWithTag("Player");
		gcamera = GameObject.FindWithTag("MainCamera");
		texTagObject = ((GameState)gc.GetComponent(typeof(GameState))).texTagObject;
		cPos = this.transform;
		pPos = gp.transform;
		}
	}

	public IEnumerator  Break (){
		// hit becomes true as soon as breaking starts, before any waits.
		hit = true;
		GameObject crateBreak =Instantiate(Resources.Load("CrateBreak"), transform.position, transform.rotation) as GameObject;

		crateBreak.transform.Find("Box01").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box02").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box03").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box04").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box05").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box06").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box07").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box08").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box09").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box10").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box11").renderer.material.mainTexture = this.renderer.material.mainTexture;
		crateBreak.transform.Find("Box12").renderer.material.mainTexture = this.renderer.material.mainTexture;

		// The broken prefab is placed one unit below the crate's position.
		Vector3 crateBreakPos = crateBreak.transform.position;
		crateBreakPos.y = crateBreakPos.y - 1 ;
		crateBreak.transform.position = crateBreakPos;

		this.renderer.enabled = false;
			// The seed is the whole number of seconds since startup.
			Random.seed = (int)Time.realtimeSinceStartup;

			// The drop chance works out to (50 + treasure/2)/100: treasure 0 gives 0.5, 50 gives
			// 0.75 and 100 gives 1.0.
			if(Random.value<(50+50*PlayerPrefs.GetFloat("treasure")/100)/100 ){

			// The amount uses two separate random draws: round(draw*10*stage + treasure*3*draw).
			// With stage 2 and a first draw of 0.5, plus treasure 10 and a second draw of 0.2, it
			// gives 10 + 6 = 16.
			GameObject itemMoney = Instantiate(Resources.Load("itemMoney"), transform.position, Quaternion.identity) as GameObject;




			 ((itemTake)itemMoney.transform.Find("Mark").GetComponent(typeof(itemTake))).amount =Mathf.Round(Random.value*10 * PlayerPrefs.GetFloat("stage") + PlayerPrefs.GetFloat("treasure")*3*Random.value);



			((TextMesh)itemMoney.transform.Find("Mark/nos").GetComponent(typeof(TextMesh))).text = string.Empty;

			}

			

			// Timeline: the crate's collider goes off after 1 s, the piece colliders after 3 s,
			// and everything is destroyed after 6 s.
			yield return new WaitForSeconds(1);
			this.collider.enabled = false;
			yield return new WaitForSeconds(2);

			crateBreak.transform.Find("Box01").collider.enabled = false;
			crateBreak.transform.Find("Box02").collider.enabled = false;
			crateBreak.transform.Find("Box03").collider.enabled = false;
			crateBreak.transform.Find("Box04").collider.enabled = false;
			crateBreak.transform.Find("Box05").collider.enabled = false;
			crateBreak.transform.Find("Box06").collider.enabled = false;
			crateBreak.transform.Find("Box07").collider.enabled = false;
			crateBreak.transform.Find("Box08").collider.enabled = false;
			crateBreak.transform.Find("Box09").collider.enabled = false;
			crateBreak.transform.Find("Box10").collider.enabled = false;
			crateBreak.transform.Find("Box11").collider.enabled = false;
			crateBreak.transform.Find("Box12").collider.enabled = false;
			yield return new WaitForSeconds(3);
			// Destroy takes effect at the end of the frame, so the Destroy calls that follow in
			// this same step still run.
			Destroy(this.gameObject);

			Destroy(crateBreak.transform.Find("Box01").gameObject);
			Destroy(crateBreak.transform.Find("Box02").gameObject);
			Destroy(crateBreak.transform.Find("Box03").gameObject);
			Destroy(crateBreak.transform.Find("Box04").gameObject);
			Destroy(crateBreak.transform.Find("Box05").gameObject);
			Destroy(crateBreak.transform.Find("Box06").gameObject);
			Destroy(crateBreak.transform.Find("Box07").gameObject);
			Destroy(crateBreak.transform.Find("Box08").gameObject);
			Destroy(crateBreak.transform.Find("Box09").gameObject);
			Destroy(crateBreak.transform.Find("Box10").gameObject);
			Destroy(crateBreak.transform.Find("Box11").gameObject);
			Destroy(crateBreak.transform.Find("Box12").gameObject);
			Destroy(crateBreak.gameObject);
	}
}
