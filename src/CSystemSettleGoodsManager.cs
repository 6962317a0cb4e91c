/*
 * Fills one reward slot on the settlement screen from a goods entry, or blanks the slot when there
 * is nothing to show.
 */
using UnityEngine;
using Calratec;

public class CSystemSettleGoodsManager : MonoBehaviour
{
    public UISprite Bg;
    public UISprite Icon;
    public UILabel Number;
    public GameObject Flag;

    public void SetGoodsInfo(bool isGetInfo, CGoodsData goodsData)
    {
        // When isGetInfo is true, goodsData must be non-null. When it is false, goodsData is never
        // read, which is why callers pass null.
        if (isGetInfo)
        {
            //绑定UI
            Icon.gameObject.SetActive(true);
            Number.gameObject.SetActive(true);
            // Flag starts hidden and only tower chips turn it back on. Consumables and food use
            // the item ID as the icon name, with ID 101 taking a "_1" suffix. Towers and chips use
            // the template's Data_ with "_0". Any other type keeps whatever icon the slot already
            // had.
            Flag.SetActive(false);
            //设置道具图标、数量、背景
            if (goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_CONSUME || goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_FOOD)
            {
                if (goodsData.ID == 101)
                {
                    Icon.spriteName = "texture_goods_" + goodsData.ID + "_1";
                }
                else
                {
                    Icon.spriteName = "texture_goods_" + goodsData.ID;
                }
            }
            else if (goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER || goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
            {
                if (goodsData.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
                {
                    Flag.SetActive(true);
                }
                Icon.spriteName = "texture_goods_" + goodsData.GetTemplete().Data_ + "_0";
            }
            Number.text = goodsData.Number.ToString();
            // IDs below 400 get the plain frame; IDs of 400 and above get the highlighted bar.
            if (goodsData.ID < 400)
            {
                Bg.spriteName = "texture_common_figure_2";
            }
            else
            {
                Bg.spriteName = "texture_common_highgoods_bar";
            }
            Icon.MakePixelPerfect();
        }
        else
        {
            //不显示相关的UI
            Icon.gameObject.SetActive(false);
            Number.gameObject.SetActive(false);
            Flag.SetActive(false);
            Bg.spriteName = "texture_common_figure_2";
        }
    }
}
