/*
 * Applies timed effects to the single tower held in towerAction. While enabled, it listens for
 * enemy skill broadcasts and keeps only those aimed at its own tower. For a continuous
 * DestroyTower buff, it disables the tower's attack for the buff's duration, unless a buff of the
 * same kind is already active in BuffList. The public methods apply temporary changes (an attack
 * boost, a toggle of bIsAttackStrike, a scale pulse and a delayed effect), each through a named
 * coroutine that is stopped before it restarts, so a new call replaces a pending one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;

public class CTowerSkillManager : MonoBehaviour
{
    /// <summary>
    /// Holds the damages whose DestroyTower timers are still running; ContinueBuff checks this
    /// list.
    /// </summary>
    private List<SBattleDamage> BuffList = new List<SBattleDamage>();

    /// <summary>
    /// Must be assigned before any event or method call arrives, because every handler dereferences
    /// it.
    /// </summary>
    public Calratec.CTowerAction towerAction;

    void OnEnable()
    {
        // Adding the listener in OnEnable and removing it in OnDisable ties the subscription to
        // the component's enabled state.
        Messenger.AddListener<SBattleDamage>(OnGetEnemyDamage, EEnemyEventType.EN_ENEMY_SKILL_TO_TOWER_BUFF);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<SBattleDamage>(OnGetEnemyDamage, EEnemyEventType.EN_ENEMY_SKILL_TO_TOWER_BUFF);
    }

    void OnGetEnemyDamage(SBattleDamage battleDamage)
    {
        // Every manager receives every broadcast; this reference check keeps only damage aimed at
        // this tower.
        if (battleDamage.ToAction != towerAction)
            return;
        OnReceiveBuff(towerAction, battleDamage);
    }

    //接收到debuff
    public void OnReceiveBuff(CTowerAction towerAction, SBattleDamage battleDamage)
    {
        switch (battleDamage.Buff.Type_)
        {
            case EBuffType.Normal:
                NormalBuff(towerAction, battleDamage);
                break;
            //持续性BUFF
            case EBuffType.Continue:
                // Continuous buffs run as coroutines because they span time. Buff types without a
                // case here do nothing.
                StartCoroutine(OnReceiveDelayBuff(battleDamage));
                break;
        }
    }

    IEnumerator OnReceiveDelayBuff(SBattleDamage battleDamage)
    {
        switch (battleDamage.Buff.BCKind_)
        {
            //销毁塔
            case EBuffContinueKind.DestroyTower:
                if (ContinueBuff(battleDamage))
                {
                    OnPlaySkillContiBuff(battleDamage.Buff);
                    // Yielding on the nested coroutine keeps this one alive until the buff's
                    // ContinueTime_ has passed.
                    yield return StartCoroutine("OnDestroyTowerAction", battleDamage);
                }
                break;
        }
        yield return null;
    }

    IEnumerator OnDestroyTowerAction(SBattleDamage damage)
    {
        // For ContinueTime_ seconds the damage sits in BuffList and attack stays disabled, so any
        // further buff of the same kind is refused during that window.
        BuffList.Add(damage);
        this.towerAction.DisableAttackBuff = true;
        yield return new WaitForSeconds(damage.Buff.ContinueTime_);
        BuffList.Remove(damage);
        this.towerAction.DisableAttackBuff = false;
    }

    void OnPlaySkillContiBuff(CBuffData Buff)
    {
        bool flag1 = false;
        bool flag2 = false;
        if (!towerAction.ExistEffect_.isExist(Buff.SkillContiPrefab_))
            flag1 = true;
        if (towerAction.ExistEffect_.isExist(Buff.SkillContiPrefab_) && Buff.SkillHitPrefab_.Equals(string.Empty))
            flag2 = true;
        // An effect is created when its prefab is not yet recorded in ExistEffect_, or when it is
        // recorded but the buff has no hit prefab; the prefab is then recorded.
        if (flag1 || flag2)
        {
            CBuffAction action = new CBuffAction(Buff.SkillContiPrefab_, Buff, this.towerAction.Obj, Buff.Offset, Buff.Angle);
            towerAction.ExistEffect_.AddEffect(Buff.SkillContiPrefab_);
        }
    }

    //能否叠加,全局的BUFF和本地的BUFF冲突检查
    bool ContinueBuff(SBattleDamage battleDamage)
    {
        // Returns true when no active buff shares the new buff's BCKind_: the loop breaks at the
        // first clash and leaves index below Count. For example, with one DestroyTower active, a
        // second one stops at index 0 of Count 1 and is refused.
        if (BuffList.Count == 0)
            return true;
        int index = 0;
        for (int j = 0; j < BuffList.Count; j++)
        {
            if (NCoexistBuff(battleDamage.Buff, BuffList[j].Buff))
                break;
            index++;
        }
        if (index == BuffList.Count)
            return true;
        return false;
    }

    //不可共存(True:LBUFF可打断GBUFF)
    bool NCoexistBuff(CBuffData GBuff, CBuffData LBuff)
    {
        if (GBuff.BCKind_ == LBuff.BCKind_)
            return true;
        return false;
    }

    //可共存
    bool YCoexistBuff(CBuffData GBuff, CBuffData LBuff)
    {
        return false;
    }

    void NormalBuff(CTowerAction towerAction, SBattleDamage battleDamage)
    {

    }


    public void AddTowerAttackEvent(STowerSelfEffect effect)
    {
        // StopCoroutine with a name stops only coroutines started with that same name, so the
        // StartCoroutine calls must keep the string form.
        StopCoroutine("AddTowerAttack");
        // The stopped coroutine never reaches its restore line, so resetting to the base value
        // first keeps a new boost from compounding on the old one.
        towerAction.AttackValue = towerAction.GetAttackValue();
        StartCoroutine("AddTowerAttack", effect);
    }

    IEnumerator AddTowerAttack(STowerSelfEffect effect)
    {
        // Example: a base of 200 with effectValue 0.5 adds 100 for 300 until delayTime passes. The
        // int cast truncates, so a base of 5 with 0.3 adds 1.
        towerAction.AttackValue += (int)(towerAction.AttackValue * effect.effectValue);
        yield return new WaitForSeconds(effect.delayTime);
        towerAction.AttackValue = towerAction.GetAttackValue();
    }

    public void ChangeTowerAttackModelEvent(float time)
    {
        StopCoroutine("ChangeTowerAttackModel");
        // Restarting cancels any pending flip, so only the last call's timer toggles
        // bIsAttackStrike, once, whatever its current value.
        StartCoroutine("ChangeTowerAttackModel", time);
    }

    IEnumerator ChangeTowerAttackModel(float time)
    {
        yield return new WaitForSeconds(time);
        if (towerAction.bIsAttackStrike == true)
        {
            towerAction.bIsAttackStrike = false;
        }
        else
        {
            towerAction.bIsAttackStrike = true;
        }
    }

    public void AddTowerScaleEvent(STowerSelfEffect effect)
    {
        StopCoroutine("AddTowerScale");
        StartCoroutine("AddTowerScale", effect);
    }

    IEnumerator AddTowerScale(STowerSelfEffect effect)
    {
        // Grows from 1 to effectValue over 0.3 s, holds for delayTime, then shrinks back. A
        // restart cancels the pending shrink, and the new call's first tween starts again from
        // scale 1.
        AddToweenScale(towerAction.Obj, Vector3.one, Vector3.one * effect.effectValue, 0.3f, 0);
        yield return new WaitForSeconds(effect.delayTime);
        AddToweenScale(towerAction.Obj, Vector3.one * effect.effectValue, Vector3.one, 0.3f, 0);
    }

    public void OnSkillEffcetDelay(STowerSelfEffect effect)
    {
        StopCoroutine("SkillEffcetDelay");
        StartCoroutine("SkillEffcetDelay", effect);
    }

    IEnumerator SkillEffcetDelay(STowerSelfEffect effect)
    {

        yield return new WaitForSeconds(effect.delayTime);
        // effectValue is truncated to int to pick the effect, so 2.9 plays effect 2.
        towerAction.PlayEffect((int)effect.effectValue, false);
    }

    private TweenScale AddToweenScale(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.EaseOut, UITweener.Style style = UITweener.Style.Once)
    {
        if (obj != null)
        {
            // All existing TweenScale components are destroyed before a new one is added, so
            // earlier scale tweens are removed. Unlike CGlobleConfig's helper, the default easing
            // here is EaseOut.
            foreach (TweenScale oldTween in obj.GetComponents<TweenScale>())
                Destroy(oldTween);
            TweenScale tweenSacle = obj.AddComponent<TweenScale>();
            if (tweenSacle != null)
            {
                tweenSacle.from = from;
                tweenSacle.to = to;
                tweenSacle.method = method;
                tweenSacle.style = style;
                tweenSacle.duration = duration;
                tweenSacle.delay = delay;
                tweenSacle.enabled = true;
                return tweenSacle;
            }
        }
        return null;
    }

}
