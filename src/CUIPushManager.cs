/*
 * While enabled, listens for achievement completion. It looks up the achievement by the event's id
 * and, if found, activates the banner and starts its slide with a fixed heading and the
 * achievement name as description.
 */
using UnityEngine;

public class CUIPushManager: MonoBehaviour
{
    public CSystemAchievenmentAdManager AchievenmentPrefab;
    void OnEnable()
    {
        Messenger.AddListener<int>(OnAchievementCompleteHandleEvent, ESystemEventType.EN_ACHIEVEMENT_COMPLETE);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<int>(OnAchievementCompleteHandleEvent, ESystemEventType.EN_ACHIEVEMENT_COMPLETE);
    }

    private void OnAchievementCompleteHandleEvent(int id)
    {
        Calratec.CAchievementModelData achievement = ISingleton<CAchievementConfig>.Instance().GetAchievementByItemID(id);
        if (achievement != null)
        {
            AchievenmentPrefab.gameObject.SetActive(true);
            // The fixed heading goes in the banner's name label and the achievement name in its
            // description label.
            AchievenmentPrefab.InitData(achievement.Level, "获得成就", achievement.Name);
        }
    }
}
