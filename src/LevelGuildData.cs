/// <summary>
/// 教学关卡触发类型
/// </summary>
public enum GuideModelTriggerType
{
    /// <summary>
    /// 战斗界面-唐僧关卡
    /// </summary>
    MainScene_TSLevel = 1,
    /// <summary>
    /// 选择场景(战役/任务)-通过关卡
    /// </summary>
    SceneLevel_Complete = 2,
    /// <summary>
    /// 战斗结算-返回
    /// </summary>
    Settlement_Complete = 3,
    /// <summary>
    /// 战斗结算界面-唐僧关卡
    /// </summary>
    Settlement_TSLevel = 4,
    /// <summary>
    /// 战斗界面-获得能量
    /// </summary>
    Battle_GetEnergy = 5,
    /// <summary>
    ///选择防御塔-三选一
    /// </summary>
    SelectTower_Choice = 6,
    /// <summary>
    ///最后怪物来袭
    /// </summary>
    LastEnemy_Come = 7,
    /// <summary>
    ///关卡结算界面-关卡完成
    /// </summary>
    Level_Complete = 8,
    /// <summary>
    /// 选择关卡界面-选择关卡
    /// </summary>
    SceneLevel_Select = 9,
}

/// <summary>
/// 教学节点类型
/// </summary>
public enum GuideNodeType
{
    /// <summary>
    /// 空
    /// </summary>
    None = 0,
    /// <summary>
    /// 提示类型
    /// </summary>
    Prompt = 1,
    /// <summary>
    /// 操作类型
    /// </summary>
    Operation = 2,
}
/// <summary>
/// 教学节点框类型
/// </summary>
public enum GuideNodeFrameType
{
    /// <summary>
    /// 空
    /// </summary>
    None = 0,
    /// <summary>
    /// 提示框
    /// </summary>
    PromptDialog = 1,
    /// <summary>
    /// 操作框
    /// </summary>
    OperationDialog = 2,
    /// <summary>
    /// 提示框（下一步）
    /// </summary>
    PromptDialog_Next = 3,
    /// <summary>
    /// 操作框（下一步）
    /// </summary>
    OperationDialog_Next = 4,
}
/// <summary>
/// 教学节点框位置
/// </summary>
public enum GuideNodeFramePosition
{
    /// <summary>
    /// 空
    /// </summary>
    None = 0,
    /// <summary>
    /// 左边
    /// </summary>
    Left = 1,
    /// <summary>
    /// 右边
    /// </summary>
    Right = 2,
}
