using Calratec;
/// <summary>
/// UI实体结构
/// </summary>
public class SUIRescourse
{
    /// <summary>
    /// 解析的窗口类型
    /// </summary>
    public EUIWindowType type;             
    /// <summary>
    /// 解析的窗口ID
    /// </summary>
    public EUIWindowID id;                
    /// <summary>
    /// 是否显示窗口
    /// </summary>
    public bool isShowWindow;              
    /// <summary>
    /// 添加显示窗口
    /// </summary>
    public bool isAddShowWindow;            
}
