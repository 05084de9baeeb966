/*
 * Drag-steering widget. Pressing or dragging moves the thumb to the pointer and writes a handlebar
 * tilt into InputController, and FixedUpdate turns the widget by -15 degrees per unit of the
 * smoothed tilt.
 */
using UnityEngine;

public class UIHandlebar : UIWidgetContainer {
	// hidden variable
	private UIWidget uiWidget;
	private Transform trans;
	
	// public variable
	public Transform thumbParentTrans;
	public Transform thumbTrans;
	
	// private variable
	private bool initialized = false;

	void Start () {
		trans = transform;
		uiWidget = GetComponent<UIWidget>();
	}
	
	void FixedUpdate () {
		if(!initialized)
		{
			thumbParentTrans.position = trans.position;
			initialized = true;
		}
		
		trans.localRotation = Quaternion.Euler(0, 0, -InputController.Instance.tilt*15);
    }
	
	void OnPress(bool pressed){
        InputController.Instance.isHandlebarPressed = pressed;
        UpdateHandlebarTilt();
	}
	
	void OnDrag(Vector2 delta){
        UpdateHandlebarTilt();
	}

    void UpdateHandlebarTilt()
    {
        Vector2 pos = UICamera.lastEventPosition;
        pos.x = Mathf.Clamp01(pos.x / Screen.width);
        pos.y = Mathf.Clamp01(pos.y / Screen.height);

        thumbTrans.position = UICamera.currentCamera.ViewportToWorldPoint(pos);

        // The thumb's local x is capped at 0.4 of the width and then doubled, so full lock comes a
        // quarter width off centre. For example, width 400 and x 50 give 0.25, which becomes 0.5.
        float handlebarTilt = 2f * Mathf.Clamp(thumbTrans.localPosition.x, -uiWidget.width * 0.4f, uiWidget.width * 0.4f) / uiWidget.width;
        handlebarTilt = Mathf.Clamp(handlebarTilt * 2, -1, 1);

        InputController.Instance.handlebarTilt = handlebarTilt;
    }
}
