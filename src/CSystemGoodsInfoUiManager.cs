/*
 * Window that presents a single reward. Heroes go through GetHero, which may credit the tower or
 * its chips and downloads the model. Other goods show an icon and are credited at once. The
 * display paths reach ShowPanelAndTower, either directly or from the download callback, and it
 * reveals the model after one second and sets IsComplete_ half a second later; until then clicks
 * cannot close the window. For lottery results turned into chips, the first click shrinks the
 * panel and shows a chip message, and a later click closes.
 */
using UnityEngine;
using System.Collections;
using Calratec;
using System.Collections.Generic;

/// <summary>
/// 获得物品
/// </summary>
public class CSystemGoodsInfoUiManager : CBaseWindow {
    public UILabel TitleLabel_;

    public GameObject PanelRoot_;
    public GameObject GoodsRoot_;

    public UISprite Icon_;
    public UILabel GoodsInfoLabel_;

    public GameObject TowerRoot_;
    public UILabel TowerName_;
    public UILabel TowerAttack_;
    public Transform TowerStatus_;
    public UILabel TowerTips_;
    public UISprite TowerUnModel_;

    public GameObject Effect_;

    /// <summary>
    /// Prefab loaded from the asset bundle, kept so that OnDisable can destroy it along with its
    /// instance.
    /// </summary>
    private Object towerPrefab_;
    private GameObject towerObj_;

    /// <summary>
    /// Set by ShowPanelAndTower once the reveal finishes; ClickClose does nothing while it is
    /// false.
    /// </summary>
    private bool IsComplete_;

    private CTowerTemplete templete_;

    /// <summary>
    /// 点击了抽卡
    /// </summary>
    private bool IsClickLottery_;

    /// <summary>
    /// 正在执行抽卡动画
    /// </summary>
    private bool IsLotteryTween_;

    public CSystemGoodsInfoUiManager() {
    }

    private void OnEnable() {
        UIEventListener.Get(this.gameObject).onClick += OnButtonClickCallBack;

        IsComplete_ = false;
        this.Effect_.SetActive(true);

        // The item to show must already be stored in the goods data manager before this window is
        // enabled.
        SetInfo(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsInfo_);
    }

    private void OnDisable() {
        if (towerObj_ != null) {
            Destroy(towerObj_);
        }

        if (towerPrefab_ != null) {
            // Passing true is required to destroy an asset loaded from a bundle rather than a
            // scene object; UnloadUnusedAssets then frees what it referenced.
            DestroyImmediate(towerPrefab_, true);
        }

        Resources.UnloadUnusedAssets();

        UIEventListener.Get(this.gameObject).onClick -= OnButtonClickCallBack;
    }

    private void OnButtonClickCallBack(GameObject Obj) {
        //动画执行中阻止点击
        if (this.IsLotteryTween_) {
            return;
        }

        ISingleton<CAudioManager>.Instance().PlayAudio("button");

        //是抽卡造成
        if (ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_) {
            //已经点击过了点击就关闭窗口
            if (IsClickLottery_) {
                this.ClickClose();

                //没点击的过
            } else {
                //是抽到了已有的英雄或没下载的英雄
                if (ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.type == ShopLuckDraw.GetDebrisByModel
                    || ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.type == ShopLuckDraw.GetDebrisByUnModel) {
                    this.Effect_.SetActive(false);
                    this.IsLotteryTween_ = true;

                    // Panel shrinks from 1 to 0.85 over 0.5 seconds, then OnTweenStartCallBack
                    // shows the chip message and arms the next click to close.
                    TweenScale tween = CGlobleConfig.AddToweenScale(this.PanelRoot_, Vector3.one, Vector3.one * 0.85f, 0.5f, 0f, UITweener.Method.Linear, UITweener.Style.Once);
                    EventDelegate.Add(tween.onFinished, OnTweenStartCallBack);

                    if (ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.type == ShopLuckDraw.GetDebrisByModel &&
                        this.towerObj_ != null) {
                        // Drops the model from the 1.25 scale set on load back to 1, at the same
                        // position.
                        this.towerObj_.transform.position = new Vector3(0, -2.3f, 0);
                        this.towerObj_.transform.localScale = Vector3.one;
                    }

                    //直接关闭
                } else {
                    ClickClose();
                }
            }

            //获得
        } else {
            ClickClose();
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void ClickClose() {
        // Clicks before the reveal finishes are dropped, not queued, so the player has to click
        // again.
        if (IsComplete_) {
            ISingleton<CUIWindowManager>.Instance().CloseWindow(this.windowID_, true);

            if (ISingleton<CSystemGoodsInfoDataManager>.Instance().isCompleteTower_) {
                Messenger.Broadcast(EUIEventType.EN_UI_ILLUSTRATED_COMPLETE);
            }

            if (ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_) {
                Messenger.Broadcast(EUIEventType.EN_UI_SHOP_LOTTERYHERO);
            }
        }
    }

    /// <summary>
    /// 当动画执行完毕之后的回调
    /// </summary>
    private void OnTweenStartCallBack() {
        if (ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.type == ShopLuckDraw.GetDebrisByModel) {
            this.TowerTips_.gameObject.SetActive(true);
            TowerTips_.text = "已拥有此英雄，转化为" + ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.number + "个碎片\n碎片可用于英雄进阶";
        } else if (ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.type == ShopLuckDraw.GetDebrisByUnModel) {
            TowerTips_.gameObject.SetActive(true);
            TowerTips_.text = "未下载此英雄资源，转化为" + ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.number + "个碎片\n（进入第11关下载资源包）";
        }

        // From here the next click goes straight to ClickClose.
        IsClickLottery_ = true;
        IsLotteryTween_ = false;
    }

    private void SetInfo(CGoodsData data) {
        //如果是英雄
        if (data.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER) {
            GetHero(data);
            //如果是其他道具
        } else {
            PanelRoot_.SetActive(true);
            // No model exists on this path, so the coroutine only delays IsComplete_ by 1.5
            // seconds.
            StartCoroutine(ShowPanelAndTower());

            GetItem(data);
        }
    }

    private void GetItem(CGoodsData data) {
        GoodsRoot_.SetActive(true);
        TowerRoot_.SetActive(false);

        TowerTips_.gameObject.SetActive(false);
        TowerUnModel_.gameObject.SetActive(false);

        if (data.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP) {
            TitleLabel_.text = "你获得了英雄碎片";
            // Chip icons use the tower ID in Data_ with a _0 suffix, so Data_ 7 gives
            // texture_goods_7_0; other items use the goods ID with no suffix.
            Icon_.spriteName = "texture_goods_" + data.GetTemplete().Data_ + "_0";
        } else {
            TitleLabel_.text = "你获得了道具";
            Icon_.spriteName = "texture_goods_" + data.GetTemplete().ID_;

            if (data.GetTemplete().ID_ == 101) {
                this.Icon_.MakePixelPerfect();
            }
        }

        GoodsInfoLabel_.text = data.GetTemplete().StrName_ + "X" + data.Number;

        // Credits GetGoodsInfo_, the same object that OnEnable passed into SetInfo.
        ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoods();
    }

    private void GetHero(CGoodsData data) {
        ISingleton<CAudioManager>.Instance().PlayAudio("newhero");

        GoodsRoot_.SetActive(false);
        TowerRoot_.SetActive(true);

        TowerUnModel_.gameObject.SetActive(false);

        //如果是抽卡得来的
        if (ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_) {
            // In lottery mode the shown hero comes from the lottery result, not from data.
            templete_ = ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.towerData.GetTemplete();

            //如果是获得没有的英雄
            if (ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.type == ShopLuckDraw.GetHero) {
                CGameData.Instance().AddTower(ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.towerData.templeteID);
                TowerTips_.gameObject.SetActive(false);

                // Template IDs up to 4, and 6, 8, 14, 16, 19 and 20, pass false as the download's
                // third argument, and every other ID passes true; the same rule repeats in the two
                // branches below.
                if (templete_.ID_ > 4 && templete_.ID_ != 6 && templete_.ID_ != 8 && templete_.ID_ != 19 && templete_.ID_ != 20 && templete_.ID_ != 14 && templete_.ID_ != 16)
                    CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, true);
                else
                    CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, false);

                // A new hero needs no shrink step, so once the reveal completes the first click
                // can close the window.
                IsClickLottery_ = true;

                //如果是获得已有的英雄碎片
            } else if (ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.type == ShopLuckDraw.GetDebrisByModel) {
                CGameData.Instance().AddTowerChip(ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.towerData.templeteID, ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.number);

                if (templete_.ID_ > 4 && templete_.ID_ != 6 && templete_.ID_ != 8 && templete_.ID_ != 19 && templete_.ID_ != 20 && templete_.ID_ != 14 && templete_.ID_ != 16)
                    CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, true);
                else
                    CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, false);

                TowerTips_.gameObject.SetActive(false);
            } //如果是获得未下载资源的英雄
            else if (ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.type == ShopLuckDraw.GetDebrisByUnModel) {
                // No download on this path: only the placeholder sprite is shown, so the reveal
                // coroutine is started directly.
                CGameData.Instance().AddTowerChip(ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.towerData.templeteID, ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.number);

                TowerTips_.gameObject.SetActive(false);

                TowerUnModel_.gameObject.SetActive(true);

                TowerUnModel_.spriteName = "texture_illustrated_tower_" + ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_.towerData.templeteID;

                StartCoroutine(ShowPanelAndTower());
            }
            //如果是直接获取
        } else {
            // Direct rewards map the item's Data_ to a tower template, and GetGoods then credits
            // the tower through AddTower.
            templete_ = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(data.GetTemplete().Data_);
            TowerTips_.gameObject.SetActive(false);
            if (templete_.ID_ > 4 && templete_.ID_ != 6 && templete_.ID_ != 8 && templete_.ID_ != 19 && templete_.ID_ != 20 && templete_.ID_ != 14 && templete_.ID_ != 16)
                CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, true);
            else
                CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, false);

            ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoods();
        }

        // templete_ is set in both the lottery and the direct branch, so these labels are filled
        // for every hero.
        TitleLabel_.text = "你获得了一个新英雄";
        TowerName_.text = templete_.StrName_;
        TowerAttack_.text = "攻击：" + templete_.TowerAttackData_.DetailDesc_;
    }

    /// <summary>
    /// 当下载完成的回调
    /// </summary>
    /// <param name="obj"></param>
    private void OnTowerComplete(SAssetResult obj,EDownLoadResult result) {
        //下载成功
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            // The bundle holds the prefab under strName plus _3; the bundle is unloaded with false
            // right after instancing, so loaded objects stay usable.
            towerPrefab_ = obj.AssetBundleObj.Load(obj.strName + "_3", typeof(GameObject));
            towerObj_ = Instantiate(towerPrefab_) as GameObject;
            towerObj_.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
            towerObj_.transform.position = new Vector3(0, -2.3f, 0);
            CAction action = towerObj_.AddComponent<CAction>();
            obj.AssetBundleObj.Unload(false);

            action.OnMove();
            action.Animation_.wrapMode = WrapMode.Loop;

            SetObjSkillLayer(towerObj_.transform, LayerMask.NameToLayer("layer_look"));

            // Kept hidden until ShowPanelAndTower reveals it after one second.
            towerObj_.SetActive(false);

            PanelRoot_.SetActive(true);
            
            StartCoroutine(ShowPanelAndTower());

            //下载失败
        } else {
            // On failure no model is made, but the panel still opens and IsComplete_ is still set,
            // so the window can close.
            PanelRoot_.SetActive(true);
            StartCoroutine(ShowPanelAndTower());
        }
    }

    /// <summary>
    /// 延迟显示界面
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowPanelAndTower() {
        yield return new WaitForSeconds(1f);

        if (towerObj_ != null) {
            towerObj_.SetActive(true);
        }

        yield return new WaitForSeconds(0.5f);

        IsComplete_ = true;
    }

    /// <summary>
    /// Recursively sets the layer on all descendants of parent, but not on parent itself.
    /// </summary>
    private void SetObjSkillLayer(Transform parent, int layer) {
        for (int i = 0; i < parent.childCount; i++) {
            Transform tran = parent.GetChild(i);

            tran.gameObject.layer = layer;

            SetObjSkillLayer(tran, layer);
        }
    }
}
