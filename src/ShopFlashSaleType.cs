/// <summary>
/// Flash-sale states; None is 0, the value of an unset field.
/// </summary>
public enum ShopFlashSaleType
{
    None,
    UnSellStart,//还没开始出售
    Selling,    //正在出售
}
