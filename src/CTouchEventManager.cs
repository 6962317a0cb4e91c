/*
 * Polls Unity input once per frame and republishes it through Messenger as touch events that carry
 * a screen position. On iOS and Android it reads only the first touch (index 0) and maps its phase
 * to a begin, stay or end event. On every other platform the left mouse button drives the same
 * three events, and bIsTouchBegin marks presses so that right-button drags and the first held
 * frame of a left press are handled specially. Update calls begin, stay and end in that order;
 * Update does not call TouchPinch or TouchMoved, so they emit only if another component calls them
 * each frame.
 */
using UnityEngine;

public class CTouchEventManager : MonoBehaviour
{
    /// <summary>
    /// Finger distance from the previous pinch sample; it is never reset, so the first delta of a
    /// new pinch is measured against the last distance of the previous one, or against 0 before any
    /// pinch.
    /// </summary>
    float lastdistance;
    float curdistance;
    /// <summary>
    /// Used only on desktop: a left or right press sets it, a left or right release clears it, and
    /// TouchMoved clears it on the first held-left frame so that frame sends no move.
    /// </summary>
    bool bIsTouchBegin;
    void Update()
    {
        // Set again every frame so touch handling stays on a single finger.
        Input.multiTouchEnabled = false;
        TouchBegin();
        Touching();
        TouchEnd();
    }

    public void TouchBegin()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Messenger.Broadcast<Vector3>(ESystemEventType.EN_TOUCH_EVENT_BEGIN, new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                // On the press frame Touching also sees the button held, so one left click yields
                // a begin and then a stay in the same frame.
                Messenger.Broadcast<Vector3>(ESystemEventType.EN_TOUCH_EVENT_BEGIN, Input.mousePosition);
                bIsTouchBegin = true;
            }
            // The right button only sets the flag and sends no begin event, but its release still
            // sends an end.
            if (Input.GetMouseButtonDown(1))
            {
                bIsTouchBegin = true;
            }
        }
    }

    public void TouchEnd()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    Messenger.Broadcast<Vector3>(ESystemEventType.EN_TOUCH_EVENT_END, new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
            {
                Messenger.Broadcast<Vector3>(ESystemEventType.EN_TOUCH_EVENT_END, Input.mousePosition);
                bIsTouchBegin = false;
            }
        }
    }

    public void Touching()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                // A touch in the Canceled phase matches none of the begin, stay or end checks and
                // produces no event.
                if (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Messenger.Broadcast<Vector3>(ESystemEventType.EN_TOUCH_EVENT_STAY, new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
                }
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                Messenger.Broadcast<Vector3>(ESystemEventType.EN_TOUCH_EVENT_STAY, Input.mousePosition);
            }
        }
    }

    public void TouchPinch()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    // The delta is the current distance minus the previous one: fingers 150 px
                    // apart and then 180 px apart give +30 (spreading), and 180 then 150 give -30.
                    curdistance = Mathf.Abs((Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position)));
                    Messenger.Broadcast<float>(ESystemEventType.EN_TOUCH_EVENT_PINCH, curdistance - lastdistance);
                    lastdistance = curdistance;
                }
            }
        }
        else
        {
            if (Input.GetAxis("Mouse ScrollWheel") != 0)
            {
                // On desktop the raw scroll-wheel axis value is sent in place of the pinch delta.
                Messenger.Broadcast<float>(ESystemEventType.EN_TOUCH_EVENT_PINCH, Input.GetAxis("Mouse ScrollWheel"));
            }
        }


    }

    public void TouchMoved()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // Exactly one touch is required, so a second finger stops move events.
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Messenger.Broadcast<Vector3>(ESystemEventType.EN_TOUCH_EVENT_MOVE, new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
                }
            }
        }
        else
        {
            if (Input.GetMouseButton(1) && bIsTouchBegin)
            {
                Messenger.Broadcast<Vector3>(ESystemEventType.EN_TOUCH_EVENT_MOVE, Input.mousePosition);
            }
            if (Input.GetMouseButton(0))
            {
                // The first frame of a held left press only clears the flag that TouchBegin set;
                // move events start on the frame after.
                if (bIsTouchBegin)
                {
                    bIsTouchBegin = false;
                }
                else
                {
                    Messenger.Broadcast<Vector3>(ESystemEventType.EN_TOUCH_EVENT_MOVE, Input.mousePosition);
                }
            }
        }
    }
}
