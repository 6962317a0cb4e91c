/*
 * Shows floating drop, energy, time and skill-name effects in the UI, and applies the matching
 * gains when they appear. Handlers subscribed on Messenger in Start turn each event into clones of
 * template UI objects placed at a world position. A world point is converted to screen space with
 * Camera.main and then back into UI world space with UICamera. Number bars and sprite moves also
 * credit their gain through CSystemDropOutDataManager.AddDropOutNumber. Every clone gets
 * TweenPosition and TweenAlpha components, and the alpha callback destroys the clone. Energy
 * clones are kept in EnergyObjs so the finish callbacks can show a burst child and start a
 * newbie-guide step.
 */
using UnityEngine;
using Calratec;
using System.Collections.Generic;

public class CSystemDropOutUIManager : MonoBehaviour {

 public UISprite KindSprite;

 public GameObject EnergyPeach;

 public UILabel SkillName;

 public UISprite TimeSprite;

 /// <summary>
 /// Holds the clone most recently made by OnShowSpriteMove and is overwritten on each call.
 /// </summary>
 private GameObject EnergyObj;

 /// <summary>
 /// Energy clones whose tweens may still be running. Destroyed entries compare equal to null under
 /// Unity's equality and are purged before each add.
 /// </summary>
 private HashSet<GameObject> EnergyObjs = new HashSet<GameObject>();

 private void Start() {
  // Each subscription here must match its RemoveListener in OnDestroy exactly, with the same type
  // arguments and event key.
  Messenger.AddListener<int, GameObject,int>(OnEnemyDropOut, EEnemyEventType.EN_ENEMY_DROPOUT);
  Messenger.AddListener<int, GameObject,int>(OnBossDropOut, EBossEventType.EN_BOSS_DROPOUT);
  Messenger.AddListener<int, GameObject,int>(OnRandomBossDropOut, EBossEventType.EN_RANDOMBOSS_DROPOUT);
  Messenger.AddListener<int, GameObject,int>(OnNatureDropOut, ENatureEventType.EN_NATURE_DROPOUT);
  Messenger.AddListener<int, Vector3>(OnTimeDropOut, ENatureEventType.EN_TIME_DROPOUT);
  Messenger.AddListener<int, Vector3>(OnTowerDropOut,ENatureEventType.EN_TOWER_DROPOUT);
  Messenger.AddListener<int, Vector3>(OnSkillDropOut, ENatureEventType.EN_BUY_SKILL_DROPOUT);
  Messenger.AddListener<int, Vector3>(OnEnemyDropOutEnergy, EEnemyEventType.EN_ENEMY_DROPOUT_ENERGY);
  Messenger.AddListener<EEnemySkillType, CObject>(OnShowSkillName, EEnemyEventType.EN_ENEMY_SKILL_TO_UI);
 }

 /// <summary>
 /// A positive gold amount is shown and credited first, then a boss item drop is rolled and shown
 /// at the same object. A null obj skips both.
 /// </summary>
 private void OnBossDropOut(int number, GameObject obj,int dropcolor) {
  GameObject tempobj = obj;
  int tempnum = number;
  if (tempobj != null) {
   if (tempnum > 0) {
    OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD, tempnum, tempobj.transform.position,dropcolor);
   }
   CDropOutData DropOutData = new CDropOutData();
   DropOutData = ISingleton<CSystemDropOutDataManager>.Instance().GetBossDropOut();
   SetDropOutModel(DropOutData, tempobj);
  }
 }

 /// <summary>
 /// Tower gold passes no colour, so its label takes the default style 0.
 /// </summary>
 private void OnTowerDropOut(int number, Vector3 position) {
  int tempnum = number;
  if (tempnum > 0) {
   OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD, tempnum, position);
  }
 }

 /// <summary>
 /// There is no sign check here. OnShowNumberBar skips zero, and a negative amount is shown with
 /// its minus sign but not credited, because AddDropOutNumber ignores it.
 /// </summary>
 private void OnSkillDropOut(int number, Vector3 position) {
  int tempnum = number;
  OnShowNumberBar(EDropOutKind.EN_DROPOUT_DIAMOND, tempnum, position);
 }

 /// <summary>
 /// A clone of TimeSprite rises from the position and then flies to TimeSprite's own place. The
 /// time is added when the clone appears.
 /// </summary>
 private void OnTimeDropOut(int number,Vector3 obj) {
  Vector3 tempobj = obj;
  OnShowSpriteMove(tempobj, EDropOutKind.EN_DROPOUT_TIME, number, TimeSprite.gameObject);
 }

 private void OnRandomBossDropOut(int number, GameObject obj,int dropcolor) {
  GameObject tempobj = obj;
  int tempnum = number;
  if (tempobj != null) {
   if (tempnum > 0) {
    OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD, tempnum, tempobj.transform.position,dropcolor);
   }
   CDropOutData DropOutData = new CDropOutData();
   DropOutData = ISingleton<CSystemDropOutDataManager>.Instance().GetRandomBossDropOut();
   SetDropOutModel(DropOutData, tempobj);
  }
 }

 private void OnNatureDropOut(int number, GameObject obj,int dropcolor) {
  GameObject tempobj = obj;
  int tempnum = number;
  if (tempobj != null) {
   if (tempnum > 0) {
    OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD, tempnum, tempobj.transform.position,dropcolor);
   }
   CDropOutData DropOutData = new CDropOutData();
   DropOutData = ISingleton<CSystemDropOutDataManager>.Instance().GetNatureDropOut();
   SetDropOutModel(DropOutData, tempobj);
  }
 }

 /// <summary>
 /// 
 /// </summary>
 /// <param name="number">数值</param>
 /// <param name="obj">位置</param>
 private void OnEnemyDropOut(int number, GameObject obj,int dropcolor) {
  // Same flow as the boss handler, but the item roll uses the enemy drop list.
  GameObject tempobj = obj;
  int tempnum = number;
  if (tempobj != null) {
   if (tempnum > 0) {
    OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD,tempnum, tempobj.transform.position,dropcolor);
   }
   CDropOutData DropOutData = new CDropOutData();
   DropOutData = ISingleton<CSystemDropOutDataManager>.Instance().GetEnemyDropOut();
   SetDropOutModel(DropOutData, tempobj);
  }
 }

 /// <summary>
 /// The EnergyPeach template is cloned and flown back to it, and one energy is added.
 /// </summary>
 private void OnEnemyDropOutEnergy(int number, Vector3 obj) {
  Vector3 tempobj = obj;
  OnShowSpriteMove(tempobj,EDropOutKind.EN_DROPOUT_ENERGY, number, EnergyPeach);
 }

 /// <summary>
 /// Kind 101 maps to diamond and 201 to 204 to the four foods. Any other kind, or a null roll,
 /// shows and credits nothing.
 /// </summary>
 private void SetDropOutModel(CDropOutData DropOutModel,GameObject obj) {
  if (DropOutModel != null) {
   if (DropOutModel.Kind == 101) {
    OnShowNumberBar(EDropOutKind.EN_DROPOUT_DIAMOND, DropOutModel.Number, obj.transform.position);
   }
   else if (DropOutModel.Kind == 201) {
    OnShowNumberBar(EDropOutKind.EN_DROPOUT_FOOD1, DropOutModel.Number, obj.transform.position);
   }
   else if (DropOutModel.Kind == 202) {
    OnShowNumberBar(EDropOutKind.EN_DROPOUT_FOOD2, DropOutModel.Number, obj.transform.position);
   }
   else if (DropOutModel.Kind == 203) {
    OnShowNumberBar(EDropOutKind.EN_DROPOUT_FOOD3, DropOutModel.Number, obj.transform.position);
   }
   else if (DropOutModel.Kind == 204) {
    OnShowNumberBar(EDropOutKind.EN_DROPOUT_FOOD4, DropOutModel.Number, obj.transform.position);
   }
  }
 }

 /// <summary>
 /// 显示一个文字
 /// </summary>
 /// <param name="kind">种类</param>
 /// <param name="number">数量</param>
 /// <param name="Pos">位置</param>
 private void OnShowNumberBar(EDropOutKind kind, int number, Vector3 Pos,int dropcolor=0) {
  // Nothing is shown or credited when the template is missing or number is zero.
  if (KindSprite != null) {
   if (number != 0) {
    //实例化
    GameObject Obj = Instantiate(KindSprite.gameObject) as GameObject;
    if (Obj != null) {
     // The world point goes to screen pixels and is shifted 20 left and 35 up. It is then mapped
     // into UI world space with the UI camera.
     Vector3 objpos = Camera.main.WorldToScreenPoint(Pos);
     Vector2 screenpos=(Vector2)(UICamera.currentCamera.ScreenToWorldPoint(new Vector3(objpos.x-20, objpos.y+35, 0)));
     //获取缩放值
     Vector3 scale = Obj.transform.localScale;
     // Setting transform.parent keeps world scale, which changes localScale, so the clone's own
     // local scale is saved before and restored after.
     Obj.transform.parent = this.transform;
     Obj.transform.localScale = scale;
     Obj.transform.position =screenpos ;
     // Read after the position is set, so it gives the spot in this panel's local space. The
     // default path rises 10 from it.
     Vector3 localPos = Obj.transform.localPosition;
     Vector3 toPos = new Vector3(localPos.x, localPos.y + 10f);
     ///显示
     if (!Obj.activeSelf) {
      Obj.SetActive(true);
     }
     // This local shadows the field and refers to the clone's sprite, not the template.
     UISprite KindSprite = Obj.GetComponent<UISprite>();
     if (KindSprite != null) {
      switch (kind) {
       case EDropOutKind.EN_DROPOUT_GOLD:
        KindSprite.spriteName = "texture_common_coin";
        // Gold starts 10 higher and rises 30, while the other kinds start 25 higher and rise 10.
        // With a local y of 100, gold moves from 110 to 140 and a diamond from 125 to 135.
        localPos = new Vector3(localPos.x,localPos.y+10f);
        toPos = new Vector3(localPos.x, localPos.y + 30f);
        // Crediting happens in this switch, so each bar shown is also the moment its gain is
        // applied. Unknown kinds only animate.
        ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_GOLD,number);
        break;
       case EDropOutKind.EN_DROPOUT_DIAMOND:
        KindSprite.spriteName = "texture_goods_101";
        localPos = new Vector3(localPos.x, localPos.y + 25f);
        toPos = new Vector3(localPos.x, localPos.y + 10f);
        ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_DIAMOND, number);
        break;
       case EDropOutKind.EN_DROPOUT_FOOD1:
        KindSprite.spriteName = "texture_goods_201";
        localPos = new Vector3(localPos.x, localPos.y + 25f);
        toPos = new Vector3(localPos.x, localPos.y + 10f);
        ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_FOOD1, number);
        break;
       case EDropOutKind.EN_DROPOUT_FOOD2:
        KindSprite.spriteName = "texture_goods_202";
        localPos = new Vector3(localPos.x, localPos.y + 25f);
        toPos = new Vector3(localPos.x, localPos.y + 10f);
        ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_FOOD2, number);
        break;
       case EDropOutKind.EN_DROPOUT_FOOD3:
        KindSprite.spriteName = "texture_goods_203";
        localPos = new Vector3(localPos.x, localPos.y + 25f);
        toPos = new Vector3(localPos.x, localPos.y + 10f);
        ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_FOOD3, number);
        break;
       case EDropOutKind.EN_DROPOUT_FOOD4:
        KindSprite.spriteName = "texture_goods_204";
        localPos = new Vector3(localPos.x, localPos.y + 25f);
        toPos = new Vector3(localPos.x, localPos.y + 10f);
        ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_FOOD4, number);
        break;
       case EDropOutKind.EN_DROPOUT_TIME:
        KindSprite.spriteName = "texture_scenetask_addtime";
        localPos = new Vector3(localPos.x, localPos.y + 25f);
        toPos = new Vector3(localPos.x, localPos.y + 10f);
        ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_TIME, number);
        break;
       default:
        break;
      }
      UILabel NumberLabel = Obj.GetComponentInChildren<UILabel>();
      if (NumberLabel != null) {
       if (number > 0) {
        NumberLabel.text = "+" + number.ToString();
       }
       else {
        NumberLabel.text = number.ToString();
       }
       // Style 0 is white text with a brown outline, 1 is green text, and 2 is white text with a
       // red outline. Any other value keeps the template label's style.
       if (dropcolor==0)
       {
        NumberLabel.applyGradient = false;
        NumberLabel.effectStyle = UILabel.Effect.Outline;
        NumberLabel.effectColor = new Color(77f / 255f, 50f / 255f, 31f / 255f);
        NumberLabel.effectDistance = new Vector2(1, 1);
        NumberLabel.color = Color.white;
       }else if (dropcolor==1)
       {
        NumberLabel.applyGradient = false;
        NumberLabel.effectStyle = UILabel.Effect.Outline;
        NumberLabel.effectColor = new Color(77f / 255f, 50f / 255f, 31f / 255f);
        NumberLabel.effectDistance = new Vector2(1, 1);
        NumberLabel.color = new Color(0.4f,1,0);
       }
       else if (dropcolor==2)
       {
        NumberLabel.applyGradient = false;
        NumberLabel.effectStyle = UILabel.Effect.Outline;
        NumberLabel.effectColor = new Color(255f / 255f, 63f / 255f, 48f / 255f);
        NumberLabel.effectDistance = new Vector2(1, 1);
        NumberLabel.color = Color.white;
       }
      }
     }
     ///修改动画
     AddToweenPosition(Obj, localPos, toPos, 1.5f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once);
     // Movement lasts 1.5 and the fade runs from 0.5 to 1.5, so both end together. The fade's
     // callback then destroys the clone.
     AddToweenAlpha(Obj, 1f, 0f, 1f, 0.5f, UITweener.Method.EaseOut, UITweener.Style.Once);
    }
   }
  }
 }

 /// <summary>
 /// The clone is parented beside the template so that the template's local position, fromPos, can
 /// be its return target in the same space. It starts 25 right and 55 up in screen pixels and rises
 /// 40.
 /// </summary>
 private void OnShowSpriteMove(Vector3 obj, EDropOutKind kind, int num, GameObject sprite) {
  if (sprite!=null)
  {
   EnergyObj = Instantiate(sprite) as GameObject;
   if (EnergyObj!=null)
   {
    // Only energy clones are tracked, because the finish callbacks treat tracked objects
    // specially.
    if (kind == EDropOutKind.EN_DROPOUT_ENERGY) {
     EnergyObjs.RemoveWhere(o => o == null);
     EnergyObjs.Add(EnergyObj);
    }
    Vector3 objpos = Camera.main.WorldToScreenPoint(obj);
    Vector2 screenpos = (Vector2)(UICamera.currentCamera.ScreenToWorldPoint(new Vector3(objpos.x+25, objpos.y+55, 0)));
    //获取缩放值
    Vector3 scale = EnergyObj.transform.localScale;
    EnergyObj.transform.parent = sprite.transform.parent;
    EnergyObj.transform.localScale = scale;
    EnergyObj.transform.position = screenpos;
    Vector3 localPos = EnergyObj.transform.localPosition;
    Vector3 toPos = new Vector3(localPos.x, localPos.y + 40f);
    Vector3 fromPos = sprite.transform.localPosition;
    ///显示
    if (!EnergyObj.activeSelf) {
     EnergyObj.SetActive(true);
    }
    // The gain is applied before the check below, so IsEnergyMax already counts this energy.
    ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(kind,num);
    // At maximum energy the clone rises for 0.5 and fades from 0.5 to 0.7, and the position
    // callback then shows its burst child. Otherwise it rises for 1.5, returns over 0.5 and fades
    // from 1.8 to 2.0.
    if (kind==EDropOutKind.EN_DROPOUT_ENERGY&& ISingleton<CGameSceneControl>.Instance().IsEnergyMax())
    {
     ///修改动画
     AddToweenPosition(EnergyObj, localPos, toPos, 0.5f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once);
     AddToweenAlpha(EnergyObj, 1f, 0f, 0.2f, 0.5f, UITweener.Method.EaseOut, UITweener.Style.Once);
    }
    else
    {
     ///修改动画
     AddToweenPosition(EnergyObj, localPos, toPos, 1.5f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once);
     // A second TweenPosition on the same clone is chained by its delay, so it starts when the
     // first ends at 1.5 and carries the clone from its peak back to the template's spot.
     AddToweenPosition(EnergyObj, toPos, fromPos, 0.5f, 1.5f, UITweener.Method.EaseOut, UITweener.Style.Once);
     AddToweenAlpha(EnergyObj, 1f, 0f, 0.2f, 1.8f, UITweener.Method.EaseOut, UITweener.Style.Once);
    }
   }
  } 
 }

 /// <summary>
 /// action and its Obj must not be null, because they are used before any check. An unknown skill
 /// id shows nothing.
 /// </summary>
 private void OnShowSkillName(EEnemySkillType skillType, CObject action) {
  GameObject godata = action.Obj;
  CEnemySkillData endata =ISingleton<CEnemySkillConfig>.Instance().GetEnemySkillByItemID((int)skillType);
  if (endata!=null)
  {
   GameObject Obj = Instantiate(SkillName.gameObject) as GameObject;
   if (Obj!=null)
   {
    Vector3 objpos = Camera.main.WorldToScreenPoint(godata.transform.position);
    Vector2 screenpos = (Vector2)UICamera.currentCamera.ScreenToWorldPoint(new Vector3(objpos.x + 25, objpos.y + 35, 0));
    //获取缩放值
    Vector3 scale = Obj.transform.localScale;
    // The clone is named after the source object so it can be told apart in the hierarchy.
    Obj.name = "SkillName_" + godata.name;
    Obj.transform.parent = this.transform;
    Obj.transform.localScale = scale;
    Obj.transform.position = screenpos;
    // The label starts 20 to the left of the converted point and drifts 10 down over 2.5, fading
    // from 0.5 to 2.5.
    Vector3 localPos = Obj.transform.localPosition-new Vector3(20,0,0);
    Vector3 toPos = new Vector3(localPos.x, localPos.y -10f);
    ///显示
    if (!Obj.activeSelf) {
     Obj.SetActive(true);
    }
    UILabel SkillNameLabel = Obj.GetComponentInChildren<UILabel>();
    if (SkillNameLabel!=null)
    {
     SkillNameLabel.text = endata.Name_;
     // For AttributeImmune the configured name is replaced. An enemy action shows its attribute
     // character before the immunity suffix, with values 1 to 6 mapped and any other value giving
     // no prefix. A tower action shows the invalid text instead.
     if (skillType==EEnemySkillType.AttributeImmune)
     {
      if (action is CEnemyAction)
      {
       CEnemyAction cea=(CEnemyAction)action;
       int atttype=(int)cea.Data_.templete_.Attribute_;
       string strtext=string.Empty;
       switch (atttype)
       {
        case 1:
         strtext="金";
         break;
        case 2:
         strtext="木";
         break;
        case 3:
         strtext="土";
         break;
        case 4:
         strtext="水";
         break;
        case 5:
         strtext="火";
         break;
        case 6:
         strtext="妖";
         break;
        default:
         break;
       }
       SkillNameLabel.text = strtext+"免疫";
      }
      else if (action is CTowerAction)
      {
       CTowerAction cta = (CTowerAction)action;
       SkillNameLabel.text = "无效";
      }
     }
    }
    ///修改动画
    AddToweenPosition(Obj, localPos, toPos, 2.5f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once);
    AddToweenAlpha(Obj, 1f, 0f, 2f, 0.5f, UITweener.Method.EaseOut, UITweener.Style.Once);
   }
  }
 }

 /// <summary>
 /// 添加至tween位置
 /// </summary>
 /// <param name="from">开始点</param>
 /// <param name="to">结束点</param>
 private void AddToweenPosition(GameObject obj,Vector3 from,Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once) {
  // Each call adds a new component, so repeated calls stack tweens on one object. The finish
  // callback finds its object through UITweener.current.
  if (obj != null) {
   TweenPosition NewTweenPosition = obj.AddComponent<TweenPosition>();
   if (NewTweenPosition != null) {
    NewTweenPosition.from = from;
    NewTweenPosition.to = to;
    NewTweenPosition.method = method;
    NewTweenPosition.style = style;
    NewTweenPosition.duration = duration;
    NewTweenPosition.delay = delay;
    NewTweenPosition.enabled = true;
   }
   EventDelegate.Add(NewTweenPosition.onFinished, OnTweenPositionFinished);
  }
 }

 /// <summary>
 /// The fade's finish callback is the one that destroys the clone.
 /// </summary>
 private void AddToweenAlpha(GameObject obj,float from, float to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once) {
  if (obj != null) {
   TweenAlpha NewTweenAlpha;
   NewTweenAlpha = obj.AddComponent<TweenAlpha>();
   if (NewTweenAlpha != null) {
    NewTweenAlpha.from = from;
    NewTweenAlpha.to = to;
    NewTweenAlpha.method = method;
    NewTweenAlpha.style = style;
    NewTweenAlpha.duration = duration;
    NewTweenAlpha.delay = delay;
    NewTweenAlpha.enabled = true;
   }
   EventDelegate.Add(NewTweenAlpha.onFinished, OnTweenAlphaFinished);
  }
 }

 private void OnTweenPositionFinished() {
  // UITweener.current is the tweener whose onFinished is firing, so its object is the finished
  // clone. Energy templates need a child named PeachDestroy for this lookup.
  if (EnergyObjs.Contains(UITweener.current.gameObject)&&ISingleton<CGameSceneControl>.Instance().IsEnergyMax())
  {
   //显示大桃子爆炸
   UITweener.current.gameObject.transform.FindChild("PeachDestroy").gameObject.SetActive(true);
  }
 }

 private void OnTweenAlphaFinished() {
  // While the newbie guide is unfinished, each energy clone that completes its fade starts the
  // battle energy guide step.
  if (EnergyObjs.Contains(UITweener.current.gameObject)&&!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
  {
   //新手引导，战斗获得桃子
   ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.Battle_GetEnergy);
  }
  // At maximum energy the clone is kept for one more second, leaving the revealed burst child
  // visible. Otherwise it is removed at once.
  if (ISingleton<CGameSceneControl>.Instance().IsEnergyMax())
  {
   Destroy(UITweener.current.gameObject, 1f);
  }
  else
  {
   Destroy(UITweener.current.gameObject);
  }
 }

 private void OnDestroy() {
  // Removal mirrors Start, so no handler is left pointing at a destroyed component.
  Messenger.RemoveListener<int, GameObject,int>(OnEnemyDropOut, EEnemyEventType.EN_ENEMY_DROPOUT);
  Messenger.RemoveListener<int, GameObject,int>(OnBossDropOut, EBossEventType.EN_BOSS_DROPOUT);
  Messenger.RemoveListener<int, GameObject,int>(OnRandomBossDropOut, EBossEventType.EN_RANDOMBOSS_DROPOUT);
  Messenger.RemoveListener<int, GameObject, int>(OnNatureDropOut, ENatureEventType.EN_NATURE_DROPOUT);
  Messenger.RemoveListener<int, Vector3>(OnTowerDropOut, ENatureEventType.EN_TOWER_DROPOUT);
  Messenger.RemoveListener<int, Vector3>(OnTimeDropOut, ENatureEventType.EN_TIME_DROPOUT);
  Messenger.RemoveListener<int, Vector3>(OnSkillDropOut, ENatureEventType.EN_BUY_SKILL_DROPOUT);
  Messenger.RemoveListener<int, Vector3>(OnEnemyDropOutEnergy, EEnemyEventType.EN_ENEMY_DROPOUT_ENERGY);
  Messenger.RemoveListener<EEnemySkillType,CObject>(OnShowSkillName, EEnemyEventType.EN_ENEMY_SKILL_TO_UI);
 }
}
