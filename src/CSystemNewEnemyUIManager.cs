/*
 * Window introducing a new enemy. Opening freezes time and reads the enemy template stored in the
 * enemy-arrival data manager. After the open animation, SetInfo fills the name, element and skill
 * text and spawns the enemy model. The close button runs the close tween, whose end closes the
 * window; disabling resumes the battle and destroys the model.
 */
using UnityEngine;
using Calratec;
using LitJson;

public class CSystemNewEnemyUIManager : CBaseWindow {
    public GameObject CloseButton;

    public UILabel Name_;
    public UILabel Property_;
    public UILabel Skill_;

    private CEnemyTemplete Enemy_;

    private GameObject EnemyObj_;

    public CSystemNewEnemyUIManager() {
    }

    private void OnEnable() {
        this.Enemy_ = ISingleton<CSystemEnemyComeDataManager>.Instance().GetEnemyID();

        UIEventListener.Get(this.CloseButton).onClick += OnButtonCallBack;

        Time.timeScale = 0.0f;
        AnimationStart(false);
    }

    private void OnDisable() {
        ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();

        UIEventListener.Get(this.CloseButton).onClick -= OnButtonCallBack;

        if (EnemyObj_ != null) {
            GameObject.Destroy(EnemyObj_);
        }
    }

    public override void OnAnimationStartCallBack() {
        base.OnAnimationStartCallBack();
        SetInfo();
    }

    public override void OnTweenEndCallBack() {
        base.OnTweenEndCallBack();

        ISingleton<CUIWindowManager>.Instance().CloseWindow(this.windowID_, true);
    }

    private void OnButtonCallBack(GameObject Obj) {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");

        if (Obj == this.CloseButton) {
            TweenEnd();
        }
    }

    private void SetInfo() {
        // Enemy_ must be set in the data manager before opening, since its fields are read here
        // with no null check.
        Name_.text = Enemy_.StrName_;

        // Attributes not listed here leave Property_ showing its previous text.
        switch (Enemy_.Attribute_) {
            case EDefenseAttribute.EN_ATTRIBUTE_HUO:
                Property_.text = "火";
                break;
            case EDefenseAttribute.EN_ATTRIBUTE_JIN:
                Property_.text = "金";
                break;
            case EDefenseAttribute.EN_ATTRIBUTE_MU:
                Property_.text = "木";
                break;
            case EDefenseAttribute.EN_ATTRIBUTE_SHUI:
                Property_.text = "水";
                break;
            case EDefenseAttribute.EN_ATTRIBUTE_TU:
                Property_.text = "土";
                break;
            case EDefenseAttribute.EN_ATTRIBUTE_YAO:
                Property_.text = "妖";
                break;
        }

        // The NGUI colour tag tints the skill name and colon, and [-] ends the colour before the
        // description.
        Skill_.text = "[e9de5c]" + Enemy_.SkillName_ + "：[-]" + Enemy_.StrDesc_;

        // The model comes from an asset bundle already loaded by the scene resource manager, keyed
        // by SkinName_.
        EnemyObj_ = GameObject.Instantiate(ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(Enemy_.SkinName_)) as GameObject;
        
        // Only the children are moved to the look layer; the root keeps its own layer.
        SetObjSkillLayer(EnemyObj_.transform, LayerMask.NameToLayer("layer_look"));
        EnemyObj_.transform.position = new Vector3(-2.68f, -1.79f, -0.85f);
    }

    private void SetObjSkillLayer(Transform parent, int layer) {
        for (int i = 0; i < parent.childCount; i++) {
            Transform tran = parent.GetChild(i);

            tran.gameObject.layer = layer;

            SetObjSkillLayer(tran, layer);
        }
    }
}
