using System;
using UnityEngine;

[Serializable]
public class checkBullet : MonoBehaviour
{
    public GUIStyle myStyle;
    private GameObject gcamera;
    public virtual void Start()
    {
        gcamera = GameObject.FindWithTag("MainCamera");
    }

    public virtual void Update()
    {
        // Visible only at exactly 0 ammo. A missing key also reads as 0.
        if (PlayerPrefs.GetFloat("ammo") == 0)
            renderer.enabled = true;
        else
            renderer.enabled = false;
    }

    public virtual void OnGUI()
    {
        // The renderer's visibility doubles as the flag for showing the store button.
        if (renderer.enabled)
        {
            Vector3 screenPos = gcamera.camera.WorldToScreenPoint(transform.position);
            // Screen points count y from the bottom. GUI counts from the top.
            screenPos.y = Screen.height - screenPos.y;
            var size = Screen.width * 7 / 100;
            // Button is 3 sizes by 1, centred on the object, with size at 7% of width. For width
            // 1000 that is 210 by 70. Pressing it loads the "storev2" scene.
            if (GUI.Button(new Rect(screenPos.x - size / 2 * 3, screenPos.y - size / 2, size * 3, size), string.Empty, myStyle))
                Application.LoadLevel("storev2");
        }
    }
}
