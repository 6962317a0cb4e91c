/*
 * Two CObject subclasses that each serve as their own download callback. CSceneAction loads a
 * model and, once loaded, parents it under the "SceneRoot" GameObject. CSceneGoodsAction places a
 * pickup in the scene. Two seconds after it loads, its Update spawns a buff effect, removes every
 * nature object within range and destroys the pickup through CObjectDataManager.
 */
namespace Calratec
{
    using UnityEngine;
    using System.Collections.Generic;

    //普通的场景对象
    public class CSceneAction : CObject, ResourceDownLoadInterface
    {
        private Transform Root_;
        /// <summary>
        /// Requires a GameObject named "SceneRoot" in the scene. Interface_ is set before InitObj
        /// because a cached asset triggers DownloadCompleteHandleEvent synchronously inside
        /// InitObj.
        /// </summary>
        public CSceneAction(string name, Vector3 position, int type = 1)
        {
            Interface_ = this;

            GameObject SceneRoot = GameObject.Find("SceneRoot");
			Root_ = SceneRoot.transform;

            ResourceName = name;
            initPosition = position;
            DownloadType = type;
            
            InitObj();
        }
        //资源下载完成统一回调函数
        public void DownloadCompleteHandleEvent()
        {
            // Parenting waits for this callback because Obj is null until the load finishes.
            Obj.transform.parent = Root_;
        }
    }


    //场景商品
    public class CSceneGoodsAction : CObject, ResourceDownLoadInterface
    {
        private Transform Root_;
        private float StartTime;
        private float ContinueTime = 2;

        public int HP;
        public int HPMax;
        public int Index_;
        public CSceneGoodsData goodsData;

        /// <summary>
        /// Requires a GameObject named "NatureRoot". Interface_ is assigned before InitObj for the
        /// same synchronous-callback reason as in CSceneAction.
        /// </summary>
        public CSceneGoodsAction(string name, CSceneGoodsData data, int index, Vector3 position, int type = 1)
        {
            goodsData = data;

            GameObject Natrue = GameObject.Find("NatureRoot");
            Root_ = Natrue.transform;

            ResourceName = name;
            initPosition = position;
            DownloadType = type;
            Index_ = index;
            Interface_ = this;

            InitObj();
        }
        //资源下载完成统一回调函数
        public void DownloadCompleteHandleEvent()
        {
            //将对象加载到场景当中
            Obj.transform.position = initPosition;
            // Detached from any parent, so the pickup sits at the root of the scene hierarchy.
            Obj.transform.parent = null;

            // StartTime marks the load, so the two-second ContinueTime counts from when the model
            // appears.
            StartTime = Time.time;
        }

        /// <summary>
        /// The timeout is checked only every tenth frame, so the pickup can outlast the two seconds
        /// by up to nine frames. It then fires its buff once and removes itself.
        /// </summary>
        public override void Update()
        {
            //1.进入buff
            //2.销毁场景对象

            if (Time.frameCount % 10 == 0 && Time.time > StartTime + ContinueTime)
            {
                CreateBuff();
                Destroy();
            }
        }

        public void CreateBuff()
        {
            CBuffData buffdata = new CBuffData();

            buffdata.FromAction_ = this;
            buffdata.Type_ = EBuffType.Normal;
            buffdata.RangeType_ = EBuffRangeType.Group;
            buffdata.BCKind_ = EBuffContinueKind.LifeDec;

            buffdata.IsRate_ = false;
            buffdata.BuffValue_ = 0;
            buffdata.Range_ = 0;
            buffdata.SkillAttackPrefab_ = goodsData.SkillAttackPrefab_;
            buffdata.OnceTime_ = 1;

            CBuffAction buff = new CBuffAction(goodsData.SkillAttackPrefab_, buffdata, Obj.transform.position, Vector3.zero, Vector3.zero);

            //拾取的时候，吃掉范围内的怪物

            List<CNatureAction> natureList = ISingleton<CObjectDataManager>.Instance().GetNatureList();

            float distance = 0f;

            for (int i = 0; i < natureList.Count; i++)
            {
                distance = Vector3.Distance(natureList[i].Obj.transform.position, Obj.transform.position);
                // Range is scaled by 2.13f: a Range of 2 removes nature objects within 4.26 units.
                if (distance <= goodsData.Range * 2.13f)
                {
                    natureList[i].OnDestroyNature();
                }
            }
        }

        //销毁对象
        public override void Destroy()
        {
            GameObject.Destroy(Obj);

            ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
        }
    }
}
