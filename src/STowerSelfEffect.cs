/// <summary>
/// 防御塔随时间发生改变的效果
/// </summary>
public class STowerSelfEffect
{
    /// <summary>
    /// 触发时间
    /// </summary>
    public float delayTime;
    /// <summary>
    /// 触发时的效果值
    /// </summary>
    public float effectValue;
}
