/*
 * Runs the main menu. Start copies the saved stage into rank, applies the saved mute choice and
 * starts a blink coroutine that shows the Start texture for 0.5 s, then hides it for 0.2 s. OnGUI
 * sizes everything as fractions of the screen width. The invisible Start button under that texture
 * resets player type and lives, stores intro as the scene and opens the loading level. A speaker
 * button toggles mute and saves the choice, and two more buttons open web pages.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class main : MonoBehaviour {
    public GUIStyle myStyle;
    public Texture texButtStart;
    public Texture texButtContinue;
    public Texture texSoundOn;	
    public Texture texSoundOff;	
    public Texture texFacebook;
    public Texture texMoreGames;
    private bool loading;
    private float rank;
    private bool blink;

    public void FixedUpdate() {
    }

    public void Start() {
        rank = PlayerPrefs.GetFloat("stage");
        PlayerPrefs.SetFloat("rank", rank);
        if (PlayerPrefs.GetInt("volume_off") == 0) {
            AudioListener.pause = false;
            AudioListener.volume = 1;
        } else {
            AudioListener.pause = true;
            AudioListener.volume = 0;
        }
        StartCoroutine(Blink());
    }

    public IEnumerator Blink() {
        while (true) {
            blink = true;
            yield return new WaitForSeconds(0.5F);
            blink = false;
            yield return new WaitForSeconds(0.2F);
        }
    }

    public void OnGUI()	{
        // This is integer arithmetic: at 800 wide, 800*7/100 = 56, so the Start area is 168 by 56,
        // with its left edge at 316 and its top at 85% of the screen height.
        var width = Screen.width*7/100;
        if (blink) 
            GUI.DrawTexture(new Rect(Screen.width*0.5F-width*1.5F,
                Screen.height*0.85F,width*3,width), 
                texButtStart, ScaleMode.StretchToFill, true, 10);
        // The button is drawn every frame, even while the texture blinks off, so a click works in
        // either phase.
        if (GUI.Button(new Rect(Screen.width*0.5F-width*1.5F,
            Screen.height*0.85F,width*3,width),string.Empty,myStyle)) {
            PlayerPrefs.SetFloat("Player_Type",0);
            PlayerPrefs.SetFloat("Player_Life",3);
            // The loading scene reads this key to choose which level to open.
            PlayerPrefs.SetString("scene","intro");
            Application.LoadLevel("loading");
        }
        width = Screen.width*10/100;
        if (!AudioListener.pause) {
            if (GUI.Button(new Rect(Screen.width-width*2.2F,
                Screen.height-width,width,width), texSoundOn, myStyle)) {
                AudioListener.pause = true;
                AudioListener.volume = 0;
                // Saved as 1 so that Start restores the muted state next time.
                PlayerPrefs.SetInt("volume_off", 1);	
            }
        } else 
            if (GUI.Button(new Rect(Screen.width-width*2.2F,
                Screen.height-width,width,width), texSoundOff, myStyle)) {
                AudioListener.pause = false;
                AudioListener.volume = 1;
                PlayerPrefs.SetInt("volume_off", 0);
            }
        width = Screen.width*10/100;
        if (GUI.Button(new Rect(Screen.width*0.893F,Screen.height-width,
            width,width), texFacebook, myStyle)) Application.OpenURL(
            					"http://www.facebook.com/SampleMaker");
        width = Screen.width*12/100;
        GUI.DrawTexture(new Rect(Screen.width - width*2,0,width*2.2F,width),
            texMoreGames, ScaleMode.StretchToFill, true, 10);
        if (GUI.Button(new Rect(Screen.width - width*2, 0, width*2.2F, width),
            string.Empty, myStyle)) Application.OpenURL(
                "http://www.moregames.example");
    }

}
