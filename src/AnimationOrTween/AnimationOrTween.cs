/*
 * Settings for NGUI animation and tween playback: the input event that starts it, the direction it
 * runs, and how inactive or finished objects are handled.
 */
namespace AnimationOrTween
{
    /// <summary>
    /// 触发动画或补间的事件
    /// </summary>
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    /// <summary>
    /// 播放方向
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// The sign gives the direction, and Toggle, at 0, gives none.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// 播放前对未激活对象的处理
    /// </summary>
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }

    /// <summary>
    /// 播放结束后是否隐藏对象
    /// </summary>
    public enum DisableCondition
    {
        /// <summary>
        /// This uses the same signs as Direction: -1 disables after reverse and 1 after forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
