/// <summary>
/// ProductOrderType gives one code, from 1 to 14, for each offer and quantity. ProductType is a
/// separate, shorter list from 1 to 6. Equal numbers in the two lists do not mean the same product:
/// Sign is 4 in ProductOrderType but 5 in ProductType.
/// </summary>
public enum ProductOrderType
{
    FirstBuyFood = 1, // 首次购食
    OneFood = 2, // 购食 1 份
    TenFood = 3, // 购食 10 份
    Sign = 4, //补签
    XianTao = 5, //购仙桃
    Power_1 = 6, // 购买 1 份体力
    Power_5 = 7, // 购买 5 份体力
    Power_20 = 8, // 购买 20 份体力
    Diamond_200 = 9, // 购买 200钻石
    Diamond_300 = 10, // 购买 300钻石
    Diamond_600 = 11, // 购买 600钻石
    Diamond_1000 = 12, // 购买 1000钻石
    Diamond_2000 = 13, // 购买 2000钻石
    Diamond_3000 = 14, // 购买 3000钻石
    
    
}
public enum ProductType // repair item id
{
    Power = 1, // 体力 1501
    XianTao = 2, // 仙桃 1507
    Food_1 = 3,//食物 1个 1505
    Food_10 = 4,//食物 10个 1505
    Sign = 5, // 签到卡 1508
    Diamond = 6,//钻石
}
