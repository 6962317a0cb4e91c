using UnityEngine;

/// <summary>
/// A clickable row showing one property's icon and value out of the template maximum; a click
/// broadcasts EN_TANGSENG_SELECT_PROPERTY with the row's index. It also handles the newbie-guide
/// callback, but only broadcasts when the object passed is this row.
/// </summary>
public class CTangSengPropertyItem : MonoBehaviour 
{
    public UILabel PropertyLabel_;
    public UISprite Icon_;

    int PropertyValue;
    int MaxProperty;
    int SelectIndex;
	void OnEnable()
	{
        Messenger.AddListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(gameObject).onClick += OnButtonClickHandleEvent;
    }
    void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(gameObject).onClick -= OnButtonClickHandleEvent;
    }

    void OnButtonClickHandleEvent(GameObject Obj)
    {
        // The sound plays for every call, including guide callbacks aimed at other objects.
        ISingleton<CAudioManager>.Instance().PlayAudio("raise");
        if (Obj == gameObject)
        {
            Messenger.Broadcast<int>(ESystemEventType.EN_TANGSENG_SELECT_PROPERTY,SelectIndex);
        }
    }

    public void SetInfo(int index, int property, int maxproperty)
    {
        SelectIndex = index;
        PropertyValue = property;
        // The shown maximum comes from the current template, not from the maxproperty argument.
        MaxProperty = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().MaxProperty;
        

        // Indexes 0 to 5 select six element sprites; any other index leaves the previous sprite.
        if (index+1 == 1)
        {
            Icon_.spriteName = "texture_develop_jin";
        }
        else if (index + 1 == 2)
        {
            Icon_.spriteName = "texture_develop_mu";
        }
        else if (index + 1 == 3)
        {
            Icon_.spriteName = "texture_develop_tu";
        }
        else if (index + 1 == 4)
        {
            Icon_.spriteName = "texture_develop_shui";
        }
        else if (index + 1 == 5)
        {
            Icon_.spriteName = "texture_develop_huo";
        }
        else if (index + 1 == 6)
        {
            Icon_.spriteName = "texture_develop_xian";
        }
        // For example, property 3 with a template maximum of 10 shows "3/10".
        PropertyLabel_.text = property + "/" + MaxProperty;
    }
}
