/// <summary>
/// One lottery result: its outcome kind, the tower data and a count.
/// </summary>
public struct LotteryTower
{
    public ShopLuckDraw type;
    public Calratec.CTowerData towerData;
    public int number;
}
