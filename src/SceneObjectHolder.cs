using UnityEngine;

/// <summary>
/// Scene objects that the weather changes, set in the Inspector.
/// </summary>
public class SceneObjectHolder : SingleMonoBehaviour<SceneObjectHolder> {
	public GameObject skyCamera;
	public GameObject skyObject;
	public GameObject directionalLight;
	public GameObject lensFlare;
}
