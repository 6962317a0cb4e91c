/*
 * Game-log records of mails, level-ups, achievement counts, limited buys, digestion and evolution;
 * each ForTest fills a record from what happened.
 */
namespace Calratec
{
    /// <summary>
    /// Holds the id of one mail; ForTest copies only that id.
    /// </summary>
    public class CMailDataLog
    {
        public int Mail_id;
        public void ForTest(int mailid)
        {
            Mail_id = mailid;
        }
    }

    public class CLevelUpLog
    {
        public int Level_num;
        public int Point_num;
        public int baoshi;
        public int exp;
        /// <summary>
        /// Each parameter is stored in order: addlevel in Level_num, point_num in Point_num,
        /// i_baoshi in baoshi, i_exp in exp.
        /// </summary>
        public void ForTest(int addlevel, int point_num, int i_baoshi, int i_exp)
        {
            Level_num = addlevel;
            Point_num = point_num;
            baoshi = i_baoshi;
            exp = i_exp;
        }
    }

    public class CAchievementDetailLog
    {
        public int Detail_style;
        public int build_num;
        public int levelup_num;
        public int sell_num;
        public int skill_num;
        public int killmon_num;
        public int killboss_num;
        public int destory_num;
        public int SceneId;
        public int customs_star;
        public int extra_task;
        public int free_yuanbao;
        public int item_num;
        public int yuanbao;
        /// <summary>
        /// Only types 2, 3 and 4 keep num, in free_yuanbao, item_num and yuanbao. E.g. ForTest(3,
        /// 5) sets item_num to 5, and any other type stores only Detail_style.
        /// </summary>
        public void ForTest(int type, int num)
        {
            Detail_style = type;
            if (type == 2)
            {
                free_yuanbao = num;
            }
            else if (type == 3)
            {
                item_num = num;
            }
            else if (type == 4)
            {
                yuanbao = num;
            }
        }
        /// <summary>
        /// Copies the battle counters from data and leaves free_yuanbao, item_num and yuanbao as
        /// they were.
        /// </summary>
        public void ForTest(int type, CBattleData data)
        {
            Detail_style = type;
            build_num = data.build_num;
            levelup_num = data.levelup_num;
            sell_num = data.sell_num;
            skill_num = data.skill_num;
            killmon_num = data.killmon_num;
            killboss_num = data.killboss_num;
            destory_num = data.destory_num;
            SceneId = data.scene_id;
            customs_star = data.Achievement_customs_star;
            extra_task = data.Achievement_extra_task;
        }
    }

    public class CLimitBuyLog
    {
        public int item_id;
        public void ForTest(int id)
        {
            item_id = id;
        }
    }

    public class CDigestionLog
    {
        public int baoshi;
        public int exp;
        /// <summary>
        /// Stores i_baoshi in baoshi and i_exp in exp.
        /// </summary>
        public void ForTest(int i_baoshi, int i_exp)
        {
            baoshi = i_baoshi;
            exp = i_exp;
        }
    }

    public class CEvolutionLog
    {
        public int heroid;
        public int itemid;
        public int star;
        /// <summary>
        /// Stores i_heroid in heroid, i_itemid in itemid and i_star in star.
        /// </summary>
        public void ForTest(int i_heroid, int i_itemid, int i_star)
        {
            heroid = i_heroid;
            itemid = i_itemid;
            star = i_star;
        }
    }
}
