/*
 * Window categories; values are implicit, with EN_UI_Login at 0.
 */
using UnityEngine;

/// <summary>
/// UI窗口类型
/// </summary>
public enum EUIWindowType
{
    EN_UI_Login,
    EN_UI_World,
    EN_UI_Scene,
    EN_UI_Game,
    EN_UI_Other,
    EN_UI_Resources
}
