// Working replacement for NGUI's event side (UIEventListener, UICamera, UIRoot, NGUITools, SpinWithMouse): clicks, presses and drags reach the delegates.
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    void Awake()
    {
        if (currentCamera == null)
        {
            currentCamera = GetComponent<Camera>();
        }
    }

    // True when the pointer is over a collider that belongs to a UI root.
    public static bool isOverUI
    {
        get
        {
            RaycastHit hit;
            if (currentCamera == null || !Physics.Raycast(currentCamera.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, currentCamera.cullingMask))
            {
                return false;
            }
            for (Transform t = hit.collider.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<UIRoot>() != null)
                {
                    return true;
                }
            }
            return false;
        }
    }

    // The event entry (the console calls it): sends OnClick/OnPress/OnDrag to an active object whose collider, if any, is enabled.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return;
        }
        Collider c = go.GetComponent<Collider>();
        if (c == null || c.enabled)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }
}

// Scales the UI so that one unit is one pixel of a screen manualHeight pixels high.
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    void Update()
    {
        float s = 2f / Math.Max(1, manualHeight);
        transform.localScale = new Vector3(s, s, s);
    }
}

public static class NGUITools
{
    // The first enabled camera, by depth, that draws the layer.
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera cam in Camera.allCameras)
        {
            if ((cam.cullingMask & (1 << layer)) != 0)
            {
                return cam;
            }
        }
        return null;
    }

    // Fits a box collider to the widgets of go (its own, or else those below it).
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }
        box.isTrigger = true;
        UIWidget own = go.GetComponent<UIWidget>();
        UIWidget[] widgets = own != null ? new UIWidget[] { own } : go.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            box.center = Vector3.zero;
            box.size = Vector3.zero;
            return box;
        }
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f), max = new Vector3(float.MinValue, float.MinValue, 0f);
        foreach (UIWidget w in widgets)
        {
            Vector3 p = Vector3.zero, s = new Vector3(w.width * 0.5f, w.height * 0.5f, 0f);
            for (Transform t = w.transform; t != go.transform && t != null; t = t.parent)
            {
                p = Vector3.Scale(p, t.localScale) + t.localPosition;
                s = Vector3.Scale(s, t.localScale);
            }
            min = Vector3.Min(min, p - s);
            max = Vector3.Max(max, p + s);
        }
        box.center = (min + max) * 0.5f;
        box.size = max - min;
        return box;
    }
}

// Dragging over the object turns its target (or itself) about the vertical axis.
public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        Transform t = target != null ? target : transform;
        t.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * t.localRotation;
    }
}
