/*
 * Holds editable text fields and their parsed integer values for a development panel, along with a
 * helper that normalizes numeric text.
 */
using LitJson;
using UnityEngine;
using Calratec;

public class DevelopGM : MonoBehaviour
{
    public GameObject Obj_;
    public string AddExpString = string.Empty;
    public string CurExpString = string.Empty;
    public string HungryValueString = string.Empty;
    public string DiamondString = string.Empty;
    public string AddDiamondValueString = string.Empty;
    public string LifeValueString = string.Empty;
    public string AddLifeString = string.Empty;
    public string GoodsIdString = string.Empty;
    public string GoodsNumberString = string.Empty;

    bool isOpenGM;

    int AddExp;
    int CurExp;
    int HungryValue;
    int DiamondValue;
    int AddDiamondValue;
    int LifeValue;
    int AddLifeValue;
    int GoodsId;
    int GoodsNumber;

    /// <summary>
    /// Scale factors relative to a 1024 x 614 layout, read once from Screen when the component is
    /// created.
    /// </summary>
    float WidthValue = Screen.width/1024f;
    float HeightValue = Screen.height/614f;

    /// <summary>
    /// Returns the parsed number's canonical text, so "007" becomes "7". Empty, non-numeric or
    /// out-of-range text returns "0".
    /// </summary>
    public static string GetNums(string str)
    {
        int value = 0;
        if(int.TryParse(str, out value))
        {
            return value.ToString();
        }

        return "0";
    }
}
