/*
 * Sways its object about the up axis. Each FixedUpdate turns it 1 degree and counts up, and when
 * count passes 50 it reverses direction, so it swings back and forth through 51 degrees.
 */
using UnityEngine;

[System.Serializable]
public class light : MonoBehaviour {
    private bool toggle;
    private float count;

    public void FixedUpdate() {
        if (!toggle) {
            transform.Rotate(Vector3.up);
            count++;
            if (count > 50) {
                toggle = true;
                count = 0;
            }
        } else {
            transform.Rotate(Vector3.down);
            count++;
            if (count > 50) {
                toggle = false;
                count = 0;
            }
        }
    }
}
