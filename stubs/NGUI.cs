// Stand-in for the NGUI interface library: the widget, label, camera and tween members that the
// scripts call. Nothing is drawn.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour {}

public class UIWidget : MonoBehaviour {
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget {
	public string text = string.Empty;
	public Color color = Color.white;
}

public class UICamera : MonoBehaviour {
	public static Vector2 lastEventPosition;
	public static Camera currentCamera;
}

public class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseInOut }

	public Method method = Method.Linear;
	public float delay = 0f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	protected float elapsed = 0f;

	void Update() {
		if(elapsed > delay + duration) return;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float factor = Mathf.Clamp01((elapsed - delay) / duration);
		if(method == Method.EaseInOut) factor = factor * factor * (3f - 2f * factor);
		if(elapsed >= delay) OnUpdate(factor);
	}

	protected virtual void OnUpdate(float factor) {}
}

public class TweenPosition : UITweener {
	private Vector3 from, to;

	// Moves the object's localPosition from where it is to pos over duration seconds.
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition tp = go.GetComponent<TweenPosition>();
		if(tp == null) tp = go.AddComponent<TweenPosition>();
		tp.from = go.transform.localPosition;
		tp.to = pos;
		tp.duration = duration;
		tp.delay = 0f;
		tp.elapsed = 0f;
		return tp;
	}

	protected override void OnUpdate(float factor) {
		transform.localPosition = from + (to - from) * factor;
	}
}
