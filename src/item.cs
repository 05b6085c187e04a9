/*
 * Shows and spends a stock of one kind of item, named by type and kept as a float in PlayerPrefs
 * under that key. Start reads the count every 0.3 s and writes it onto the child named nos, as a
 * TextMesh or as a UI Text depending on isTextMesh, so a change made by OnClick or by anything
 * else shows within that time. OnClick reports through the show coroutine of the object tagged
 * info. For health or smokebomb with a positive count, it also applies the item and takes one off
 * the count. gotoLevel marks the root's select as loading, then a second later records the stage
 * and loads a level by index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class item : MonoBehaviour {

    public string type;
    public bool isTextMesh;	
    private Transform myTransform;
    private GameObject gcamera;

    public IEnumerator Start() {
        
        gcamera = GameObject.FindWithTag("MainCamera");
        
        
        while (true)
        {
            // The key is read again on each pass, and a key never set reads as 0, which Unity's
            // PlayerPrefs gives as the default.
            if (isTextMesh) ((TextMesh)transform.Find("nos")
            .GetComponent(typeof(TextMesh))).text = 
               PlayerPrefs.GetFloat(type).ToString();
            else ((Text)transform.Find("nos")
            .GetComponent(typeof(Text))).text = 
               PlayerPrefs.GetFloat(type).ToString();
            yield return new WaitForSeconds(0.3F);
        }
    }

    public void OnClick() {
        var playerObject = GameObject.FindWithTag("Player");
        // The empty checks run before the spend branches below, so a click that spends the last
        // item (count 1 becomes 0) doesn't also show the empty message.
        if (type == "smokebomb" &&
            !(PlayerPrefs.GetFloat(type) > 0))
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("No Grenade"));
        if (type == "health" &&
            !(PlayerPrefs.GetFloat(type) > 0))
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("No Health Pack"));
        if (type == "clover") 
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("Auto Revive"));
        if (type == "kill") 
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("Auto License"));
        if (type == "health" && 
            PlayerPrefs.GetFloat(type) > 0) {
            player.health += 30;
            // Healing is capped: for example, 85 + 30 = 115 is cut back to 100.
            if (player.health > 100) player.health = 100;
            PlayerPrefs.SetFloat(type, PlayerPrefs.GetFloat(type) - 1);
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("+30% to Health"));
        }
        if (type == "smokebomb" && 
            PlayerPrefs.GetFloat(type) > 0) {
            var shot = Instantiate(Resources.Load ("SmokeBomb"), 
                transform.position, 
                transform.rotation) as GameObject;
            StartCoroutine(AnimateHand());
            Physics.IgnoreCollision(shot.collider, playerObject.collider);
            // The force acts in the shot's own frame, which starts with the item's rotation: 100
            // up and 500 forward.
            shot.rigidbody.AddRelativeForce(0, 100, 500);
            PlayerPrefs.SetFloat(type, PlayerPrefs.GetFloat(type) - 1);
            StartCoroutine(((info)GameObject.FindWithTag("info")
                .GetComponent(typeof(info))).show("Grenade -1"));
        }
    }

    public IEnumerator AnimateHand() {
        transform.root.Find("Weapon/m4a1/Plane01")
            .renderer.enabled=false;
        yield return new WaitForSeconds(1);
        transform.root.Find("Weapon/m4a1/Plane01")
            .renderer.enabled=true;
    }
    public IEnumerator gotoLevel(int level) {
        ((select)transform.root
        .GetComponent(typeof(select))).loading = true;
        yield return new WaitForSeconds(1);
        PlayerPrefs.SetFloat("stage",level);
        // Build indices are offset by 4: level 2 stores stage 2 and loads build index 6.
        Application.LoadLevel(level+4);
    }

}
