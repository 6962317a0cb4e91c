/*
 * Tracks progress for each achievement, keyed by achievement ID and seeded from CAchievementConfig
 * with zero counts and nothing complete. AddDataforType adds progress to every unfinished entry of
 * one kind. An entry completes when it reaches its configured target or, for EN_GOD, when every
 * achievement it lists is complete, and its ID is then broadcast as EN_ACHIEVEMENT_COMPLETE. The
 * dictionary is public, so callers share the live entry objects.
 */
using Calratec;
using System;
using System.Collections.Generic;

namespace Calratec
{
	public class CAchievementDataManager : ISingleton<CAchievementDataManager>
	{
        /// <summary>
        /// Maps each achievement ID to its progress record. When the config lists an ID more than
        /// once, only the first entry is kept.
        /// </summary>
        public Dictionary<int ,CAchievementCompleteData > AchievementList_;

		public CAchievementDataManager()
		{
            AchievementList_ = new Dictionary<int, CAchievementCompleteData>();
            List<CAchievementModelData> AchievementList = ISingleton<CAchievementConfig>.Instance().GetAchievementByType();
            for (int i = 0; i < AchievementList.Count;i++ )
            {
                CAchievementCompleteData cData = new CAchievementCompleteData();
                cData.Number = 0;
                cData.IsComplete = false;
                cData.type = (EAchievementKind)AchievementList[i].Kind;
                cData.IsGetDiamond = false;
                cData.IsComplete = false;
                if (!AchievementList_.ContainsKey(AchievementList[i].ID))
                {
                    AchievementList_.Add(AchievementList[i].ID, cData);
                }
            }
		}

        /// <summary>
        /// Adds only IDs that are not already present, so progress already in the dictionary
        /// survives. It also recreates the dictionary if it was set to null.
        /// </summary>
        public void InitData()
        {
            if (null == AchievementList_)
            {
                AchievementList_ = new Dictionary<int, CAchievementCompleteData>();
            }
            List<CAchievementModelData> AchievementList = ISingleton<CAchievementConfig>.Instance().GetAchievementByType();
            for (int i = 0; i < AchievementList.Count; i++)
            {
                CAchievementCompleteData cData = new CAchievementCompleteData();
                cData.Number = 0;
                cData.type = (EAchievementKind)AchievementList[i].Kind;
                cData.IsComplete = false;
                cData.IsGetDiamond = false;
                if (!AchievementList_.ContainsKey(AchievementList[i].ID))
                {
                    AchievementList_.Add(AchievementList[i].ID, cData);
                }
            }
        }

        public void AddDataforType(EAchievementKind type, int num = 1)
        {
            // Changing fields of the values inside the loop is allowed because the entries are
            // class instances, so the dictionary itself is not modified during enumeration.
            foreach (KeyValuePair<int,CAchievementCompleteData> kpVar in AchievementList_)
            {
                if (kpVar.Value.type == type)
                {
                    if (kpVar.Value.IsComplete)
                    {
                        continue;
                    }
                    // Progress is added before the target check. For example, num 5 on an entry at
                    // 8 with target Argument[0] of 10 moves it to 13 and completes it.
                    kpVar.Value.Number += num;
                    CAchievementModelData cad = ISingleton<CAchievementConfig>.Instance().GetAchievementByItemID(kpVar.Key);
                    if (cad.Kind != (int)EAchievementKind.EN_GOD)
                    {
                        if (kpVar.Value.Number >= cad.Argument[0])
                        {
                            kpVar.Value.IsComplete = true;
                            Messenger.Broadcast<int>((System.Enum)ESystemEventType.EN_ACHIEVEMENT_COMPLETE, kpVar.Key);
                        }
                    }
                    else
                    {
                        // For EN_GOD, Argument holds the IDs of other achievements, and each must
                        // be a key here or the lookup throws. Number still grows, but completion
                        // depends only on those entries, and an empty Argument completes at once.
                        int count = cad.Argument.Count;
                        bool allDone = true;
                        for (int i = 0; i < count; i++)
                        {
                            if (AchievementList_[cad.Argument[i]].IsComplete == false)
                            {
                                allDone = false;
                                break;
                            }
                        }
                        if (!allDone)
                        {
                            continue;
                        }
                        kpVar.Value.IsComplete = true;
                        Messenger.Broadcast<int>((System.Enum)ESystemEventType.EN_ACHIEVEMENT_COMPLETE, kpVar.Key);
                    }
                }
            }
        }

	}

	public class CAchievementCompleteData
	{
		public int Number;
        public EAchievementKind type;
        public bool IsGetDiamond;
		public bool IsComplete;
	}
}
