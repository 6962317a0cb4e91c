/*
 * Fills one medal-task row on the win settlement screen: the description, either a completed mark
 * or the diamond count still to be earned, and an icon picked by task type with an optional tower
 * or nature marker. Rows are reused, so both markers are reset at the start of every call.
 */
using UnityEngine;
using Calratec;

/// <summary>
/// 结算界面奖牌任务管理器
/// </summary>
public class CSystemSettleTaskManager : MonoBehaviour
{
    public UISprite TitleSp_;
    public GameObject Task_tower;
    public GameObject Task_nature;
    public UISprite CompleteSp_;
    public UILabel UnCompleteSp_;
    public UISprite TaskIconSp_;
    public UILabel Desc_;

    public void SetTaskInfo(string desc, ETaskType type, int diamond, int maxid, bool iscomplete)
    {
        Task_nature.SetActive(false);
        Task_tower.SetActive(false);
        //任务描述
        Desc_.text = desc;
        //是否完成
        if (iscomplete)
        {
            // The two states exclude each other: a completed task shows only the check sprite, and
            // an incomplete one shows only the label carrying the diamond value.
            CompleteSp_.gameObject.SetActive(true);
            UnCompleteSp_.gameObject.SetActive(false);
            CompleteSp_.spriteName = "texture_selecttower_completed";
        }
        else
        {
            CompleteSp_.gameObject.SetActive(false);
            UnCompleteSp_.gameObject.SetActive(true);
            UnCompleteSp_.text = diamond.ToString();
        }
        //设置任务icon
        switch (type)
        {
            // Icon names match those of the mini task row. The hidden-tower and tower-count types
            // build the name from maxid, so maxid 12 gives "texture_goods_12_0". A type not listed
            // keeps the previous icon.
            case ETaskType.EN_ENEMY_NUM://杀死敌人任务
                TaskIconSp_.spriteName = "texture_scenetask_enemy";
                break;
            case ETaskType.EN_HIDDEN_TOWER://收集隐藏塔
                //设置隐藏塔icon
                TaskIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                Task_nature.SetActive(true);
                break;
            case ETaskType.EN_MONEY_NUM://金币任务
                TaskIconSp_.spriteName = "texture_scenetask_getgold";
                break;
            case ETaskType.EN_NATURE_NUM://属性值任务只有类型任务进度
                TaskIconSp_.spriteName = "texture_scenetask_nature";
                Task_nature.SetActive(true);
                break;
            case ETaskType.EN_TOWER_LESS://拥有此类型防御塔数量少于手动放置的防御塔
                //设置属性icon
                TaskIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                Task_tower.SetActive(true);
                break;
            // Unlike the tower-less case, no marker is turned on here.
            case ETaskType.EN_TOWER_OVER://拥有此类型防御塔数量大于手动放置防御塔的
                //设置属性icon
                TaskIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                break;
            case ETaskType.EN_WIN_SCENE://在指定时间内通关
                TaskIconSp_.spriteName = "texture_scenetask_time";
                break;
            case ETaskType.EN_HIDDEN_GOODS:
                TaskIconSp_.spriteName = "texture_scenetask_addtime";//获取道具
                break;
        }
    }
}
