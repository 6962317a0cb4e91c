/*
 * Base for scene objects that each own one Unity GameObject, obtained either from the
 * CSceneResourceDataManager cache or by an asynchronous asset-bundle download through
 * CDownLoadResources. Subclasses set ResourceName, SkinName, initPosition, DownloadType and
 * Interface_, then call InitObj. Whichever path produces Obj_, it ends by calling
 * Interface_.DownloadCompleteHandleEvent, so the subclass can parent or start the object.
 * OnDownLoadComplete instantiates from the downloaded bundle, stores its assets in the cache for
 * later objects and unloads the bundle. The layer methods move the children of Obj_ to a highlight
 * layer during a skill and back to the layer recorded at load.
 */
using UnityEngine;

namespace Calratec
{
    //所有对象的基础类
    public class CObject
    {
        public CExistEffect ExistEffect_ = new CExistEffect();

        /// <summary>
        /// Set by the InitObj paths or the Obj setter. It stays null until a cached asset is
        /// instantiated or a download completes, so code that reads Obj before
        /// DownloadCompleteHandleEvent must allow for null.
        /// </summary>
        private GameObject Obj_;
        /// <summary>
        /// Recorded from Obj_.layer only in OnDownLoadComplete, and ResumeLayer writes it back to
        /// the children. An object created from the cache in InitObj leaves it at its previous
        /// value, which is 0 by default.
        /// </summary>
        public int ObjLayer_;
        public bool IsDelete_;
        public Vector3 initPosition;
        public Quaternion initRotation;
        public string ResourceName;
        public string SkinName;
        /// <summary>
        /// Selects the loading path. With 1, InitObj looks up and downloads ResourceName and
        /// instantiates the bundle's main asset. With 2, it looks up SkinName in the cache but
        /// downloads ResourceName, then unpacks level models, bullet and effects from the bundle.
        /// With any other value, InitObj does nothing.
        /// </summary>
        public int DownloadType;

        /// <summary>
        /// Every subclass shown sets this to itself before calling InitObj, because the cached and
        /// already-present paths invoke it synchronously inside InitObj.
        /// </summary>
        public ResourceDownLoadInterface Interface_;

        //设置对象
        public GameObject Obj
        {
            get { return Obj_; }
            set { Obj_ = value; }
        }

        //初始化对象
        public void InitObj()
        {
            // An already assigned Obj_ is only moved to initPosition and reported as complete;
            // nothing is loaded.
            if (Obj_ != null)
            {
                Obj_.transform.position = initPosition;

                if (Interface_ != null)
                {
                    Interface_.DownloadCompleteHandleEvent();
                }
            }
            else
            {
                if (DownloadType == 1)
                {
                    // On a cache hit the stored asset is cloned and the callback fires at once,
                    // with no download.
                    if (ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(ResourceName) != null)
                    {
                        Obj_ = Object.Instantiate(ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(ResourceName)) as GameObject;
                        Obj_.transform.position = initPosition;

                        if (Interface_ != null)
                        {
                            Interface_.DownloadCompleteHandleEvent();
                        }
                    }
                    else
                    {
                        // On a cache miss, the third AssetBundleDownload argument is chosen by
                        // subclass and by scene or template data. The same OnDownLoadComplete
                        // handles every case.
                        if (this is CSceneAction)
                        {
                            // For scene actions, SceneID 0 or 1 passes true only when Level
                            // exceeds 10: SceneID 1 at Level 12 passes true, and at Level 10 it
                            // passes false. Any SceneID above 1 passes true.
                            if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID <= 1)
                            {
                                if (ISingleton<CGameSceneControl>.Instance().SceneData_.Level > 10)
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, true);
                                }
                                else
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, false);
                                }
                            }
                            else
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, true);
                            }
                        }

                        else if (this is CNatureAction)
                        {
                            if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 1)
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, false);
                            }
                            else
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, true);
                            }
                        }
                        else if (this is CEnemyAction)
                        {
                            // Enemies download their template's PrefabName_ rather than
                            // ResourceName.
                            CEnemyAction tempEnemy = (CEnemyAction)this;

                            if (tempEnemy.Data_.templete_.EnemyType_ == EnemyType.Normal_Creeps || tempEnemy.Data_.templete_.EnemyType_ == EnemyType.Strong_Creeps)
                            {
                                // Creeps are split by the last two digits of ID_: ID 107 gives 7
                                // and passes false, while ID 112 gives 12 and passes true.
                                if (tempEnemy.Data_.templete_.ID_ % 100 < 8)
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(tempEnemy.Data_.templete_.PrefabName_, OnDownLoadComplete, false);
                                }
                                else
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(tempEnemy.Data_.templete_.PrefabName_, OnDownLoadComplete, true);
                                }
                            }
                            else if (tempEnemy.Data_.templete_.EnemyType_ == EnemyType.RandomBoss)
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(tempEnemy.Data_.templete_.PrefabName_, OnDownLoadComplete, false);
                            }
                            else if (tempEnemy.Data_.templete_.EnemyType_ == EnemyType.TowerBoss)
                            {
                                // TowerBoss passes true for TowerID_ above 4, except 6, 8, 14, 16,
                                // 19 and 20. For example, TowerID_ 5 passes true and 6 passes
                                // false. Enemy types matched by no branch start no download at
                                // all.
                                if (tempEnemy.Data_.templete_.TowerID_ > 4 && tempEnemy.Data_.templete_.TowerID_ != 6 && tempEnemy.Data_.templete_.TowerID_ != 8 && tempEnemy.Data_.templete_.TowerID_ != 19 && tempEnemy.Data_.templete_.TowerID_ != 20 && tempEnemy.Data_.templete_.TowerID_ != 14 && tempEnemy.Data_.templete_.TowerID_ != 16)
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(tempEnemy.Data_.templete_.PrefabName_, OnDownLoadComplete, true);
                                }
                                else
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(tempEnemy.Data_.templete_.PrefabName_, OnDownLoadComplete, false);
                                }
                            }
                            else if (tempEnemy.Data_.templete_.EnemyType_ == EnemyType.EnemyBoss)
                            {
                                if (tempEnemy.Data_.templete_.ID_ == 401 || tempEnemy.Data_.templete_.ID_ == 406)
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(tempEnemy.Data_.templete_.PrefabName_, OnDownLoadComplete, false);
                                }
                                else
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(tempEnemy.Data_.templete_.PrefabName_, OnDownLoadComplete, true);
                                }
                            }
                        }
                        else
                        {
                            CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, false);
                        }
                    }
                }
                else if (DownloadType == 2)
                {
                    // Type 2 looks up SkinName in the cache but downloads ResourceName on a miss.
                    if (ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(SkinName) != null)
                    {
                        Obj_ = Object.Instantiate(ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(SkinName)) as GameObject;
                        Obj_.transform.position = initPosition;

                        if (Interface_ != null)
                        {
                            Interface_.DownloadCompleteHandleEvent();
                        }
                    }
                    else
                    {
                        if (this is CTowerAction)
                        {
                            CTowerAction tempAction = (CTowerAction)this;

                            if (tempAction.Data.GetTemplete().ID_ > 4 && tempAction.Data.GetTemplete().ID_ != 6 && tempAction.Data.GetTemplete().ID_ != 8 && tempAction.Data.GetTemplete().ID_ != 19 && tempAction.Data.GetTemplete().ID_ != 20 && tempAction.Data.GetTemplete().ID_ != 14 && tempAction.Data.GetTemplete().ID_ != 16)//除去牛魔王陷阱
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, true);
                            }
                            else
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, false);
                            }
                        }
                        else
                        {
                            CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, false);
                        }                       
                    }
                }
            }
        }
        //资源下载完成回调函数
        private void OnDownLoadComplete(SAssetResult obj, EDownLoadResult result)
        {
            // A failed download or a null bundle is ignored: Obj_ stays unset and the callback is
            // never invoked.
            if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
            {
                if (DownloadType == 1)
                {
                    // mainAsset is cloned for this object and also stored in the cache under the
                    // bundle's strName, letting later InitObj calls with that name skip the
                    // download.
                    Obj_ = Object.Instantiate(obj.AssetBundleObj.mainAsset) as GameObject;
                    Obj_.transform.position = initPosition;

                    ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(obj.strName, obj.AssetBundleObj.mainAsset);
                }
                else if (DownloadType == 2)
                {
                    string skinname = obj.strName;
                    // The bundle is expected to hold entries named strName_1 to strName_3, and
                    // every one present is cached. Obj_ is set only from the _1 entry, and its
                    // layer is read after the loop.
                    for (int i = 1; i < 4; i++)//塔的模型有三个等级，每个等级要做一次判定
                    {
                        if (obj.AssetBundleObj.Contains(skinname + "_" + i))
                        {
                            UnityEngine.Object rObj = obj.AssetBundleObj.Load(skinname + "_" + i, typeof(GameObject));

                            if (i == 1)
                            {
                                Obj_ = Object.Instantiate(rObj) as GameObject;
                                Obj_.transform.position = initPosition;
                            }

                            ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(rObj.name, rObj);
                        }
                    }

                    if (obj.AssetBundleObj.Contains(skinname + "_Bullet"))
                    {
                        UnityEngine.Object rObj2 = obj.AssetBundleObj.Load(skinname + "_Bullet", typeof(GameObject));

                        ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(rObj2.name, rObj2);
                    }

                    // The effect name uses the first and third '_'-separated parts of strName, so
                    // the name needs at least three parts. For "a_b_c" the lookups run from
                    // "a_Effect_c_Skill1_attack_1" to "a_Effect_c_Skill1_attack_3".
                    string[] tempTura = skinname.Split(new char[] { '_' });
                    for (int i = 1; i < 4; i++)
                    {
                        string EquipmentEffectPath = tempTura[0] + "_Effect_" + tempTura[2] + "_" + "Skill1_attack_" + i;
                        if (obj.AssetBundleObj.Contains(EquipmentEffectPath))
                        {
                            UnityEngine.Object rObj = obj.AssetBundleObj.Load(EquipmentEffectPath, typeof(GameObject));

                            ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(rObj.name, rObj);
                        }
                    }
                }

                // Unload(false) frees the bundle but keeps the assets already loaded from it, so
                // the instance and the cached objects survive.
                obj.AssetBundleObj.Unload(false);
                // From here on, ResumeLayer has the loaded object's layer to restore.
                ObjLayer_ = Obj_.layer;

                if (Interface_ != null)
                {
                    Interface_.DownloadCompleteHandleEvent();
                }
            }
        }
        //更新
        public virtual void Update()
        {

        }

        //销毁对象
        public virtual void Destroy()
        {

        }

        //点击时将技能设置为亮色层
        public void ReadSkillToSetLayer()
        {
            SetSkillLayer(LayerMask.NameToLayer("layer_light"));//设置亮色层
        }

        //技能结束将技能还原为原始层
        public void ResumeLayer()
        {
            SetSkillLayer(ObjLayer_);//设置原始层
        }

        //设置层接口
        public void SetSkillLayer(int layer)
        {
            // Before the object has loaded, this does nothing.
            if (Obj != null)
            {
                SetObjSkillLayer(Obj.transform, layer);
            }
        }

        /// <summary>
        /// Recurses depth-first through all descendants. The transform passed in from SetSkillLayer
        /// is not changed itself; only its children and their children are.
        /// </summary>
        private void SetObjSkillLayer(Transform parent, int layer)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);

                child.gameObject.layer = layer;

                SetObjSkillLayer(child, layer);
            }
        }

        public void SetResourceName(string name)
        {
            ResourceName = name;
        }
    }
}
