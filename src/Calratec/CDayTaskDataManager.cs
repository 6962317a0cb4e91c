/*
 * Tracks progress for each daily task, keyed by task ID and seeded from CDayTaskConfig with zero
 * counts. AddDataforType adds to the unfinished entry whose ID equals the numeric value of the
 * given EDayTaskType. When CurNum reaches the configured Data value, it marks the entry complete
 * and broadcasts its ID as EN_DAYTASK_COMPLETE. Complete entries are skipped, so later calls leave
 * their counts unchanged.
 */
using Calratec;
using System;
using System.Collections.Generic;

namespace Calratec
{
	public class CDayTaskDataManager : ISingleton<CDayTaskDataManager>
	{
        public Dictionary<int ,CDayTaskCompleteData> DayTaskList_;
		
		public CDayTaskDataManager()
		{
            DayTaskList_ = new Dictionary<int, CDayTaskCompleteData>();
            List<CDayTaskData> DayTaskList = ISingleton<CDayTaskConfig>.Instance().GetDayTaskList();
            for (int i = 0; i < DayTaskList.Count;i++ )
            {
                CDayTaskCompleteData cData = new CDayTaskCompleteData();
                cData.CurNum = 0;
                cData.IsGetDiamond = false;
                cData.IsComplete = false;
                if (!DayTaskList_.ContainsKey(DayTaskList[i].ID))
                {
                    DayTaskList_.Add(DayTaskList[i].ID, cData);
                }
            }
		}

        /// <summary>
        /// Adds only IDs that are not yet present, so existing counts and flags survive. It also
        /// recreates the dictionary if it was null.
        /// </summary>
        public void InitData()
        {
            if (null == DayTaskList_)
            {
                DayTaskList_ = new Dictionary<int, CDayTaskCompleteData>();
            }
            List<CDayTaskData> DayTaskList = ISingleton<CDayTaskConfig>.Instance().GetDayTaskList();
            for (int i = 0; i < DayTaskList.Count; i++)
            {
                CDayTaskCompleteData cData = new CDayTaskCompleteData();
                cData.CurNum = 0;
                cData.IsGetDiamond = false;
                cData.IsComplete = false;
                if (!DayTaskList_.ContainsKey(DayTaskList[i].ID))
                {
                    DayTaskList_.Add(DayTaskList[i].ID, cData);
                }
            }
        }

        public void AddDataforType(EDayTaskType type, int num = 1)
        {
            foreach (KeyValuePair<int,CDayTaskCompleteData> kpVar in DayTaskList_)
            {
                if (kpVar.Value.IsComplete)
                {
                    continue;
                }
                else if (kpVar.Key == (int)type)
                {
                    // Task IDs double as type values here, so a type whose value matches no key
                    // changes nothing. Example: with Data 3 and CurNum 2, num 2 gives 4 and
                    // completes the task.
                    kpVar.Value.CurNum += num;
                    CDayTaskData cad = ISingleton<CDayTaskConfig>.Instance().GetDayTasklByItemID(kpVar.Key);
                    if (kpVar.Value.CurNum >= cad.Data)
                    {
                        kpVar.Value.IsComplete = true;
                        Messenger.Broadcast<int>((System.Enum)ESystemEventType.EN_DAYTASK_COMPLETE, kpVar.Key);
                    }
                }
            }
        }
	}

	/// <summary>
	/// Mutable record for one task. The entries are class instances, so updating them inside the
	/// foreach does not alter the dictionary itself.
	/// </summary>
	public class CDayTaskCompleteData
	{
		public bool IsComplete;
		public bool IsGetDiamond;
        public int CurNum;
		
		public CDayTaskCompleteData()
		{
			
		}
	}
}
