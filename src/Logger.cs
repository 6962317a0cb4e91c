/*
 * Static logging front: Info, Warn and Error go straight to Unity's Debug log, while i, w, e and
 * DrawLine have empty bodies and do nothing. setLogger passes text to the LoggerMono registered
 * through SetLoggerLabel and is quietly ignored when none is registered.
 */
using UnityEngine;
public sealed class Logger
{
    public static LoggerMono loggerlabel_;
    public static void i(object message)
    {
    }
    public static void w(object message)
    {
    }
    public static void e(object message)
    {
    }
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
    {
    }

    public static void Info(object message)
    {
        Debug.Log(message);
    }

    public static void Warn(object message)
    {
        Debug.LogWarning(message);
    }

    public static void Error(object message)
    {
        Debug.LogError(message);
    }

    public static void setLogger(object message)
    {
        if (loggerlabel_ != null)
        {
            // A null message is passed on as null, not as the text "null".
            loggerlabel_.SetLog(message == null ? null : message.ToString());
        }
    }

    public static void SetLoggerLabel(LoggerMono obj)
    {
        loggerlabel_ = obj;
    }
}
