/*
 * Drives one island tile on the scene-selection map. SetInfo must run first: when islock is true
 * the tile counts the medals and finished tasks from a CSceneMedal, shows them, and turns its
 * icons white; otherwise it hides the counters and greys the icons. Both branches stop the tile's
 * animation and tweens and hide its effect until StartAnimation is called. Pressing a locked tile
 * shows Tips_. Clicking an unlocked tile, or a newbie-guide callback that passes this GameObject,
 * hands SceneIndex to the chooser interface.
 */
using UnityEngine;
using Calratec;

public class CSceneItemManager : MonoBehaviour
{
    public UISprite TitleDown_;
    public UILabel BattleLabel_;
    public UILabel TaskLabel_;
    public GameObject Tips_;
    /// <summary>
    /// Parsed from this GameObject's name in SetInfo, so tiles must be named with integer text such
    /// as "3".
    /// </summary>
    private int SceneIndex;
    /// <summary>
    /// Copy of SetInfo's islock argument, where true means playable; it gates clicks, the tip and
    /// StartAnimation.
    /// </summary>
    private bool isunlock;
    private int battlenum=0;
    private int tasknum=0;
    private IChoseSceneItemInterface Interface_ = null;
    /// <summary>
    /// Filled only in SetInfo; StartAnimation and StopAnimation loop over it, so SetInfo has to run
    /// before either.
    /// </summary>
    UITweener[] Plisttween;
    Animation Panimation;

    private void OnEnable()
    {
        // The guide callback reuses the click handler, so the guide selects this tile only when it
        // broadcasts this very GameObject.
        Messenger.AddListener<GameObject>(OnClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(this.gameObject).onPress += OnPressHandleEvent;
        UIEventListener.Get(this.gameObject).onClick += OnClickHandleEvent;
    }
    private void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(OnClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(this.gameObject).onPress -= OnPressHandleEvent;
        UIEventListener.Get(this.gameObject).onClick -= OnClickHandleEvent;
    }
    /// <param name="interface_"></param>
    /// <param name="id">岛ID。用于实现不同图片</param>
    /// <param name="name">岛名</param>
    /// <param name="islock">该岛是否解锁</param>
    /// <param name="medal">本岛关卡进度</param>
    public void SetInfo(IChoseSceneItemInterface interface_, int id, string name, bool islock, CSceneMedal medal)
    {
        // A true islock is the playable case; isunlock takes the same value below.
        if (islock)
        {
            battlenum = 0;
            tasknum = 0;
            // Each entry adds its isGM value cast to int and one per true Task flag; entries with
            // isGM 3 and 2 and Task {true,false,true} give battlenum 5 and tasknum 2.
            for (int i = 0; i < medal.progress.Count; i++)
            {
                battlenum += (int)medal.progress[i].isGM;
                for (int j = 0; j < medal.progress[i].Task.Length; j++)
                {
                    if (medal.progress[i].Task[j])
                    {
                        tasknum++;
                    }
                }
            }
            BattleLabel_.transform.parent.gameObject.SetActive(true);
            // Both counters are shown over Maxlv*3; with Maxlv 5 this reads "5/15".
            BattleLabel_.text = battlenum.ToString() + "/" + (medal.Maxlv*3).ToString();
            TaskLabel_.transform.parent.gameObject.SetActive(true);
            TaskLabel_.text = tasknum.ToString() + "/" + (medal.Maxlv*3).ToString();

            UISprite[] icon = base.transform.FindChild("Item").GetComponentsInChildren<UISprite>();
            for (int i = 0; i < icon.Length; i++)
			{
                icon[i].color = Color.white;
			}
            // Animation and tweens are switched off here in both branches, so the tile stays still
            // until StartAnimation.
            Panimation = base.transform.FindChild("Item").GetComponent<Animation>();
            if (Panimation != null)
            {
                Panimation.enabled = false;
            }
            Plisttween = base.transform.FindChild("Item").GetComponentsInChildren<UITweener>() ;
            for (int i = 0; i < Plisttween.Length; i++)
            {
                Plisttween[i].enabled = false;
            }
            base.transform.FindChild("SceneItem_ef").gameObject.SetActive(false);
        }
        else
        {
            BattleLabel_.transform.parent.gameObject.SetActive(false);
            TaskLabel_.transform.parent.gameObject.SetActive(false);
            Panimation = base.transform.FindChild("Item").GetComponent<Animation>();
            if (Panimation != null)
            {
                Panimation.enabled = false;
            }
            UISprite[] icon = base.transform.FindChild("Item").GetComponentsInChildren<UISprite>();
            for (int i = 0; i < icon.Length; i++)
            {
                // Mid-grey marks a locked island; each sprite keeps its current alpha, while the
                // unlocked branch sets full white.
                icon[i].color = new Color(128.0f/255.0f,128.0f/255.0f,128.0f/255.0f,icon[i].alpha);
            }
            Plisttween = base.transform.FindChild("Item").GetComponentsInChildren<UITweener>();
            for (int i = 0; i < Plisttween.Length; i++)
            {
                Plisttween[i].enabled = false;
            }
            base.transform.FindChild("SceneItem_ef").gameObject.SetActive(false);
        }


        // int.Parse throws FormatException if the name is not an integer.
        SceneIndex = int.Parse(this.gameObject.name);
        Interface_ = interface_;
        isunlock = islock;
        // An id of 3 selects the sprite "texture_font_map_3".
        TitleDown_.spriteName = "texture_font_map_" + id;
        Tips_.SetActive(false);
    }

    private void OnPressHandleEvent(GameObject Obj, bool isPress)
    {
        // The tip shows only while a locked tile is held down; any release, or a press from
        // another object, hides it.
        if (isPress && Obj == this.gameObject)
        {
            if (!isunlock)
            {
                Tips_.SetActive(true);
            }
            else
            {
                Tips_.SetActive(false);
            }
        }
        else
        {
            Tips_.SetActive(false);
        }
    }

    public void StopAnimation()
    {
        if (Panimation != null)
        {
            Panimation.enabled = false;
        }
        for (int i = 0; i < Plisttween.Length; i++) 
        {
            Plisttween[i].enabled = false;
        }
        base.transform.FindChild("SceneItem_ef").gameObject.SetActive(false);
    }
    public void StartAnimation()
    {
        // Locked tiles never animate, even when the whole map calls StartAnimation.
        if (!isunlock)
        {
            return;
        }
        if (Panimation != null)
        {
            Panimation.enabled = true;
        }
        for (int i = 0; i < Plisttween.Length; i++)
        {
            Plisttween[i].enabled = true;
        }
        base.transform.FindChild("SceneItem_ef").gameObject.SetActive(true);
    }

    private void OnClickHandleEvent(GameObject Obj)
    {
        // Locked tiles ignore clicks, and nothing is sent before SetInfo has set Interface_.
        if (Obj == this.gameObject && Interface_ != null && isunlock)
        {
            if (Interface_ != null)
            {
                Interface_.OnChoseSceneItem(SceneIndex);
            }
        }
    }
    private string GetSpriteName(int id)
    {
        // Ids 1 to 6 map to the forest, wave, desert, lava, snow and cave textures; any other id
        // falls back to forest.
        string str_ = null;
        if (id == 1)
        {
            str_ = "texture_island_forest_home";
        }
        else if (id == 2)
        {
            str_ = "texture_island_wave_home";
        }
        else if (id == 3)
        {
            str_ = "texture_island_desert_home";
        }
        else if (id == 4)
        {
            str_ = "texture_island_lava_home";
        }
        else if (id == 5)
        {
            str_ = "texture_island_snow_home";
        }
        else if (id == 6)
        {
            str_ = "texture_island_cave_home";
        }
        else
        {
            str_ = "texture_island_forest_home";
        }
        return str_;
    }
}
