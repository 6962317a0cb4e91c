/*
 * Events a tower raises: buffs given to other towers, attack data received, enemy and Nature
 * kills, and skill buffs. Values run from 0 in declaration order.
 */
using UnityEngine;

/////////////////////////////////////
// Tower	//////////////////////////
/////////////////////////////////////
public enum ETowerEventType
{
    EN_TOWER_GET_DAMAGEBUFF,        // add DamageBuff to other Tower
    EN_TOWER_GET_POWER,             // get TowerAttackData
    EN_TOWER_KILL_ENEMY,            // killing enemy on this Tower
    EN_TOWER_KILL_NATURE,           //kill Nature
    EN_TOWER_SKILL_BUFF,

}
