/*
 * Callbacks receiving the manager of a chosen skill or skill item.
 */
using UnityEngine;

public interface ISkillChoseInterface
{
    void ChoseSkillCallBack(CSystemGameSkillManager manager);
    void ChoseSkillItemCallBack(CSystemGameSkillItemManager manager);
}
