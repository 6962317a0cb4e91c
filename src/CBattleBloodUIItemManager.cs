/*
 * Drives one health-bar widget: every 0.02 seconds it looks up, in the CBattleBloodDataManager
 * registry, the object paired with its own GameObject and refreshes the display chosen by
 * BloodFlag_. Enemy and boss bars are moved above their object each tick and filled by HP/HPMax;
 * nature and fortress bars only change fill; crystal bars show current HP as text. When the
 * registry has no entry for this widget, it destroys itself, and OnDestroy stops the repeating
 * call.
 */
using UnityEngine;
using Calratec;

public class CBattleBloodUIItemManager : MonoBehaviour 
{
    /// <summary>
    /// 血条上面
    /// </summary>
    public UISprite BloodUp_;
    /// <summary>
    /// 血量数值
    /// </summary>
    public UILabel BloodNumberLabel_;

    public Blood BloodFlag_=Blood.EN_NULL;

    private Vector2 ScreenPoint_;
    private Vector3 WorldPoint_;

    private CEnemyAction EnemtAction;
    private CBossAction BossAction;
    private CNatureAction NatureAction;
    private CCrystalAction CrystalAction;
    private CFortressAction FortressAction;

    // Use this for initialization
    void Start()
    {
        // A flag value of 0 schedules no refresh loop, so such a widget never updates or removes
        // itself.
        if ((int)BloodFlag_ != 0)
        {
            // Starts at once and repeats every 0.02 seconds; InvokeRepeating runs on scaled time,
            // so while Time.timeScale is 0 the bars stop refreshing.
            InvokeRepeating("UpdateBloodInfo", 0.0f, 0.02f);
        }


    }

    void UpdateBloodInfo()
    {
        if (BloodFlag_ == Blood.EN_ENEMY)
        {
            // A missing entry gives null and leads to self-destruction below; an entry of another
            // type makes this explicit cast throw.
            EnemtAction = (CEnemyAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if (EnemtAction!= null)
            {
                // Projects the object's world position to screen pixels with the main camera,
                // lifts it 50 pixels, then maps it back into the UI camera's world space so the
                // bar sits just above the object on screen.
                ScreenPoint_ = Camera.main.WorldToScreenPoint(EnemtAction.Obj.transform.position);
                WorldPoint_ = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(ScreenPoint_.x, ScreenPoint_.y + 50.0f));
                transform.position = WorldPoint_;
                // Multiplying by 1.0f keeps the division in floating point even for integer HP
                // values: HP 30 of HPMax 120 gives a fill of 0.25 rather than 0.
                BloodUp_.fillAmount = EnemtAction.HP * 1.0f / EnemtAction.HPMax;
            }
            else
            {
                // No registry entry for this widget means its object is gone, so the bar removes
                // itself.
                Destroy(gameObject);
            }
        }
        else if (BloodFlag_ == Blood.EN_BOSS)
        {
            BossAction = (CBossAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if (BossAction != null)
            {
                ScreenPoint_ = Camera.main.WorldToScreenPoint(BossAction.Obj.transform.position);
                WorldPoint_ = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(ScreenPoint_.x, ScreenPoint_.y + 50.0f));
                transform.position = WorldPoint_;
                BloodUp_.fillAmount = BossAction.HP * 1.0f / BossAction.HPMax;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (BloodFlag_ == Blood.EN_NATURE)
        {
            NatureAction = (CNatureAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if (NatureAction != null)
            {
                // Nature bars are not repositioned; only their fill follows HP.
                BloodUp_.fillAmount = NatureAction.HP * 1.0f / NatureAction.HPMax;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (BloodFlag_ == Blood.EN_CRYSTAL)
        {
            CrystalAction = (CCrystalAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if (CrystalAction != null)
            {
                // Crystal bars show the number on BloodNumberLabel_ instead of filling BloodUp_.
                BloodNumberLabel_.text = CrystalAction.CurHp_.ToString();
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (BloodFlag_ == Blood.EN_FORTRESS)
        {
            FortressAction = (CFortressAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if (FortressAction != null)
            {
                BloodUp_.fillAmount = FortressAction.HP * 1.0f / FortressAction.HPMax;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    void OnDestroy()
    {
        if (IsInvoking("UpdateBloodInfo"))
        {
            CancelInvoke("UpdateBloodInfo");
        }
    }
}
