/// <summary>
/// Goal kinds for in-level tasks, numbered from 1, so 0 matches no task type.
/// </summary>
public enum ETaskType
{
    EN_TOWER_OVER= 1,          //攻击力超过多少
    EN_TOWER_LESS,          //少于多少
    EN_ENEMY_NUM,              //击杀多少敌人
    EN_NATURE_NUM,             //自然累计死亡多少
    EN_MONEY_NUM,              //共计获得多少金币
    EN_WIN_SCENE,             //胜利
    EN_HIDDEN_TOWER,            //隐藏挑战 建造的塔
    EN_HIDDEN_GOODS,            //隐藏挑战 获得的物品  

}

public enum ETaskResult { EN_COMPLETE = 2 }
