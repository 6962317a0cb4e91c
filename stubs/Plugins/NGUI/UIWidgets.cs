// Working replacement for NGUI's widgets (UIRect, UIWidget, UISprite, UILabel, UITexture, UIPanel, UIButton, UIToggle, UISpriteAnimation): they hold and report their state.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    protected Color mColor = Color.white;
    protected int mDepth;
    protected int mWidth = 100;
    protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Math.Max(value, 2); }
    }

    public virtual int height
    {
        get { return mHeight; }
        set { mHeight = Math.Max(value, 2); }
    }

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    // Bottom-left, top-left, top-right, bottom-right, about a centre pivot.
    public Vector3[] worldCorners
    {
        get
        {
            float x = width * 0.5f, y = height * 0.5f;
            return new Vector3[] { transform.TransformPoint(new Vector3(-x, -y, 0f)), transform.TransformPoint(new Vector3(-x, y, 0f)), transform.TransformPoint(new Vector3(x, y, 0f)), transform.TransformPoint(new Vector3(x, -y, 0f)) };
        }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>
    /// Empty here; in NGUI it snaps the widget to whole pixels, and sprites and textures also take
    /// the size of their source image.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }
}

public class UIBasicSprite : UIWidget
{
    protected float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    protected string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UITexture : UIBasicSprite
{
    protected Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    protected string mText = "";
    protected int mFontSize = 16;
    protected Effect mEffectStyle;
    protected Color mEffectColor = Color.black;
    protected Vector2 mEffectDistance = Vector2.one;
    protected bool mApplyGradient;
    protected Overflow mOverflow;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
    public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
    public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }

    // ResizeHeight grows the label with its text: one line of mFontSize per wrapped line.
    public override int height
    {
        get
        {
            if (mOverflow != Overflow.ResizeHeight)
            {
                return mHeight;
            }
            // NGUI measures wrapped text with its font; this counts each character as mFontSize
            // wide: width 100 at size 16 fits 6 a line, so 13 characters take 3 lines, height 48.
            int perLine = Math.Max(1, mWidth / mFontSize), lines = 0;
            foreach (string line in mText.Split('\n'))
            {
                lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
            }
            return lines * mFontSize;
        }
        set { base.height = value; }
    }
}

public class UIPanel : UIRect
{
    protected int mDepth;
    protected float mAlpha = 1f;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// Empty here; NGUI's UIButton tints its target on hover and press and runs its onClick list.
/// </summary>
public class UIButton : MonoBehaviour
{
}

/// <summary>
/// Empty here, so no frames play; NGUI's version steps a sprite through its frames at a set rate.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
    static List<UIToggle> list = new List<UIToggle>();

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    protected bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (value == mIsActive)
            {
                return;
            }
            if (value && group != 0)
            {
                foreach (UIToggle t in list.ToArray())
                {
                    if (t != null && t != this && t.group == group)
                    {
                        t.value = false;
                    }
                }
            }
            mIsActive = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void OnClick()
    {
        if (enabled && (group == 0 || !mIsActive))
        {
            value = !mIsActive;
        }
    }
}
