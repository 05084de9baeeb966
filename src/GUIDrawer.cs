/*
 * Draws a full-screen texture tinted with a colour that fades from startColor to endColor over
 * duration seconds. It then destroys its GameObject one second after the fade ends.
 */
using UnityEngine;

public class GUIDrawer : MonoBehaviour {
	public Texture texture;
	public Color startColor = new Color(1,1,1,1);
	public Color endColor = new Color(1,1,1,0);
	public float duration = 3f;
	
	private float t = 0;

	private Color currentColor;

	private void Start() {
		currentColor = startColor;
		Destroy (this.gameObject, duration + 1f);
	}
	
	private void OnGUI () {
		GUI.depth = -1;
		GUI.color = currentColor;
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), texture);
	}
		
	private void Update () {
		t+= Time.deltaTime;				
		currentColor = Color.Lerp(startColor, endColor, t/duration);
	}
}
