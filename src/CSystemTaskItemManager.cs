/*
 * Renders one task row: SetInfo writes the description, reward, count and remaining time, then
 * picks the icon, the count title and which rows are visible by task type. SetIsCompleteOrFail
 * swaps the background sprite and shows one of three flags for states 0, 1 and 2. Some types hide
 * a row and shift another by a fixed offset; the shift is added to the current position, so each
 * call to SetInfo moves that row again.
 */
using UnityEngine;
using Calratec;

public class CSystemTaskItemManager : MonoBehaviour 
{
    /**标题背景 */
    public UISprite TitleBg;
    /**标题图标 */
    public UISprite TitleIconSp_;
    public GameObject Tasktype_nature;
    public GameObject Tasktype_notower;

    /**描述 */
    public UILabel DescLabel_;
    /**奖励钻头数量 */
    public UILabel GoldLabel_;
    /**相关物品标题 */
    public UILabel GoodsNumberTitle_;
    /**相关物品数量 */
    public UILabel GoodsNumberLabel_;
    /**时间数量 */
    public UILabel TimeLabel_;
    /**时间标题 */
    public UILabel TimeTitle_;

    /**完成标志 */
    public UISprite CompleteSp_;
    public GameObject WinFlag_;
    public GameObject FailFlag_;
    public GameObject NormalFlag_;

    /// <summary>
    /// 设置信息
    /// </summary>
    public void SetInfo( int index, ETaskType type, string desc, int gold, int number, int maxnumber,int maxid, float time)
    {
        // Both type markers are hidden first; only nature and hidden-tower tasks turn
        // Tasktype_nature back on, and only tower-less tasks turn on Tasktype_notower.
        Tasktype_nature.SetActive(false);
        Tasktype_notower.SetActive(false);
        DescLabel_.text = desc;
        GoldLabel_.text = gold.ToString();
        
        // Gold tasks show just the current amount, e.g. 350; every other type shows count over
        // target, e.g. 2/5.
        if (type == ETaskType.EN_MONEY_NUM)
        {
            GoodsNumberLabel_.text = number.ToString("0");
        }
        else
        {
            GoodsNumberLabel_.text = number + "/" + maxnumber;
        }
        // Clamps an expired deadline so the label reads 0 instead of a negative number; the "0"
        // format then rounds to whole seconds, e.g. 12.6 shows as 13.
        if (time < 0.0f)
        {
            time = 0.0f;
        }
        TimeLabel_.text = time.ToString("0");
		TimeTitle_.text = "时间:";
        switch (type)
        {
            case ETaskType.EN_ENEMY_NUM:
                TitleIconSp_.spriteName = "texture_scenetask_enemy";
                GoodsNumberTitle_.text = "妖怪:";
                // Kill tasks have no deadline, so the time row is hidden and the count row moved
                // down 20 units into its place.
                TimeTitle_.gameObject.transform.parent.gameObject.SetActive(false);
                GoodsNumberTitle_.gameObject.transform.parent.transform.localPosition += new Vector3(0.0f, -20.0f, 0.0f);
                break;
            case ETaskType.EN_HIDDEN_TOWER:
                // The icon sprite name is built from the item id in maxid, e.g. id 7 gives
                // texture_goods_7_0.
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                Tasktype_nature.SetActive(true);
                // When no tower template has this item id, a generic title is shown instead of the
                // tower's name.
                CTowerTemplete tower1 = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(maxid);
                if (tower1!= null)
                {
                    GoodsNumberTitle_.text = tower1.StrName_ + ":";
                }
                else
                {
                    GoodsNumberTitle_.text = "英雄:";
                }
                break;
            case ETaskType.EN_MONEY_NUM:
                GoodsNumberTitle_.text = "金钱:";
                TitleIconSp_.spriteName = "texture_scenetask_getgold";
                break;
            case ETaskType.EN_NATURE_NUM:
                // The title uses the configured nature name for the item id, or a generic label
                // when none is found.
                CNatureData naturedata= ISingleton<CNatureDataConfig>.Instance().GetNatureByItemID(maxid);
                if (naturedata != null)
                {
                    GoodsNumberTitle_.text = naturedata.Name_ + ":";
                }
                else
                {
                    GoodsNumberTitle_.text = "植物:";
                }
                TitleIconSp_.spriteName = "texture_scenetask_nature";
                Tasktype_nature.SetActive(true);
                break;
            case ETaskType.EN_TOWER_LESS:
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                CTowerTemplete tower4 = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(maxid);
                if (tower4 != null)
                {
                    GoodsNumberTitle_.text = tower4.StrName_ + ":";
                }
                else
                {
                    GoodsNumberTitle_.text =  "英雄:";
                }
                // As with kill tasks, the time row is hidden and the count row shifted down into
                // its place.
                TimeTitle_.gameObject.transform.parent.gameObject.SetActive(false);
                GoodsNumberTitle_.gameObject.transform.parent.transform.localPosition += new Vector3(0.0f, -20.0f, 0.0f);
        		Tasktype_notower.SetActive(true);
                break;
            case ETaskType.EN_TOWER_OVER:
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                CTowerTemplete tower5 = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(maxid);
                if (tower5 != null)
                {
                    GoodsNumberTitle_.text = tower5.StrName_ + ":";
                }
                else
                {
                    GoodsNumberTitle_.text = "英雄:";
                }
                    TimeTitle_.gameObject.transform.parent.gameObject.SetActive(false);
                    GoodsNumberTitle_.gameObject.transform.parent.transform.localPosition += new Vector3(0.0f, -20.0f, 0.0f);
                    break;
            case ETaskType.EN_WIN_SCENE:
                 // Win tasks have no count, so the count row is hidden and the time row moved up
                 // 10 units.
                 GoodsNumberTitle_.transform.gameObject.transform.parent.gameObject.SetActive(false);
                 TimeTitle_.gameObject.transform.parent.transform.localPosition += new Vector3(0.0f, +10.0f, 0.0f);
                 TitleIconSp_.spriteName = "texture_scenetask_time";
                break;
            case ETaskType.EN_HIDDEN_GOODS:
                // Hourglass tasks keep both the count and the time rows visible.
                TitleIconSp_.spriteName = "texture_scenetask_addtime";
                GoodsNumberTitle_.text = "沙漏:";
                break;
        }
    }
    /// <summary>
    /// 完成或失败标志
    /// </summary>
    public void SetIsCompleteOrFail(int flag)
    {
        // All three flags are cleared first so exactly one shows for 0, 1 or 2; any other value
        // leaves none visible and the background sprite unchanged.
        NormalFlag_.SetActive(false);
        WinFlag_.SetActive(false);
        FailFlag_.SetActive(false);
        switch (flag)
        {
            case 0:
                //未通过
                CompleteSp_.spriteName = "texture_task_fail_bg";
                FailFlag_.SetActive(true);
                break;
            case 1:
                //未知
                CompleteSp_.spriteName = "texture_task_normal_bg";
                NormalFlag_.SetActive(true);
                break;
            case 2:
                //通过
                CompleteSp_.spriteName = "texture_task_success_bg";
                WinFlag_.SetActive(true);
                break;
        }
    }

}
