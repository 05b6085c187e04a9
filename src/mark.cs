/*
 * Each fixed step turns the object to face the Player, then sets the x angle to 90 while keeping
 * the heading.
 */
using UnityEngine;

[System.Serializable]
public class mark : MonoBehaviour {
    public void Start() {
    }

    public void FixedUpdate() {
        var player = GameObject.FindWithTag("Player");
        transform.rotation = Quaternion.identity;
        transform.LookAt(player.transform);
        var e = transform.eulerAngles;
        e.x = 90; transform.eulerAngles = e;
    }
}
