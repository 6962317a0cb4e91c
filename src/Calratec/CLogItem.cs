/*
 * Captures an event object as a record of its creation time, short type name and JSON text, and
 * rebuilds the typed event from that record on demand. The data constructor stamps and serializes
 * in one step, while GetLogData reads LogType to choose the target class and deserializes LogData
 * with LitJson. The two sides agree only through the type name string, so each new event class
 * needs a matching case.
 */
using System;
using LitJson;

namespace Calratec
{
    public class CLogItem
    {
        public string CreateTime;
        public string LogType;
        public string LogData;

        /// <summary>
        /// Leaves all fields null; GetLogData on such an item falls to the default case and returns
        /// null.
        /// </summary>
        public CLogItem()
        {
        }

        /// <summary>
        /// data must not be null, since GetType is called on it.
        /// </summary>
        public CLogItem(object data)
        {
            // Local time to the second, stored as text, e.g. "2024-01-05 09:30:12".
            CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            LogType = data.GetType().ToString();
            // Strips the namespace, so Calratec.CLoginRoleLog becomes CLoginRoleLog, matching the
            // case labels below.
            LogType = LogType.Replace("Calratec.", string.Empty);
            LogData = JsonMapper.ToJson(data);
        }

        public object GetLogData()
        {
            // Matching is exact and case-sensitive, so the labels must keep each class's spelling
            // as written.
            switch (LogType)
            {
                case "CActivationLog":
                    return JsonMapper.ToObject<CActivationLog>(LogData);
                case "CCreateAccountLog":
                    return JsonMapper.ToObject<CCreateAccountLog>(LogData);
                case "CLoginRoleLog":
                    return JsonMapper.ToObject<CLoginRoleLog>(LogData);
                case "CLogoutRoleLog":
                    return JsonMapper.ToObject<CLogoutRoleLog>(LogData);
                case "CPrepaidLog":
                    return JsonMapper.ToObject<CPrepaidLog>(LogData);
                case "CYuanbaoUseLog":
                    return JsonMapper.ToObject<CYuanbaoUseLog>(LogData);
                case "CYuanBaoGainLog":
                    return JsonMapper.ToObject<CYuanBaoGainLog>(LogData);
                case "CSceneGuardLog":
                    return JsonMapper.ToObject<CSceneGuardLog>(LogData);
                case "CResourceChangeLog":
                    return JsonMapper.ToObject<CResourceChangeLog>(LogData);
                case "CAchievementLog":
                    return JsonMapper.ToObject<CAchievementLog>(LogData);
                case "CDailyTaskLog":
                    return JsonMapper.ToObject<CDailyTaskLog>(LogData);
                case "CFeedLog":
                    return JsonMapper.ToObject<CFeedLog>(LogData);
                case "CAddPointLog":
                    return JsonMapper.ToObject<CAddPointLog>(LogData);
                case "CDrawCardLog":
                    return JsonMapper.ToObject<CDrawCardLog>(LogData);
                case "CMailDataLog":
                    return JsonMapper.ToObject<CMailDataLog>(LogData);
                case "CLevelUpLog":
                    return JsonMapper.ToObject<CLevelUpLog>(LogData);
                case "CAchievementDetailLog":
                    return JsonMapper.ToObject<CAchievementDetailLog>(LogData);
                case "CLimitBuyLog":
                    return JsonMapper.ToObject<CLimitBuyLog>(LogData);
                case "CDigestionLog":
                    return JsonMapper.ToObject<CDigestionLog>(LogData);
                case "CEvolutionLog":
                    return JsonMapper.ToObject<CEvolutionLog>(LogData);
                // Any type without a case here yields null rather than an error.
                default:
                    return null;
            }
        }
    }
}
