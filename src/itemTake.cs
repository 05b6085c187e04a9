/*
 * A pickup that acts once the Player comes within 5 units. It adds amount (1 unless set) to the
 * credit key in PlayerPrefs and to the credit of the GameController's GameState, plays its sound
 * and hides itself and its sibling Cube. A second later it destroys its parent. Every frame it
 * also places itself 1.2 units above that Cube.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class itemTake : MonoBehaviour {
    public float amount;
    public bool taken;

    public itemTake() {
        amount = 1;
    }

    public void Update() {
        var player = GameObject.FindWithTag("Player");
        var dist = Vector3.Distance(player.transform.position, 
            transform.position);
        if (dist < 5 && !taken) {
            // taken is set before Hit starts, so the pickup pays only once, even though Update
            // keeps running during Hit's one-second wait.
            taken = true;
            StartCoroutine(Hit());
        }
        var pos = transform.position;
        var cubePos = transform.parent.Find("Cube").position;
        pos.y = cubePos.y + 1.2F;
        transform.position = pos;
        pos.x = cubePos.x;
        transform.position = pos;
        pos.z = cubePos.z;
        transform.position = pos;
    }

    public IEnumerator Hit() {
        StartCoroutine(((info)GameObject.FindWithTag("info")
        .GetComponent(typeof(info))).show("Receive $" + amount));
        PlayerPrefs.SetFloat("credit", PlayerPrefs.GetFloat("credit")+amount);
        var gc = GameObject.FindWithTag("GameController");
        ((GameState)gc.GetComponent(typeof(GameState))).credit = ((GameState)gc
        .GetComponent(typeof(GameState))).credit + amount;
        audio.Play();
        renderer.enabled = false;
        transform.parent.Find("Cube").renderer.enabled = false;
        yield return new WaitForSeconds(1);
        Destroy(transform.parent.gameObject);
    }

}
