/*
 * Fades the alpha of an assigned material up and down a few times, then leaves it at zero. Start
 * caches the material colour and calls Show, which resets the counters and sets IsUpdate_. Update
 * then calls GrawShowBox on every tenth frame until MaxNum turns are done, after which it forces
 * alpha to 0. Show does nothing while IsGrawShow is false.
 */
using UnityEngine;

public class CTowerBoxManager : MonoBehaviour
{

    public Material GrawMaterial_;

    private int MaxNum = 3;

    private int ShowCount;

    private bool IsAddOrDel;

    private int curNum;

    private bool IsUpdate_;

    public bool IsGrawShow;

    private Color MaterialColor_;

    // Use this for initialization
    void Start()
    {
        MaterialColor_ = GrawMaterial_.GetColor("_Color");
        IsGrawShow = true;
        Show();
    }

    // Update is called once per frame
    void Update()
    {
        if (IsUpdate_)
        {
            if (Time.frameCount % 10 == 0)
            {
                GrawShowBox();
            }
        }
        else if (MaterialColor_.a != 0)
        {
            MaterialColor_.a = 0;
            GrawMaterial_.SetColor("_Color", MaterialColor_);
        }
    }

    void GrawShowBox()
    {
        // Alpha is ShowCount * 10 / 255, so 25 gives about 0.98. ShowCount climbs by 3 to 25 and
        // falls by 3 to 0, and each turn counts once; after three turns (up, down, up) the cycle
        // stops.
        MaterialColor_.a = ShowCount * 10 / 255.0f;
        GrawMaterial_.SetColor("_Color", MaterialColor_);
        if (IsAddOrDel)
        {
            ShowCount += 3;
            if (ShowCount >= 25)
            {
                ShowCount = 25;
                IsAddOrDel = false;
                curNum += 1;
            }
        }
        else
        {
            ShowCount -= 3;
            if (ShowCount <= 0)
            {
                ShowCount = 0;
                IsAddOrDel = true;
                curNum += 1;
            }
        }
        if (curNum >= MaxNum)
        {
            curNum = 0;
            IsUpdate_ = false;
        }
    }

    public void Show()
    {
        if (IsGrawShow == false)
            return;
        ShowCount = 0;
        IsAddOrDel = true;
        IsUpdate_ = true;
        gameObject.SetActive(true);
    }
}
