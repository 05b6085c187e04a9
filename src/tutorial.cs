/*
 * Draws a skip button and five tutorial buttons with IMGUI. Each tutorial button sets tutPos, a
 * target height for the child named Tutorial, and plays that child's audio. Update copies tutPos
 * into the child's local y every frame, so the panel jumps to the chosen section. Start reads the
 * volume_off preference to mute or unmute the listener, and it adds a line renderer whose points
 * Update recomputes each frame. The skip button leaves for the select scene through the loading
 * scene.
 */
using UnityEngine;

public class tutorial : MonoBehaviour {
	public Color StartColor = Color.yellow;
	public Color EndColor = Color.red;
	public int lengthOfLineRenderer = 20;
	public Texture texButtSkip;
	public Texture texTutor1;
	public Texture texTutor2;
	public Texture texTutor3;
	public Texture texTutor4;
	public Texture texTutor5;
	public GUIStyle myStyle;

	/// <summary>
	/// Starts at the child's current local y, so nothing moves until a button is pressed.
	/// </summary>
	public float tutPos;

	void Start() {
		LineRenderer lineRenderer = gameObject.AddComponent(typeof(LineRenderer)) as LineRenderer;
		lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
		lineRenderer.SetColors(StartColor, EndColor);
		lineRenderer.SetWidth(0.2f, 0.2f);
		lineRenderer.SetVertexCount(lengthOfLineRenderer);
		
		// A child named Tutorial must exist; transform.Find returns null otherwise and the
		// property access throws.
		tutPos = transform.Find("Tutorial").localPosition.y;
		
		// A volume_off of 0 means sound on, and GetInt also returns 0 when the key was never
		// saved; any other value pauses and silences the listener.
		if ( PlayerPrefs.GetInt("volume_off") == 0 ) {
			AudioListener.pause = false;
			AudioListener.volume = 1;
		} else {
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}

		lineRenderer.enabled = false;
	}

	void OnGUI() {
		// The skip button is 7% of screen width high and three times that wide, anchored to the
		// bottom-right corner; e.g. a width of 1280 gives a 268.8 by 89.6 rect.
		float buttSize = Screen.width * 0.07f;
		GUI.DrawTexture(new Rect(Screen.width - buttSize * 3, Screen.height - buttSize, buttSize * 3, buttSize),texButtSkip, ScaleMode.StretchToFill, true, 0.0f);	
		
		// The empty text and myStyle keep the button itself invisible, so only the texture drawn
		// underneath shows while the button still takes the click.
		if (GUI.Button(new Rect(Screen.width - buttSize * 3, Screen.height - buttSize, buttSize * 3, buttSize), string.Empty, myStyle)) {
			gotoLevel(2);
		}

		// Tutorial buttons are 9% of width high and four heights wide, centred at 10%, 25%, 40%,
		// 55% and 70% of screen height; starting 3.5 heights from the right edge, each overhangs
		// that edge by half a height.
		buttSize = Screen.width * 0.09f;
		GUI.DrawTexture(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.1f - buttSize/2, buttSize * 4, buttSize),texTutor1, ScaleMode.StretchToFill, true, 0.0f);	

		if (GUI.Button(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.1f - buttSize/2, buttSize * 4, buttSize), string.Empty, myStyle)) {
			// Each button maps to a fixed local y for the Tutorial child: -10.9, -1.2, 8.3, 18 and
			// 27.6 in order.
			tutPos = -10.9f;
			transform.Find("Tutorial").audio.Play();
		}

		GUI.DrawTexture(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.25f - buttSize/2, buttSize * 4, buttSize),texTutor2, ScaleMode.StretchToFill, true, 0.0f);	
		
		if (GUI.Button(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.25f - buttSize/2, buttSize * 4, buttSize), string.Empty, myStyle)) {
			tutPos = -1.2f;
			transform.Find("Tutorial").audio.Play();
		}

		GUI.DrawTexture(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.4f - buttSize/2, buttSize * 4, buttSize),texTutor3, ScaleMode.StretchToFill, true, 0.0f);	

		if (GUI.Button(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.4f - buttSize/2, buttSize * 4, buttSize), string.Empty, myStyle)) {
			tutPos = 8.3f;
			transform.Find("Tutorial").audio.Play();
		}

		GUI.DrawTexture(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.55f - buttSize/2, buttSize * 4, buttSize),texTutor4, ScaleMode.StretchToFill, true, 0.0f);	

		if (GUI.Button(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.55f - buttSize/2, buttSize * 4, buttSize), string.Empty, myStyle)) {
			tutPos = 18;
			transform.Find("Tutorial").audio.Play();
		}

		GUI.DrawTexture(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.7f - buttSize/2, buttSize * 4, buttSize),texTutor5, ScaleMode.StretchToFill, true, 0.0f);	

		if (GUI.Button(new Rect(Screen.width - buttSize * 3.5f, Screen.height * 0.7f - buttSize/2, buttSize * 4, buttSize), string.Empty, myStyle)) {
			tutPos = 27.6f;
			transform.Find("Tutorial").audio.Play();
		}

	}

	void Update() {
		LineRenderer lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
		for (int i = 0; i < lengthOfLineRenderer; i++) {
			// Point i sits at height 0.5 + 0.2·i, with x swaying as half the sine of i plus time,
			// shifted right by 2.5; e.g. i = 0 at time 0 gives (2.5, 0.5, 0).
			Vector3 pos = new Vector3(Mathf.Sin(i + Time.time) / 2, i * 0.2f + 0.5f, 0);
			pos.x = pos.x + 2.5f;
			lineRenderer.SetPosition(i, pos);
		}

		// localPosition returns a struct copy, so it is changed and written back as a whole.
		Vector3 tutorialPos = transform.Find("Tutorial").localPosition;
		tutorialPos.y = tutPos;
		transform.Find("Tutorial").localPosition = tutorialPos;
	}

	/// <summary>
	/// Stores select as the scene to open next and routes through the loading scene.
	/// </summary>
	public void gotoLevel(int page) {
		PlayerPrefs.SetString("scene", "select");
		Application.LoadLevel("loading");
	}
}
