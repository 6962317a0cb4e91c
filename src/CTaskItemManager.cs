/*
 * Fills one task row in a list. SetTaskInfo writes the description and switches between the
 * completed and uncompleted markers. The diamond reward is shown only while the task is
 * unfinished. The icon and the extra nature or tower marker depend on the task type. Both markers
 * are hidden first, so a reused row does not keep a marker from its previous task.
 */
using UnityEngine;
using Calratec;
public class CTaskItemManager : MonoBehaviour {
    public UISprite TaskIcon_;
    public GameObject task_nature;
    public GameObject task_tower;
    public UILabel Desc;
    public GameObject Complete;
    public GameObject UnComplete;
    public UILabel Diamond;
    public void SetTaskInfo(string desc, ETaskType type, int diamond, int maxid, bool iscomplete)
    {
        task_nature.SetActive(false);
        task_tower.SetActive(false);
        Desc.text = desc;
        if (!iscomplete)
        {
            Complete.SetActive(false);
            UnComplete.SetActive(true);
            // On completed tasks the label is left untouched and keeps whatever text it already
            // had.
            Diamond.text = diamond.ToString();
        }
        else
        {
            Complete.SetActive(true);
            UnComplete.SetActive(false);
        }
        switch (type)
        {
            case ETaskType.EN_ENEMY_NUM:
                TaskIcon_.spriteName = "texture_scenetask_enemy";
                break;
            case ETaskType.EN_HIDDEN_TOWER:
                // Tower-related types build the sprite name from maxid; for example, maxid 7 gives
                // "texture_goods_7_0".
                TaskIcon_.spriteName = "texture_goods_" + maxid + "_0";
                task_nature.SetActive(true);
                break;
            case ETaskType.EN_MONEY_NUM:
                TaskIcon_.spriteName = "texture_scenetask_getgold";
                break;
            case ETaskType.EN_NATURE_NUM:
                TaskIcon_.spriteName = "texture_scenetask_nature";
                task_nature.SetActive(true);
                break;
            case ETaskType.EN_TOWER_LESS:
                TaskIcon_.spriteName = "texture_goods_" + maxid + "_0";
                task_tower.SetActive(true);
                break;
            case ETaskType.EN_TOWER_OVER:
                TaskIcon_.spriteName = "texture_goods_" + maxid + "_0";
                break;
            case ETaskType.EN_WIN_SCENE:
                TaskIcon_.spriteName = "texture_scenetask_time";
                break;
                // Types not listed in this switch leave the previous sprite in place.
                case ETaskType.EN_HIDDEN_GOODS:
                TaskIcon_.spriteName = "texture_scenetask_addtime";
                break;
        }
    }
}
