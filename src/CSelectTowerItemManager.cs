/*
 * Drives one slot in a tower-selection list. SetSelectInfo shows a plain or locked background and
 * clears the tower id, while SetTowerInfo fills the slot with a tower's icon, its star count and a
 * lock marker for required towers. A click on a slot that holds a tower (id above zero) not
 * flagged as required hides the icon and broadcasts the id through Messenger. The click handler is
 * added in OnEnable and removed in OnDisable. OnEnable also resets the id, so a re-enabled slot
 * ignores clicks until it is filled again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSelectTowerItemManager : MonoBehaviour
{
    public UISprite Bg;
    public UISprite TowerLock;
    public UISprite Tower;
    public List<GameObject> StarList;
    public UIGrid StarGrid;
    public int towerID;
    /// <summary>
    /// Set from isMustTower in SetTowerInfo and checked on click so required towers cannot be
    /// removed; SetSelectInfo leaves it unchanged, but its zero id already blocks clicks.
    /// </summary>
    private bool isLockTower;

    void OnEnable()
    {
        towerID = 0;
        UIEventListener.Get(gameObject).onClick += OnButtonClickCallBack;
    }

    void OnDisable()
    {
        UIEventListener.Get(gameObject).onClick -= OnButtonClickCallBack;
    }

    public void SetSelectInfo(bool isBgLock)
    {
        Bg.gameObject.SetActive(true);
        if(isBgLock)
        {
            towerID = 0;
            Bg.spriteName = "texture_common_lock";
        }
        else
        {
            towerID = 0;
            Bg.spriteName = "texture_common_figure_2";
        }
        TowerLock.gameObject.SetActive(false);
        Tower.gameObject.SetActive(false);
    }

    public void SetTowerInfo(int num, bool isMustTower)
    {
        towerID = num;
        isLockTower = isMustTower;
        int attribute = (int)CTowerTempleteConfig.Instance().GetTowerTempleteByItemID(num).Attribute_;
        Tower.gameObject.SetActive(true);
        // The icon sprite name is built from the id: id 12 gives "texture_goods_12_0".
        Tower.spriteName = "texture_goods_" + num + "_0";
        Calratec.CTowerData tower = Calratec.CGameData.Instance().GetTowerData(num);
        if (tower != null)
        {
            // The first TowerStar entries of StarList are shown and the rest hidden; with no tower
            // data the stars keep their previous state.
            for (int i = 0; i < StarList.Count; ++i )
            {
                if (i < tower.TowerStar)
                {
                    StarList[i].SetActive(true);
                }
                else
                {
                    StarList[i].SetActive(false);
                }
            }
            // Shifts the grid right by 7.5 units per hidden star so the visible stars stay
            // centred: with 5 star slots and 3 stars, x is (5-3)*7.5 = 15.
            StarGrid.transform.localPosition = new Vector3((StarList.Count - tower.TowerStar) * 7.5f, 28.0f, 0.0f);
            // Asks the UIGrid to lay out its children again now that their visibility changed.
            StarGrid.repositionNow = true;
        }
        if(isMustTower)
        {
            TowerLock.gameObject.SetActive(true);
        }
        else
        {
            TowerLock.gameObject.SetActive(false);
        }
    }

    private void OnButtonClickCallBack(GameObject obj)
    {
        if(obj == gameObject)
        {
            if(towerID>0 && !isLockTower)
            {
                Tower.gameObject.SetActive(false);
                Messenger.Broadcast<int>(EUIEventType.EN_UI_SELECTTOWER_UPDATETOWER, towerID);
            }
        }
    }
}
