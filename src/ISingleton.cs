/*
 * Generic lazy singleton holder: the first call to Instance() or the instance getter builds T with
 * its parameterless constructor and keeps it in a static field, one per closed type T. Destroy
 * disposes the instance if it is IDisposable and clears the field, so the next access makes a new
 * one; the setter can put in an instance directly.
 */
using System;

/// <summary>
/// c#单例模板
/// </summary>
/// <typeparam name="T"></typeparam>
public class ISingleton<T> where T : new()
{
    /// <summary>
    /// Each T has its own static field, so ISingleton&lt;CDialogManager&gt; and
    /// ISingleton&lt;CNetWorkDataManager&gt; each hold a separate instance.
    /// </summary>
    private static T instance_ = default(T);
    public static T instance
    {
        get
        {
            return Instance();
        }
        set
        {
            instance_ = value;
        }
    }
    public static T Instance()
    {
        if (instance_ != null)
        {
            return instance_;
        }
        else
        {
            return Create();
        }
    }
    /// <summary>
    /// 创建实例并返回
    /// </summary>
    /// <returns></returns>
    public static T Create()
    {
        if (null == instance_)
        {
            T foo = default(T);
            // For a reference type default(T) is null, so new T() runs; for a value type the
            // default value is not null and is stored as it is.
            instance_ = foo != null ? foo : new T();
        }
        return instance_;
    }

    public static void Destroy()
    {
        if (null != instance_)
        {
            if (instance_ is IDisposable)
            {
                (instance_ as IDisposable).Dispose();
                // SuppressFinalize stops a finalizer from running on an object that has already
                // been disposed.
                GC.SuppressFinalize(instance_);
            }
            instance_ = default(T);
        }
    }
}
