/*
 * Slides this object's local position between three Inspector-set points (close, normal, far)
 * using an ease-in-out TweenPosition that lasts MenuGlobals.animationDuration. On the first Update
 * it snaps to farPosition and only then replays a move requested earlier, because each Move method
 * called before that point records the request instead of tweening. A move can also block the menu
 * buttons.
 */
using UnityEngine;

public class CameraTweener : MonoBehaviour {
    // hidden variables
    private Transform trans;
    /// <summary>
    /// Pending-request flags. They are only set while isInitialied is false, so after the first
    /// Update they are never set again.
    /// </summary>
    private bool isInitialied=false, toBeMovedToClose=false, toBeMovedToNormal=false, toBeMovedToFar=false;
	/// <summary>
	/// Delay and button-block choice for the queued move. A second early call overwrites the first
	/// call's values.
	/// </summary>
	private float _toBeDelay=0;
	private bool _toBeBlockButtons=false;
    // exposed variables
    public Vector3 closePosition = Vector3.zero, normalPosition = Vector3.zero, farPosition = Vector3.zero;
    
    void Start ()
    {
		trans = transform;
    }

    void Update()
    {
        if (!isInitialied)
        {
            trans.localPosition = farPosition;
            isInitialied = true;
            // Only one queued move is replayed, checked in the order close, normal, far. If
            // several were requested early, close wins over normal and normal wins over far.
            if (toBeMovedToClose)
            {
                MoveToClose(_toBeDelay, _toBeBlockButtons);
                toBeMovedToClose = false;
            }
            else if (toBeMovedToNormal)
            {
                MoveToNormal(_toBeDelay, _toBeBlockButtons);
                toBeMovedToNormal = false;
            }
            else if (toBeMovedToFar)
            {
                MoveToFar(_toBeDelay, _toBeBlockButtons);
                toBeMovedToFar = false;
            }
        }
    }

    public void MoveToClose(float delay, bool blockButtons)
    {
        if (!isInitialied)
        {
            toBeMovedToClose = true;
            _toBeDelay = delay;
            _toBeBlockButtons = blockButtons;
            return;
        }
        if (blockButtons)
            MenuGlobals.BlockButtons();
        TweenPosition tp = TweenPosition.Begin(gameObject, MenuGlobals.animationDuration, closePosition);
        tp.method = UITweener.Method.EaseInOut;
        tp.delay = delay;
        // The tween runs on unscaled time whenever Time.timeScale is 0.9 or below, so it still
        // animates in a paused game (timeScale 0). At the normal scale of 1 it follows game time.
        tp.ignoreTimeScale = (Time.timeScale > 0.9f ? false:true);
    }

    public void MoveToNormal(float delay, bool blockButtons)
    {
        if (!isInitialied)
        {
            toBeMovedToNormal = true;
            _toBeDelay = delay;
            _toBeBlockButtons = blockButtons;
            return;
        }
        if (blockButtons)
            MenuGlobals.BlockButtons();
        TweenPosition tp = TweenPosition.Begin(gameObject, MenuGlobals.animationDuration, normalPosition);
        tp.method = UITweener.Method.EaseInOut;
        tp.delay = delay;
        tp.ignoreTimeScale = (Time.timeScale > 0.9f ? false : true);
    }

    public void MoveToFar(float delay, bool blockButtons)
    {
        if (!isInitialied)
        {
            toBeMovedToFar = true;
            _toBeDelay = delay;
            _toBeBlockButtons = blockButtons;
            return;
        }
        if (blockButtons)
            MenuGlobals.BlockButtons();
        TweenPosition tp = TweenPosition.Begin(gameObject, MenuGlobals.animationDuration, farPosition);
        tp.method = UITweener.Method.EaseInOut;
        tp.delay = delay;
        tp.ignoreTimeScale = (Time.timeScale > 0.9f ? false : true);
    }
}
