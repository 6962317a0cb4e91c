/*
 * Keeps the prefab names of the UI panels as string constants, so callers refer to a panel through
 * one shared name instead of repeating the literal.
 */
using UnityEngine;

/// <summary>
/// Values follow the pattern "prefab_ui_" plus a panel name plus "_panel". Because they are const,
/// each value is copied into the using code at compile time, so changing one requires rebuilding
/// every assembly that references it.
/// </summary>
public class CResourcePath
{
    public const string UI_LOGIN_PANEL = "prefab_ui_login_panel";
    public const string UI_SETTING_PANEL = "prefab_ui_setting_panel";
    public const string UI_HELP_PANEL = "prefab_ui_help_panel";

    public const string UI_DOWNLOAD_PANEL = "prefab_ui_download_panel";
    public const string UI_UPDATE_PANEL = "prefab_ui_update_panel";
    public const string UI_WORLD_PANEL = "prefab_ui_world_panel";
    public const string UI_UI_ACHIEVEMENT_PANEL = "prefab_ui_achievement_panel";
    public const string UI_SHOP_PANEL = "prefab_ui_shop_panel";
    public const string UI_MAIL_PANEL = "prefab_ui_mail_panel";
    /// <summary>
    /// The mail detail panels are two separate prefabs, one for receiving and one for showing.
    /// </summary>
    public const string UI_MAIL_DETAILS_RECEVICE_PANEL = "prefab_ui_mail_details_recevice_panel";
    public const string UI_ILLUSTRATED_PANEL = "prefab_ui_illustrated_panel";
    public const string UI_DEBRISLIST_PANEL = "prefab_ui_debrislist_panel";
    public const string UI_DAYCHECK_PANEL = "prefab_ui_daycheck_panel";
    public const string UI_UI_DAYTASK_PANEL = "prefab_ui_daytask_panel";
    public const string UI_DEVELOP_PANEL = "prefab_ui_develop_panel";
    public const string UI_DEVELOP_UPGRADE_PANEL = "prefab_ui_develop_upgrade_panel";
    public const string UI_LATERDOWNLOAD_PANEL = "prefab_ui_laterdownload_panel";
    public const string UI_RECHARGE_PANEL = "prefab_ui_recharge_panel";
    public const string UI_NOVICESREWARD_PANEL = "prefab_ui_novicesreward_panel";
    /// <summary>
    /// Name and value differ here: UI_SCENE_PANEL holds "prefab_ui_scenelevel_panel".
    /// </summary>
    public const string UI_SCENE_PANEL = "prefab_ui_scenelevel_panel";


    public const string UI_SELECTTOWER_PANEL = "prefab_ui_selecttower_panel";
    public const string UI_EVERYDAYREWARD_PANEL = "prefab_ui_everydayreward_panel";
    public const string UI_GAME_PANEL = "prefab_ui_game_panel";
    public const string UI_WINSETTLE_PANEL = "prefab_ui_winsettle_panel";
    public const string UI_FAILSETTLE_PANEL = "prefab_ui_failsettle_panel";
    public const string UI_TASK_PANEL = "prefab_ui_task_panel";
    public const string UI_BOSSCOME_PANEL = "prefab_ui_bosscome_panel";
    public const string UI_BATTLESETTING_PANEL = "prefab_ui_battlesetting_panel";
    /// <summary>
    /// UI_NEW_ENMEY_PANEL holds "prefab_ui_newmonster_panel", so searching by the value will not
    /// reveal this constant's name.
    /// </summary>
    public const string UI_NEW_ENMEY_PANEL = "prefab_ui_newmonster_panel";
    public const string UI_DIALOG_PANEL = "prefab_ui_dialog_panel";
    public const string UI_GOODS_PANEL = "prefab_ui_goods_panel";
    public const string UI_GOODSLIST_PANEL = "prefab_ui_goodslist_panel";
    public const string UI_NEWBIEGUIDE_PANEL = "prefab_ui_newbieguide_panel";
	public const string UI_WAITING_PANEL = "prefab_ui_waiting_panel";
    public const string UI_MAIL_DETAILS_SHOW_PANEL = "prefab_ui_mail_details_show_panel";
    /// <summary>
    /// Both UI_GAME_UI constants drop "game" in their values, e.g. "prefab_ui_order_panel".
    /// </summary>
    public const string UI_GAME_UI_ORDER_PANEL = "prefab_ui_order_panel";
    public const string UI_GAME_UI_ENERGY_PANEL = "prefab_ui_energy_panel";
	public const string UI_LOADING_PANEL = "prefab_ui_loading_panel";
	public const string UI_PHONEBIND_PANEL = "prefab_ui_phonebind_panel";

    
    
}
