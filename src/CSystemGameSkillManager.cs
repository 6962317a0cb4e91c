/*
 * Hero skill energy bar. It shows up to SpriteList.Count energy pips, places the buy button and
 * background according to the maximum skill count, and drains SkillButtonCoolSp_ during cooldown.
 * Glow sprites are switched on whenever energy reaches MaxEnergyNumber. OnEnable registers the
 * guide object while the newbie guide is unfinished and subscribes to energy and diamond events,
 * and OnDisable unsubscribes and restores the label colours. StartLoading spends energy through
 * CGameSceneControl.UseEnergy and times from Time.time; SetSkillCollTime instead takes both the
 * start and the length from the caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;


public class CSystemGameSkillManager : MonoBehaviour {

	private int SkillNumber_ = 0;         //技能能量数量
	private float SkillCoolTime_ = 0;     //技能冷却时间
	private float fCurTime_ = 0;         //技术计时时间
	public GameObject SKillButton;
	public UISprite SkillCoolSp_;
	public UISprite SkillButtonCoolSp_;
	public GameObject BuyButton;
	public GameObject BuySkillTipBUtton;
	public UILabel SkillPrice;
	public UIGrid SkillGrid;
	public GameObject SkillBg;
	public GameObject SKillPriceObj;
	public List<UISprite> SpriteList = new List<UISprite>(5);
	public UILabel SkillButtonPriceLabel_;
	public GameObject SkillTips;
	bool isShowTips_ = false;
	GameObject HeroSkillButton ;
	
	private Color color_;

	private Color PriceColor_;
	
	public ISkillChoseInterface Interface_;

	public UISprite SkillEffectTips ;
	public UISprite SkillEffectTips2 ;

	private bool bIsLoading_ = true;

	private int MaxSkillNum = 5;

	private bool isreduce = true;
	private void OnEnable()
	{
		if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
		{
			ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_SkillBg", SKillButton);
		}
		bIsLoading_ = false;
		fCurTime_ = Time.time;
		color_ = SkillPrice.color;
		// Both label colours are captured on each enable and restored in OnDisable, so a red
		// warning does not carry over to the next showing.
		PriceColor_ = SkillButtonPriceLabel_.color;
		SkillTips.SetActive(false);
		OnGoldChangeHandleEvent();
		HeroSkillButton = SkillBg.transform.parent.gameObject;
		UIEventListener.Get(SKillButton).onClick += new UIEventListener.VoidDelegate(OnButtonClickhandleEvent);
		Messenger.AddListener<int>(ShowSkillNumSprite, ESystemEventType.EN_SKILL_NUM_CHANGE);
		Messenger.AddListener(OnGoldChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
		ShowSkillNumSprite(0);
		
	}
	
	void OnDisable()
	{
		UIEventListener.Get(SKillButton).onClick -= new UIEventListener.VoidDelegate(OnButtonClickhandleEvent);
		Messenger.RemoveListener<int>(ShowSkillNumSprite, ESystemEventType.EN_SKILL_NUM_CHANGE);
		Messenger.RemoveListener(OnGoldChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
		SkillPrice.color = color_;
		SkillButtonPriceLabel_.color = PriceColor_;
	}
	
	public void ShowSkillNumSprite(int num)
	{
		if (SkillNumber_ == 0 && num != 0)
		{
			SKillPriceObj.SetActive(false);
		}
		if(num==0)
		{
			SKillPriceObj.SetActive(true);
		}
		
		SkillNumber_ = num;
		// A count above the pip count updates SkillNumber_ but leaves the pips and the tip
		// untouched; for example, 6 with 5 pips.
		if (num > SpriteList.Count)
		{
			return;
		}
		
		for (int i=0;i<SpriteList.Count;i++)
		{
			SpriteList[i].gameObject.SetActive((i<num?true:false));
		}

		// The tip appears only in scenes with an ID below 6, and only the first time energy
		// reaches MaxEnergyNumber, because isShowTips_ stays set afterwards.
		if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID < 6 &&!isShowTips_&&num>=(int)ISingleton<CGameSceneControl>.Instance().MaxEnergyNumber)
		{
			isShowTips_ = true;
			StartCoroutine(ShowTips());
		}
	}

	/// <summary>
	/// The tip stays up for 5 s. WaitForSeconds uses scaled time, so it waits longer while
	/// timeScale is 0.
	/// </summary>
	IEnumerator ShowTips()
	{
		SkillTips.SetActive(true);
		yield return new WaitForSeconds(5f);
		SkillTips.SetActive(false);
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
					SkillButtonCoolSp_.fillAmount = 0;
					SKillPriceObj.SetActive(true);
					return;
				}
			}
			SkillButtonCoolSp_.fillAmount =1- (Time.time -fCurTime_)/SkillCoolTime_;
		}

		// Checked every frame whether or not a cooldown is running.
		if(SkillNumber_>=(int)ISingleton<CGameSceneControl>.Instance().MaxEnergyNumber)
		{
			SkillEffectTips.gameObject.SetActive(true);
			SkillEffectTips2.gameObject.SetActive(true);
		}
		else
		{
			SkillEffectTips.gameObject.SetActive(false);
			SkillEffectTips2.gameObject.SetActive(false);
		}
	}
	
	public void SetSkillInfo(int number,int max_number,float cooltime,float price,ISkillChoseInterface inter)
	{
		SkillPrice.text = price.ToString();
		MaxSkillNum = max_number;
		Interface_ = inter;
		SkillCoolTime_ = cooltime;
		SkillNumber_ = number;
		SkillCoolSp_.fillAmount = 0;
		// Each slot below 5 shifts the layout left by one cell width. With max 3 and cellWidth 60,
		// the buy button sits at 75 and the background at -13.5.
		BuyButton.transform.localPosition = new Vector3( 195-(5-MaxSkillNum)*SkillGrid.cellWidth,0,0);
		SkillBg.transform.localPosition = new Vector3( 106.5f-(5-MaxSkillNum)*SkillGrid.cellWidth,0,0);
		ShowSkillNumSprite(SkillNumber_);
	}
	
	private void OnButtonClickhandleEvent(GameObject button)
	{
		
	}
	private void OnGoldChangeHandleEvent()
	{
		if (CGameData.Instance().GetAllDiamond() < 50)
		{
			SkillPrice.color = Color.red;
			SkillButtonPriceLabel_.color = Color.red;
		}
		else
		{
			SkillPrice.color = color_;
			SkillButtonPriceLabel_.color = PriceColor_;
		}
	}
	
	
	
	public  bool isHaveEnergy()
	{
		return SkillNumber_ > 0;
	}
	
	public bool isLoading()
	{
		// Always returns false, so callers never see this button as cooling down.
		return false;
	}
	public void StartLoading()
	{
		bIsLoading_ = true;
		ISingleton<CGameSceneControl>.Instance().UseEnergy();
		ShowSkillNumSprite(SkillNumber_);
		fCurTime_ = Time.time;
	}

	 /// <summary>
	 /// last_time is the cooldown length and start_time is its start: start 12 with length 8 stays
	 /// cooling until Time.time passes 20.
	 /// </summary>
	 public void SetSkillCollTime(float last_time,float start_time)
	{
		fCurTime_ = start_time;
		SkillCoolTime_ = last_time;
		bIsLoading_ = true;
	}
}
