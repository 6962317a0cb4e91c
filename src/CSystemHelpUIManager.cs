/*
 * Help window with six pages, indexed 0 to 5 in HelpIndex_. The left and right buttons or a
 * horizontal swipe change the index, and SetTag moves the tab marker and springs the page panel to
 * the matching offset. A swipe is read by storing the last drag delta and acting on it when the
 * press ends.
 */
using UnityEngine;

public class CSystemHelpUIManager : CBaseWindow {
    public GameObject LeftButton;
    public GameObject RightButton;
    public GameObject CloseButton;

    public UIPanel HelpPanel;
    public UIGrid HelpGrid;

    public UIGrid TagGrid;
    public GameObject Select;

    public GameObject SrollObj;

    /// <summary>
    /// Spring used to scroll the page panel; it is fetched or added in OnEnable because SetTag
    /// needs it.
    /// </summary>
    private SpringPanel Springpanel_;

    private int HelpIndex_;
    private Vector2 CurDragPos_ = Vector2.zero;

    public CSystemHelpUIManager() {
    }

    private void OnEnable() {
        UIEventListener.Get(SrollObj).onDrag += OnDragHandleEvent;
        UIEventListener.Get(SrollObj).onPress += OnPressHandleEvent;
        UIEventListener.Get(CloseButton).onPress += OnPressHandleEvent;
        UIEventListener.Get(LeftButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(RightButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;

        Springpanel_ = this.HelpPanel.gameObject.GetComponent<SpringPanel>();

        if (Springpanel_ == null) {
            Springpanel_ = this.HelpPanel.gameObject.AddComponent<SpringPanel>();
        }

        AnimationStart(true);
    }

    private void OnDisable() {
        UIEventListener.Get(SrollObj).onDrag -= OnDragHandleEvent;
        UIEventListener.Get(SrollObj).onPress -= OnPressHandleEvent;
        UIEventListener.Get(CloseButton).onPress -= OnPressHandleEvent;
        UIEventListener.Get(LeftButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(RightButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;
    }

    // Use this for initialization
    void Start() {
        // Draws the page panel one depth above the window's own panel.
        HelpPanel.depth = this.gameObject.GetComponent<UIPanel>().depth + 1;

        InitData();
    }

    /// <summary>
    /// 滑动时
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="pos"></param>
    void OnDragHandleEvent(GameObject obj, Vector2 pos) {
        // Only the last drag delta is kept, and its sign decides the page turn on release.
        CurDragPos_ = pos;
    }

    void OnPressHandleEvent(GameObject obj, bool press) {
        if (obj == this.SrollObj) {
            // 当手指抬起时
            if (!press) {
                // A press and release with no drag leaves the delta at zero, and no page turns.
                if (CurDragPos_ == Vector2.zero) {
                    return;
                }

                // Dragging left (negative x) moves to the next page and dragging right to the
                // previous one; at page 5 a left swipe changes nothing.
                if (CurDragPos_.x < 0) {
                    if (HelpIndex_ < 5) {
                        HelpIndex_++;
                        SetTag();
                    }

                } else if (CurDragPos_.x > 0) {
                    if (HelpIndex_ > 0) {
                        HelpIndex_--;
                        SetTag();
                    }
                }

                // Reset so that a later tap without a drag is not read as a swipe.
                CurDragPos_ = Vector2.zero;
            }
            return;
        }

        if (obj == this.CloseButton) {
            if (press) {
                this.CloseButton.transform.localScale = Vector3.one * 1.1f;
            } else {
                this.CloseButton.transform.localScale = Vector3.one;
            }
            return;
        }
    }

    void OnButtonClickCallBack(GameObject obj) {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");

        if (obj == this.LeftButton) {
            if (HelpIndex_ > 0) {
                HelpIndex_--;
                SetTag();
            }
            return;
        }

        if (obj == this.RightButton) {
            if (HelpIndex_ < 5) {
                HelpIndex_++;
                SetTag();
            }
            return;
        }

        if (obj == this.CloseButton) {
            TweenEnd();

            return;
        }

        if (obj == this.SrollObj) {
            return;
        }
    }

    public override void OnTweenEndCallBack() {
        base.OnTweenEndCallBack();

        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_HELP_PANEL, true);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    void InitData() {
        HelpIndex_ = 0;
        SetTag();
    }

    /// <summary>
    /// 设置页签
    /// </summary>
    void SetTag() {
        // Marker x is the tag grid's x plus index times cell width; with a cell width of 100 and
        // index 2 it sits 200 to the right of the grid.
        Select.transform.localPosition = new Vector3(this.TagGrid.transform.localPosition.x + HelpIndex_ * this.TagGrid.cellWidth, 0, 0);

        // The target is negative so that content slides left; page 2 with a cell width of 500
        // moves the panel to x -1000.
        Springpanel_.target = new Vector3(-HelpIndex_ * this.HelpGrid.cellWidth, 0, 0);
        Springpanel_.enabled = true;

        // Arrows hide at the ends, matching the bounds 0 and 5 checked in the handlers.
        if (HelpIndex_ == 0) {
            LeftButton.SetActive(false);
        } else {
            LeftButton.SetActive(true);
        }

        if (HelpIndex_ == 5) {
            RightButton.SetActive(false);
        } else {
            RightButton.SetActive(true);
        }
    }
}
