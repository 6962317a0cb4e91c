/*
 * Fills one shop lottery result slot: the head sprite comes from the tower template ID, and the
 * draw type picks the look. Hero and debris results show the debris icon and count on the plain
 * background; any other type hides them and shows the effect.
 */
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using UnityEngine;

public class CSystemShopFoodItem : MonoBehaviour
{
    public UISprite HeadSprite;
    public UISprite BgSprite;
    public GameObject  DebrisSprite;
    public UILabel     DebrisNumber;
    public GameObject Effect;
    public ParticleSystem EffectBg;

  


    public void InitData(LotteryTower lotteryData , float delayTime)
    {
        HeadSprite.spriteName = "texture_goods_"+lotteryData.towerData.templeteID+"_0";
        if (lotteryData.type == ShopLuckDraw.GetHero || lotteryData.type == ShopLuckDraw.GetDebris)
        {
            DebrisSprite.SetActive(true);
            DebrisNumber.gameObject.SetActive(true);
            DebrisNumber.text = lotteryData.number.ToString();
            Effect.SetActive(false);
            BgSprite.spriteName = "texture_goods_bg";
            BgSprite.MakePixelPerfect();
        }
        else
        {
            DebrisSprite.SetActive(false);
            DebrisNumber.gameObject.SetActive(false);
            Effect.SetActive(true);
            // delayTime postpones only the background particles, not the effect object's
            // activation.
            EffectBg.startDelay = delayTime;
          
            BgSprite.spriteName = "texture_goods_SpecialDebrisBar";
            BgSprite.MakePixelPerfect();
        }
   
    }


}
