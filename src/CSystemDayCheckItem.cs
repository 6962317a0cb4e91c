/*
 * Renders one day's reward tile in the check-in window. SetInfo fills name, count and an icon
 * chosen by goods type. It then tints every part white when the reward is claimable or black when
 * it is not, toggles the claimed and new markers, and sets the day title through ShowIndex.
 */
using UnityEngine;
using Calratec;

public class CSystemDayCheckItem : MonoBehaviour
{
    public UILabel Title_;
    public UILabel Number_;
    public UILabel Name_;
    public UISprite NumberBg_;
    public UISprite Bg_;
    public UISprite IconBg_;
    public UISprite Icon_;
    public GameObject isGetGift_;
    public GameObject Renewed_;

    /// <summary>
    /// 显示文字，判断设置物品item状态
    /// </summary>
    /// <param name="isget">是否领取奖励</param>
    /// <param name="canget">是否可领取</param>
    /// <param name="index">第几天</param> 
    /// <param name="goodsdata">设置物品item</param> 
    public void SetInfo(bool isget,bool canget, int index,CGoodsData goodsdata)
    {
        // Hidden first so a reused tile does not keep a stale "new" marker.
        Renewed_.SetActive(false);

        Name_.text = goodsdata.GetTemplete().StrName_;
        Number_.text = goodsdata.Number.ToString();

        // Food uses the goods ID, consumables use ID+"_1", and towers and tower chips use the
        // template's Data_+"_0"; any other type keeps the previous sprite.
        if (goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_FOOD)
        {
            Icon_.spriteName = "texture_goods_" + goodsdata.ID;
        }
        else if (goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_CONSUME)
        {
            Icon_.spriteName = "texture_goods_" + goodsdata.ID+"_1";
        }
        else if (goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER)
        {
            Icon_.spriteName = "texture_goods_" + goodsdata.GetTemplete().Data_+"_0";
        }
        else if (goodsdata.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
        {
            Icon_.spriteName = "texture_goods_" + goodsdata.GetTemplete().Data_+"_0";
        }

        if (canget)//可领取
        {
            if (!isget)
            {
                // The new marker needs a claimable, unclaimed tile. With GetCount 3 and today not
                // yet taken, days from index 4 are marked; once today is taken, marking starts
                // from index 3.
                if (!ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.IsGetToday)
                {
                    if (ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount < index)//新领取的奖励标识
                    {
                        Renewed_.SetActive(true);
                    }
                }
                else
                {
                    if (ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount <= index)//新领取的奖励标识
                    {
                        Renewed_.SetActive(true);
                    }
                }
            }
            IconBg_.color = Color.white;
            Bg_.color = Color.white;
            Icon_.color = Color.white;
            NumberBg_.color = Color.white;
            Name_.color = Color.white;
            Number_.color = Color.white;
            // The outline is applied only on claimable tiles and removed on others, since the tile
            // may be reused in either state.
            Number_.effectStyle = UILabel.Effect.Outline8;
        }
        else
        {
            IconBg_.color = Color.black;
            Bg_.color = Color.black;
            Icon_.color = Color.black;
            NumberBg_.color = Color.black;
            Name_.color = Color.black;
            Number_.color = Color.black;
            Number_.effectStyle = UILabel.Effect.None;
        }

        if (isget)
        {
            isGetGift_.SetActive(true);
        }
        else
        {
            isGetGift_.SetActive(false);
        }

        ShowIndex(index);
    }

    /// <summary>
    /// 判断当前是第几天
    /// </summary>
    void ShowIndex(int index)
    {
        // Index 0..6 maps to the titles for days one to seven; other values leave the title
        // unchanged.
        switch (index)
        {
            case 0:
                Title_.text = "第一天";   
                break;
            case 1:
                Title_.text = "第二天";
                break;
            case 2:
                Title_.text = "第三天";
                break;
            case 3:
                Title_.text = "第四天";
                break;
            case 4:
                Title_.text = "第五天";
                break;
            case 5:
                Title_.text = "第六天";
                break;
            case 6:
                Title_.text = "第七天";
                break;
        }
       
    }
}
