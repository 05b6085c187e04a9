/*
 * Cycles loading-screen tips on this object's TextMesh. It starts at a random tip from 0 to 8 and
 * moves to the next one every five seconds, forever.
 */
using UnityEngine;
using System.Collections;

public class TipsRotator :	MonoBehaviour {
	public virtual IEnumerator Start() {
		float point;
		// Rounding makes a whole number from 0 to 8, so the float equality tests below match
		// exactly. For example, 0.3 × 8 = 2.4 rounds to 2.
		point = Mathf.Round(Random.value*8);
		while(true){
			// Only one of these nine tests matches on each pass, and it sets the text for the
			// current index.
			if(point==0){(GetComponent(typeof(TextMesh)) as TextMesh).text="Tips : Don't kill but save them";}
			if(point==1){(GetComponent(typeof(TextMesh)) as TextMesh).text="Tips : Throw smoke bomb to blind zombie";}
			if(point==2){(GetComponent(typeof(TextMesh)) as TextMesh).text="Tips : Increase energy to push obstacle";}
			if(point==3){(GetComponent(typeof(TextMesh)) as TextMesh).text="Tips : Get enough bullet before start mission";}
			if(point==4){(GetComponent(typeof(TextMesh)) as TextMesh).text="Tips : Shoot boxes to retrieve cash";}
			if(point==5){(GetComponent(typeof(TextMesh)) as TextMesh).text="Tips : License-to-kill allow you to kill";}
			if(point==6){(GetComponent(typeof(TextMesh)) as TextMesh).text="Tips : Time inteference return your life";}
			if(point==7){(GetComponent(typeof(TextMesh)) as TextMesh).text="Tips : Level up cash to get more cash";}
			if(point==8){(GetComponent(typeof(TextMesh)) as TextMesh).text="Tips : Target mode gives smoother shooting";}
			// After tip 8 the index wraps to -1 and is then raised to 0, so all nine tips come round.
			if(point==8){
				point=-1;
			}
			point =point+1;
			// The index has already moved on, so the next tip appears after this five-second wait.
			yield return new WaitForSeconds(5);
		}
	}
	
	// Required by UnityScript
	public virtual void Main() { }
}
