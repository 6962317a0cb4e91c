/*
 * Builds a 7-by-14 grid of cell codes, with 1 on the border and 0 inside, leaving row 3 open at
 * both side columns; callers then overwrite cells and read the grid back.
 */
using UnityEngine;
/// <summary>
/// // 建议：        					0 为可放置建筑
///									1 为不可放置建筑  河流
///									2 为不可放置建筑  石块
///									3 为不可放置建筑  死水
/// 	把场景物件 修改成对应的类型  1, 2, 3 游戏开始初始化
/// 
/// 		建筑类型   type ：BUILDING_RECTangle
/// 
/// </summary>
public class CRoad : ISingleton<CRoad> {
    int[,] Map;
    public static int Map_height = 7;
    public static int Map_width = 14;
    /// <summary>
    /// Row 0 or 6 is 1 in every column; row 2 is 1 only in columns 0 and 13; row 3 is 0 throughout.
    /// </summary>
    public void InitRoad()
    {
        Map = new int[Map_height, Map_width];
        for (int i = 0; i < Map_height; i++)
        {
            for (int j = 0; j < Map_width; j++)
            {
                if (i == 0 || i == Map_height - 1)  {
                    Map[i, j] = 1;
                }
                else
                {
                    Map[i, j] = 0;
                    if (j == 0 || j == Map_width - 1)
                    {
                         Map[i, j] = 1;
                         if (i == 3)
                         {
                             Map[i, j] = 0;
                         }
                    }
                }
            }
        }
        Debug.Log(Map);
    }
    /// <summary>
    /// x is the row and y the column; Map stays null until InitRoad has run.
    /// </summary>
    public void SetCurData(int x,int y,int type)
    {
        Map[x, y] = type;
    }
    /// <summary>
    /// Returns the live array, so a caller's changes alter this grid.
    /// </summary>
    public int[,] GetMap()
    {
        return Map;
    }

}
