/*
 * Creates a boss enemy, passing 1 as the base constructor's last argument and choosing
 * DownloadType 2 for TowerBoss templates and 1 for all others.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
    public class CBossAction : CEnemyAction
    {
        public CBossAction(CEnemyData data, int number, Vector3 position, bool isgetenergy, List<CScenePath> path, List<int> translist) : base(data,number,position,isgetenergy,path,translist,1)
        {
            if (data.templete_.EnemyType_ == EnemyType.TowerBoss)
            {
                DownloadType = 2;//电塔来源

            }
            else
            {
                DownloadType = 1;//文件来源;
            }
        }
    }
}
