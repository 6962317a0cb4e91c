/*
 * One skill button in the in-game skill bar. SetSkillInfo sets its icon, price, cooldown and
 * energy count, and it enables the button only if a tower with the matching template exists.
 * Messenger events for energy count, diamond total, tower creation and tower destruction keep the
 * clickable state and the price display up to date. A click is forwarded to Interface_ only while
 * the button is idle and clickable. StartLoading starts the cooldown from the per-skill time in
 * CGameSceneControl, and Update drains the cooldown sprite.
 */
using UnityEngine;
using Calratec;


/// <summary>
/// 游戏中技能按钮管理
/// </summary>

public class CSystemGameSkillItemManager : MonoBehaviour {
	
	private int SkillNumber_ = 0;         //技能能量数量
	public float SkillCoolTime_ = 0;     //技能冷却时间
	public float fCurTime_ = 0;         //技术计时时间
	public UISprite Icon_;
	public UISprite SkillCoolSp_;
	public UILabel SkillPrice;
	public GameObject SKillPriceObj;
	public int SkillId;
	private Color color_;
	private Color PriceColor_;
	public ISkillChoseInterface Interface_;
	private bool IsCanClick_ = false;

	/// <summary>
	/// Starts true, so no energy update that arrives before Start can reveal the price; Start then
	/// clears it.
	/// </summary>
	bool bIsLoading_ = true;
	
	private int MaxSkillNum = 5;
	void Start()
	{
		bIsLoading_ = false;
		fCurTime_ = Time.time;
		color_ = SkillPrice.color;
		Messenger.AddListener<int>(ShowSkillNumSprite, ESystemEventType.EN_SKILL_NUM_CHANGE);
		Messenger.AddListener(OnGoldChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
		Messenger.AddListener<int>(OnCreateTowerHandleEvent, ESystemEventType.EN_CREATE_EVENT_TOWER);
		Messenger.AddListener<int>(OnDeleteTowerHandleEvent, ESystemEventType.EN_DESTROY_TOWER);
		ShowSkillNumSprite(0);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<int>(ShowSkillNumSprite, ESystemEventType.EN_SKILL_NUM_CHANGE);
		Messenger.RemoveListener(OnGoldChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
		Messenger.RemoveListener<int>(OnCreateTowerHandleEvent, ESystemEventType.EN_CREATE_EVENT_TOWER);
		Messenger.RemoveListener<int>(OnDeleteTowerHandleEvent, ESystemEventType.EN_DESTROY_TOWER);
	}

	/// <summary>
	/// The price object hides when the count rises from zero, and shows when the count is at or
	/// below zero while the button is idle and clickable. For example, 0 to 2 hides it, while 2 to
	/// 0 during cooldown leaves it hidden.
	/// </summary>
	private void ShowSkillNumSprite(int num)
	{
		if (SkillNumber_ == 0 && num != 0)
		{
			SKillPriceObj.SetActive(false);
		}
		if(num <= 0 && !bIsLoading_ && IsCanClick_)
		{
			SKillPriceObj.SetActive(true);
		}
		SkillNumber_ = num;
	}
	
	
	void OnEnable()
	{
		UIEventListener.Get(gameObject).onClick += new UIEventListener.VoidDelegate(OnButtonClickhandleEvent);
	}

	void OnDisable()
	{
		UIEventListener.Get(gameObject).onClick -= new UIEventListener.VoidDelegate(OnButtonClickhandleEvent);
	}
	
	void Update()
	{
		if(bIsLoading_)
		{
			if(Time.time > fCurTime_ + SkillCoolTime_)
			{
				bIsLoading_ = false;
				if (SkillNumber_<=0)
				{
					SkillNumber_ = 0;
					SkillCoolSp_.fillAmount = 0;
					SKillPriceObj.SetActive(true);
					return;
				}
			}
			// Fill is 1 minus elapsed over cooldown: a 10 s cooldown with 4 s elapsed gives 0.6.
			// When the cooldown ends with energy left, this still runs once and yields a value at
			// or below zero.
			SkillCoolSp_.fillAmount =1- (Time.time -fCurTime_)/SkillCoolTime_;
		}
	}
	
	public void SetSkillInfo(int id,int number,float cooltime,float price,ISkillChoseInterface inter)
	{
		SkillId = id;
		// Both sprites use the same name pattern, so id 3 gives "texture_goods_3_0".
		SkillCoolSp_.spriteName = "texture_goods_" + id + "_0";
		SkillCoolSp_.fillAmount = 0;
		Icon_.spriteName = "texture_goods_" + id + "_0";
		if (ISingleton<CObjectDataManager>.Instance().GetTowerCountByTempleteID(id,0) > 0)
		{
			Icon_.color = Color.white;
			IsCanClick_ = true;
			SKillPriceObj.SetActive(true);
			SkillPrice.text = price.ToString();
		}
		else
		{
			Icon_.color = Color.grey;
			IsCanClick_ = false;
			SKillPriceObj.SetActive(false);
			SkillPrice.text = price.ToString();
		}
		Interface_ = inter;
		SkillCoolTime_ = cooltime;
		SkillNumber_ = number;
		ShowSkillNumSprite(SkillNumber_);
	}
	
	private void OnButtonClickhandleEvent(GameObject button)
	{
		if (button == gameObject &&!bIsLoading_ && IsCanClick_)
		{
			Interface_.ChoseSkillItemCallBack(this);
		}
	}
	private void OnGoldChangeHandleEvent()
	{
		// The price turns red below 50 diamonds; otherwise it goes back to the colour captured in
		// Start.
		if (CGameData.Instance().GetAllDiamond() < 50)
		{
			SkillPrice.color = Color.red;
		}
		else
		{
			SkillPrice.color = color_;
		}
	}

	private void OnCreateTowerHandleEvent(int towerid)
	{
		if (towerid == SkillId)
		{
			Icon_.color = Color.white;
			IsCanClick_ = true;
			if(!bIsLoading_&&SkillNumber_==0)
			{
				SKillPriceObj.SetActive(true);
			}
		}
	}
	
	private void OnDeleteTowerHandleEvent(int towerid)
	{
		// The button is disabled only while this template's action list holds exactly one entry.
		if(towerid == SkillId && ISingleton<CObjectDataManager>.Instance().GetTowerAcitonListByTemepleteID(SkillId).Count == 1)
		{
			Icon_.color = Color.grey;
			IsCanClick_ = false;
			SKillPriceObj.SetActive(false);
		}
	}
	
	public  bool isHaveEnergy()
	{
		return SkillNumber_ > 0;
	}

	public bool isLoading()
	{
		return bIsLoading_;
	}
	public void StartLoading()
	{
		bIsLoading_ = true;
		ShowSkillNumSprite(SkillNumber_);
		// The cooldown start comes from TowerSkillTimeList indexed by SkillId rather than from
		// Time.time, so SkillId must be a valid index there.
		fCurTime_ = ISingleton<CGameSceneControl>.Instance().TowerSkillTimeList[SkillId];
	}
}
