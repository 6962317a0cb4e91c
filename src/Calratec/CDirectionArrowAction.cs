/*
 * Moves a marker object along a list of scene path points and, for each segment, shows the one of
 * four child arrows that points along it, then destroys the marker when the path ends. The
 * constructor stores the path and starts loading the resource. DownloadCompleteHandleEvent places
 * the object on the first point and shows the first arrow, after which Update advances it every
 * frame through GotoPath. An index listed at an even position of TransPointList_ is stepped over,
 * so the marker snaps across that segment instead of travelling along it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Calratec
{
    /***
     * 箭头显示类 显示拐角标识方向箭头
     */
    public class CDirectionArrowAction : CObject, ResourceDownLoadInterface
    {
        public float Speed_;
        public float EnemySpeed;
        public List<CScenePath> Path_ = null;
        public List<int> TransPointList_ = null;
        public int iCurPathPoint_;
        /// <summary>
        /// Arrow index: 0 is up (+z), 1 down (−z), 2 left (−x) and 3 right (+x), matching the child
        /// order stored in DirectionArrow.
        /// </summary>
        private int direction_;
        public GameObject[] DirectionArrow = new GameObject[4];
        public CDirectionArrowAction(string name, Vector3 pos, List<CScenePath> path, List<int> PointList_)
        {
            Interface_ = this;
            initPosition = pos;
            ResourceName = name;
            DownloadType = 1;
            this.Path_ = path;
            this.TransPointList_ = PointList_;
            // Base travel speed in world units per second; segments that are not horizontal are
            // scaled by CGlobleConfig.BASE_PARAM.
            Speed_ = 12.0f;
            InitObj();
        }

        public void DownloadCompleteHandleEvent()
        {
            // Path_[1] is read here, so the path needs at least two points; if Path_[0] is null,
            // direction_ stays 0 and the up arrow is shown.
            if (Path_[0] != null)
            {
                if (Path_[0].bIsHorizontal_)
                {
                    EnemySpeed = Time.deltaTime * Speed_;
                }
                else
                {
                    EnemySpeed = Time.deltaTime * Speed_ * CGlobleConfig.BASE_PARAM;
                }
                Obj.transform.position = Path_[0].pos;
                iCurPathPoint_ = 0;
                Obj.transform.LookAt(Path_[1].pos);
                direction_ = GetArrowDirection(Path_[0].pos, Path_[1].pos);
            }
            if (Obj != null)
            {
                DirectionArrow[0] = Obj.transform.FindChild("direction_up").gameObject;
                DirectionArrow[1] = Obj.transform.FindChild("direction_down").gameObject;
                DirectionArrow[2] = Obj.transform.FindChild("direction_left").gameObject;
                DirectionArrow[3] = Obj.transform.FindChild("direction_right").gameObject;
            }
                ShowArrow(direction_);
        }

        public override void Update()
        {
            GotoPath();
        }

        private int GetArrowDirection(Vector3 one, Vector3 other)
        {
            // Equal x means a vertical segment, decided by z. Any difference in x counts as
            // horizontal, so a diagonal segment shows left or right, and two identical points give
            // 1.
            if (one.x == other.x)
            {
                if (one.z < other.z)
                    return 0;
                else
                    return 1;
            }
            else
            {
                if (one.x < other.x)
                    return 3;
                else
                    return 2;
            }
        }

        private void ShowArrow(int index)
        {
            for (int i = 0; i < DirectionArrow.Length; i++)
            {
                if (i == index)
                    DirectionArrow[i].SetActive(true);
                else
                    DirectionArrow[i].SetActive(false);
                // Resets each arrow's world rotation so the child stays axis-aligned even though
                // LookAt turns the parent.
                DirectionArrow[i].transform.rotation = Quaternion.identity;
            }
        }

        public void  GotoPath()
        {
            if (iCurPathPoint_ < Path_.Count)
            {
                // Progress is measured as the distance from the point last reached; once it equals
                // or passes the segment length, the marker has arrived at the next point.
                float fDistanceToTarget = Vector3.Distance(this.Obj.transform.position, Path_[iCurPathPoint_].pos);
                if (iCurPathPoint_ < Path_.Count-1)
                {
                    if (fDistanceToTarget >= Vector3.Distance(Path_[iCurPathPoint_].pos, Path_[iCurPathPoint_+1].pos))
                    {
                        iCurPathPoint_ += 1;
                        // Arriving at a listed jump index moves on one more, so the marker lands
                        // on the point after it and skips that segment.
                        if (IsTrueJumpPoint(iCurPathPoint_))
                            iCurPathPoint_ += 1;
                        // Snapping onto the point drops the overshoot from the last step before
                        // the marker turns toward the next point.
                        this.Obj.transform.position = Path_[iCurPathPoint_].pos;
                        if (iCurPathPoint_ < Path_.Count - 1)
                        {
                            this.Obj.transform.LookAt(Path_[iCurPathPoint_+1].pos);
                            ShowArrow(GetArrowDirection(Path_[iCurPathPoint_].pos, Path_[iCurPathPoint_ + 1].pos));
                        }
                        else
                        {
                            OnPathOver();
                        }
                    }
                    else
                    {
                        if (Path_[iCurPathPoint_ + 1].bIsHorizontal_)
                        {
                            // Moves along local forward, which LookAt aimed at the next point;
                            // with Speed_ 12 and a 0.02 s frame, one step is 0.24 units.
                            this.EnemySpeed = Time.deltaTime * this.Speed_; 
                            this.Obj.transform.Translate(Vector3.forward * EnemySpeed);
                        }
                        else
                        {
                            this.EnemySpeed = Time.deltaTime * this.Speed_ * CGlobleConfig.BASE_PARAM; 
                            this.Obj.transform.Translate(Vector3.forward * EnemySpeed);
                        }
                    }
                }
                else
                {
                    OnPathOver();
                }
            }
            else
            {
                OnPathOver();
            }
        }

        /// <summary>
        /// Reads TransPointList_ as pairs and matches only entries at even positions: with {3, 4,
        /// 8, 9}, the values 3 and 8 return true, while 4 and 9 return false.
        /// </summary>
        public bool IsTrueJumpPoint(int value)
        {
            for (int i = 0; i < TransPointList_.Count; ++i)
            {
                if (value == TransPointList_[i])
                {
                    if (i % 2 == 0)
                        return true;
                }
            }
            return false;
        }

        public void OnPathOver()
        {           
            // The Unity object is destroyed and the marker is removed from the object manager only
            // while Obj is set.
            if (Obj != null)
            {
                UnityEngine.Object.Destroy(Obj);
                ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
            }         
        }
        public override void Destroy()
        {
            OnPathOver();
        }
    }
}
