/*
 * Shows one enemy's name and head icon in the illustrated list, and on click broadcasts the enemy
 * template together with this GameObject.
 */
using Calratec;
using System;
using UnityEngine;

public class CSystemIllustratedEnemyItem : MonoBehaviour
{
    public UISprite Head;
    public UILabel Name;
    private CEnemyTemplete EnemyTemplete;

    private void OnButtonClickCallBack(UnityEngine.GameObject obj)
    {
        if ((UnityEngine.Object) obj == base.gameObject)
        {
            Messenger.Broadcast<CEnemyTemplete, UnityEngine.GameObject>(EUIEventType.EN_UI_ILLUSTRATED_ENEMYINFO, this.EnemyTemplete, base.gameObject);
        }
    }

    private void OnEnable()
    {
        UIEventListener.Get(base.gameObject).onClick = (UIEventListener.VoidDelegate) Delegate.Combine(UIEventListener.Get(base.gameObject).onClick, new UIEventListener.VoidDelegate(this.OnButtonClickCallBack));
    }

    public void SetEnemyInfo(CEnemyTemplete enemy)
    {
        this.EnemyTemplete = enemy;
        this.Name.text = enemy.StrName_;
        if (enemy.EnemyType_ == EnemyType.TowerBoss)
        {
            // A tower boss uses its tower's goods icon.
            this.Head.spriteName = "texture_goods_" + enemy.TowerID_ + "_0";
        }
        else if (enemy.EnemyType_ == EnemyType.EnemyBoss)
        {
            // Boss and other enemy icons use the last two digits of ID_: ID 1203 selects
            // "texture_boss_3".
            this.Head.spriteName = "texture_boss_" + (enemy.ID_ % 100);
        }
        else if (enemy.EnemyType_ == EnemyType.Strong_Creeps)
        {
            this.Head.spriteName = "texture_enemy_" + (enemy.ID_ % 100);
        }
        else
        {
            this.Head.spriteName = "texture_enemy_" + (enemy.ID_ % 100);
        }
        // Resizes the sprite to the native size of the chosen image.
        this.Head.MakePixelPerfect();
    }
}
