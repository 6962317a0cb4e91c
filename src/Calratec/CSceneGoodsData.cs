/*
 * Scene pickup item whose ID selects its defaults. InitData fills Value, Range and prefab names
 * for ID 1 or 2 and leaves any other ID at the field initial values (0 and empty strings), so ID
 * must be set before InitData is called.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class CSceneGoodsData
    {
        // Id_
        public int ID = 0;

        // Value_
        public int Value = 0;

        // Resource_
        public string ResourcePrefab_ = string.Empty;

        // SkillAttack_
        public string SkillAttackPrefab_ = string.Empty;

        // SkillHit_
        public string SkillHitPrefab_ = string.Empty;

        // SkillConti_
        public string SkillContiPrefab_ = string.Empty;
        // Range_ _
        public float Range = 0;

        public void InitData()
        {
            // There is no default branch, so an unknown ID leaves the data as it was.
            switch (ID)
            {
                //八卦炉时间物品
                case 1:
                    InitTimeData();
                    break;
                //炸弹物品
                case 2:
                    InitZhaDanData();
                    break;
            }
        }
        //初始化炸弹数据
        private void InitZhaDanData()
        {
            // ID 2 sets Value, Range and two prefab names; the hit and continuous skill prefabs
            // stay empty.
            Value = 10000;
            Range = 3;
            ResourcePrefab_ = "prefab_goods_ZhaDan";
            SkillAttackPrefab_ = "prefab_Effect_Bomb_explode";
        }

        //初始化加时数据
        private void InitTimeData()
        {
            // ID 1 sets only Value and the resource prefab, so Range stays 0.
            Value = 5;
            ResourcePrefab_ = "prefab_goods_Time";
        }
    }
}
