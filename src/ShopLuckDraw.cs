/// <summary>
/// Lottery outcomes; None is 0, so a default LotteryTower.type reads None.
/// </summary>
public enum ShopLuckDraw
{
    None,
    GetHero,//获得英雄
    GetDebris,//获得碎片
    GetDebrisByModel,//使用钥匙所获得碎片
    GetDebrisByUnModel,//使用钥匙未达到次数所共计获得碎片

}
