using UnityEngine;

/// <summary>
/// Base of the scene's managers. Instance is the scene's one T, found on first use and found again
/// once the old one is destroyed with its scene.
/// </summary>
public class SingleMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if(instance == null) {
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
