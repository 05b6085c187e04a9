// A stand-in for the Fortumo payment service, which can't be had here. It takes no payment: every
// request is answered unpaid (-1), unless a test's own call to SetPaid has set it to paid (3).
using UnityEngine;

public class Fortumo : MonoBehaviour {
	private bool paid;

	public void SetPaid(bool value){
		paid = value;
	}

	/// <summary>
	/// Answers the request of the cash pack on this object, if there is one.
	/// </summary>
	public void buy(){
		purchaseItem pack = (purchaseItem)GetComponent(typeof(purchaseItem));
		if(pack) PlayerPrefs.SetFloat(pack.type, paid ? 3 : -1);
		else Debug.Log("Fortumo stand-in: payment not taken");
	}

	public void FixedUpdate(){
		purchaseItem pack = (purchaseItem)GetComponent(typeof(purchaseItem));
		if(pack && PlayerPrefs.GetFloat(pack.type) == 1) buy();
	}
}
