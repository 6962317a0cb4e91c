/*
 * A tower that hits one target with a continuous Shock buff and launches a separate skill shot.
 * AttackDamage chooses the normal or the skill path; each builds bullet data plus a Shock buff
 * from the template's value lists and hands a new bullet action to the shared object manager.
 * AttackSkill starts the skill, sets the layers and registers this tower with the manager as the
 * skill object. FristSkillDamage later resumes both before firing. OnCompleteSkill1 switches the
 * skill effect back off.
 */
using UnityEngine;
using Calratec;

namespace Calratec
{
public class CTieShanTowerAction : CTowerAction,AttackRuleInterface
{
	#region 構造拷貝解構

	public CTieShanTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2) : base(towerData, position, level, type)
	{
        // Sets the base's attack interface field to this object, so that field reaches the rule
        // methods below.
        AttackInterface_ = this;
    }

	#endregion 構造拷貝解構

	#region 繼承方法

	public override void Start()
	{
		base.Start ();
	}

	#endregion 繼承方法

  
	#region Tower事件

	public void OnKillEnemyHandleEvent()
	{
	}

	#endregion Tower事件
    
    public void AttackDamage(bool is_skill)
    {
        // A true flag fires the skill shot; false fires the normal shock bullet.
        if (is_skill)
        {
            FristSkillDamage();
        }
        else
        {
            NormalAttackDamange();
        }
    }

    //要做的行為放這
    public void StartAttackByRule()
    {
        //一般攻擊，是能量連射，但暫時全部做一顆
        StartAttack(0);

       
    }






    //Shock
    public void NormalAttackDamange()
    {
        CBulletData bulletData = new CBulletData();
        bulletData.HurtValue_ = AttackValue;
        bulletData.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * 2.13f;
        bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
        bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[6] * 2.13f;
        bulletData.FromAction_ = this;

        CBuffData buffData = new CBuffData();
        buffData.FromAction_ = this;
        buffData.Type_ = EBuffType.Continue;
        buffData.RangeType_ = EBuffRangeType.Single;
        buffData.BCKind_ = EBuffContinueKind.Shock;
        buffData.IsRate_ = false;
        // Buff duration grows linearly with level: with ValueList_[1]=0.5, ValueList_[2]=1 and
        // Level_=3 it is 0.5*3+1=2.5.
        buffData.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2];
        buffData.BuffValue_ = Data.GetTemplete().TowerAttackData_.ValueList_[0];
        bulletData.BuffData_ = buffData;
        // Range passed to the bullet, also linear in level and scaled like Range_ and Speed_: with
        // [4]=1, [5]=2 and Level_=2 it is (1*2+2)*2.13=8.52.
        float range = (Data.GetTemplete().TowerAttackData_.ValueList_[4] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[5]) * 2.13f;

        CTieShanBulletAction tower_action = new CTieShanBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", bulletData,
        BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, range);
        ISingleton<CObjectDataManager>.Instance().AddAction(tower_action);
    }

	public override void OnCompleteSkill1()
	{
        // Clears the skill effect before the base completion runs.
        OnSkill1Effect(false);
		base.OnCompleteSkill1();
	}

    private void FristSkillDamage()
    {
        // Pairs with ReadSkillToSetLayer and SetSkillObj in AttackSkill, so those must have run
        // first.
        ResumeLayer();
        ISingleton<CObjectDataManager>.Instance().ResumeSkill();

        CBulletData bulletData = new CBulletData();
        // The skill manager's float result is truncated to int, dropping any fraction.
        bulletData.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data.GetTemplete().SkillList_[0].ValueList[0],Data.GetTemplete().SkillList_[0].ValueList[9]);
        bulletData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
        bulletData.Range_ = Data.GetTemplete().SkillList_[0].ValueList[4] * 2.13f;
        bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
        // Speed is zero on the skill bullet, unlike the normal bullet.
        bulletData.Speed_ = 0;
        bulletData.FromAction_ = this;
        bulletData.IsSkill_ = bIsSkillAttack_;

        CBuffData buffData = new CBuffData();
        buffData.FromAction_ = this;
        buffData.Type_ = EBuffType.Continue;
        buffData.RangeType_ = EBuffRangeType.Single;
        buffData.BCKind_ = EBuffContinueKind.Shock;
        buffData.IsRate_ = false;
        buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[3];
        buffData.BuffValue_ = Data.GetTemplete().SkillList_[0].ValueList[2] * 2.13f;
        buffData.IsSKillBuff_ = bIsSkillAttack_;
        bulletData.BuffData_ = buffData;

        //技能射速至後方與左右位置
        float[] _target = new float[3];
        // The first two entries are fixed template values; the third scales with level, e.g.
        // [7]=1, [8]=2, Level_=3 gives 5.
        _target[0] = Data.GetTemplete().SkillList_[0].ValueList[5];
        _target[1] = Data.GetTemplete().SkillList_[0].ValueList[6];
        _target[2] = Data.GetTemplete().SkillList_[0].ValueList[7] * Level_+ Data.GetTemplete().SkillList_[0].ValueList[8];
        CTieShanSkillBulletAction tower_action = new CTieShanSkillBulletAction("prefab_Effect_TieShan_Skill1_Bullet", bulletData,
        BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, Obj.transform.position, _target);
        ISingleton<CObjectDataManager>.Instance().AddAction(tower_action);
    }

    public void AttackSkill()
    {
        StartSkill(0.5f);
        ReadSkillToSetLayer();
        // Makes this tower the manager's skill object until FristSkillDamage calls ResumeSkill.
        ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);

        OnSkill1Effect(true);

        //塔預備出槍
        PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_"+Level_, Obj.transform.position,
        new Vector3(0,0.5f,0),8f);
        towerAction_.OnSkill1(1);
    }
}
}
