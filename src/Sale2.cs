/*
 * Binds a store item to its UI and starts a purchase. Start refreshes once a second from
 * PlayerPrefs: counted items show the amount stored under type in the nos text, and single items
 * turn their Toggle on while the product value is 0 or less. Buy writes the item into the sale_*
 * keys, copies its image to the dialog and only then calls Show, so the keys are already in place.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Sale2 : MonoBehaviour
{
    public float price;
    public string product;
    public string type;
    public string desc;
    public float nos;
    public bool single;
    public Transform dialog;
    public virtual IEnumerator Start()
    {
        while (true)
        {
            if (!single)
            {
                if (transform.Find("nos"))
                    ((Text)transform.Find("nos").GetComponent(typeof(Text))).text = Convert.ToString(PlayerPrefs.GetFloat(type));
            }
            else if (!(PlayerPrefs.GetFloat(product) <= 0))
                ((Toggle)transform.Find("Toggle").GetComponent(typeof(Toggle))).isOn = false;
            else
                ((Toggle)transform.Find("Toggle").GetComponent(typeof(Toggle))).isOn = true;
            yield return new WaitForSeconds(1f);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Buy()
    {
        PlayerPrefs.SetString("sale_product", product);
        PlayerPrefs.SetString("sale_type", type);
        PlayerPrefs.SetFloat("sale_price", price);
        PlayerPrefs.SetString("sale_desc", desc);
        PlayerPrefs.SetFloat("sale_nos", nos);
        // single is stored as 1 or 0 because PlayerPrefs has no bool type.
        if (single)
            PlayerPrefs.SetFloat("single", 1f);
        else
            PlayerPrefs.SetFloat("single", 0f);
        ((Image)dialog.FindChild("Image").GetComponent(typeof(Image))).sprite = ((Image)transform.FindChild("Image").GetComponent(typeof(Image))).sprite;
        ((PurchasePopup)dialog.GetComponent(typeof(PurchasePopup))).Show();
    }
}
