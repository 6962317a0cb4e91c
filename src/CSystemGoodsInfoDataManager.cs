/*
 * Shared store for goods the player is about to receive: a single item set by SetGoodsInfo, a list
 * set by SetGoodsList, and lottery flags and a lottery result read by the goods windows. GetGoods
 * and GetGoodsList pass entries through AddGoods, which credits them to the game data by goods
 * type or ID.
 */
using System.Collections.Generic;
using Calratec;

public class CSystemGoodsInfoDataManager : ISingleton<CSystemGoodsInfoDataManager> {
    public CGoodsData GetGoodsInfo_;

    /// <summary>
    /// 是否完成
    /// </summary>
    public bool isCompleteTower_;

    /// <summary>
    /// 为了显示单次抽卡
    /// </summary>
    public bool isLotteryTower_;

    /// <summary>
    /// 获得列表
    /// </summary>
    public List<CGoodsData> GetGoodsList_;

    public LotteryTower LotteryTower_;

    public CSystemGoodsInfoDataManager() {
    }

    public void SetGoodsInfo(int id, int num) {
        GetGoodsInfo_ = new CGoodsData();
        GetGoodsInfo_.ID = id;
        GetGoodsInfo_.Number = num;
    }

    public void SetGoodsList(List<CGoodsData> list) {
        GetGoodsList_ = list;
    }

    public void GetGoods() {
        AddGoods(GetGoodsInfo_);
    }

    /// <summary>
    /// Type checks come first, so IDs 101 and 103 apply only to goods whose type is not tower, chip
    /// or food. Goods matching none of these cases are ignored.
    /// </summary>
    private void AddGoods(CGoodsData data) {
        if (data.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER) {
            CGameData.Instance().AddTower(data.GetTemplete().Data_);
        } else if (data.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP) {
            CGameData.Instance().AddTowerChip(data.GetTemplete().Data_, data.Number);
        } else if (data.GetTemplete().Type_ == EGoodsType.EN_GOODS_FOOD) {
            CGameData.Instance().GetCrystalData().AddGoods(data.GetTemplete().ID_, data.Number);
        } else if (data.ID == 101) {
            CGameData.Instance().AddDiamond(data.Number,true);
        } else if (data.ID == 103) {
            CGameData.Instance().AddMaxEnergyNum(data.Number);
        }
    }

    public void GetGoodsList() {
        // Needs SetGoodsList to have been called first, since a null list throws at Count.
        for (int i = 0; i < GetGoodsList_.Count; i++) {
            AddGoods(GetGoodsList_[i]);
        }
    }
}
