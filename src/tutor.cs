/*
 * Draws a tapering yellow-to-red line from this object to endPosition. Start adds and styles a
 * LineRenderer. Update then sets the first two vertices to the two current positions each frame,
 * so the line follows both ends as they move.
 */
using UnityEngine;

public class tutor : MonoBehaviour {
	public Color StartColor = Color.yellow;
	public Color EndColor = Color.red;
	public int lengthOfLineRenderer = 2;
	public Transform endPosition;

	// Use this for initialization
	public virtual void Start() {
		LineRenderer lineRenderer = gameObject.AddComponent(typeof(LineRenderer)) as LineRenderer;
		// A new material instance with the additive particle shader is made for this line.
		lineRenderer.material = new Material (Shader.Find ("Particles/Additive"));
		lineRenderer.SetColors(StartColor, EndColor);
		lineRenderer.SetWidth(0.1f,0.05f);
		lineRenderer.SetVertexCount(lengthOfLineRenderer);
	}
	
	// Update is called once per frame
	public virtual void Update() {
		LineRenderer lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
		// Only vertices 0 and 1 are set, which covers the default length of 2.
		lineRenderer.SetPosition(0, transform.position);
		lineRenderer.SetPosition(1, endPosition.position);
	}
	
	// Required by UnityScript
	public virtual void Main() { }
}
