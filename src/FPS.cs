/*
 * On-screen IMGUI overlay showing two frame-rate figures and a memory summary. Every Update feeds
 * two separate counters: one counts frames against Time.realtimeSinceStartup, the other averages
 * Time.timeScale / Time.deltaTime, and both refresh every UpdateInterval seconds. A coroutine
 * started in Start reads the Profiler memory totals every 0.5 s into strings that OnGUI prints.
 * ExecuteInEditMode makes these callbacks run in the editor as well.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("PelroLix/FPS")]
[ExecuteInEditMode]
public class FPS : MonoBehaviour
{
    #region RealTime显示FPS
    private int r_frames = 0;
    private float r_fps;
    public Color r_color = Color.green;
    private Rect r_rect = new Rect(10, 0, 150, 20);
    private float lastInterval = 0;
    private float timeNow = 0;
    #endregion

    #region 增量时间显示FPS
    public Color d_color = Color.green;
    private Rect d_rect = new Rect(10, 20, 150, 20);
    private int d_frames = 0;
    private float d_fps = 0.0f;
    private float accum = 0.0f;
    private float timeleft;
    #endregion

    #region 内存显示
    /// <summary>
    /// Both frame-rate counters use this refresh window, in seconds; the memory coroutine keeps its
    /// own fixed 0.5 s period.
    /// </summary>
    public float UpdateInterval = 0.15F;
    private Rect m_rect = new Rect(10, 40, 150, 80);


    //mono当前使用、我们能用的、操作系统申请的堆内存
    private string MonoHeapSize = string.Empty;
    //Mono使用的内存
    private string MonoUsedSize = string.Empty;
    //引擎C++申请的内存，gameobject、image这些的内存。
    private string TotalAllocatedMemory = string.Empty;
    /// <summary>
    /// 当被detached的时候引擎会内存
    /// </summary>
    private string TotalUnusedReservedMemory = string.Empty;
    //当前引擎向操作系统申请的内存的总和
    private string TotalReservedMemory = string.Empty;
    #endregion

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        r_frames = 0;

        timeleft = UpdateInterval;

        StartCoroutine(Memory());
    }

    void Update()
    {
        RealTime();
        DeltaTime();
    }

    void RealTime()
    {
        ++r_frames;
        timeNow = Time.realtimeSinceStartup;
        if (timeNow >= lastInterval + UpdateInterval)
        {
            // Frames are divided by the real seconds that passed, so 9 frames over 0.15 s gives
            // 60.
            r_fps = (float)r_frames / (timeNow - lastInterval);
            r_frames = 0;
            lastInterval = timeNow;
        }
    }

    void DeltaTime()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds its own rate times the time scale; at timeScale 1 and deltaTime 0.02 it
        // adds 50, and d_fps is the average of these over the frames in the window.
        accum += Time.timeScale / Time.deltaTime;
        ++d_frames;

        // timeleft goes down by scaled deltaTime, so this window is measured in game time, not
        // real time.
        if (timeleft <= 0.0)
        {
            d_fps = accum / d_frames;
            timeleft = UpdateInterval;
            accum = 0.0f;
            d_frames = 0;
        }
    }

    void OnGUI()
    {
        GUI.contentColor = FpsColor(r_fps, r_color);
        GUI.Label(r_rect, "实时时间_RT_FPS:" + r_fps.ToString("f2"));

        GUI.contentColor = FpsColor(d_fps, d_color);
        GUI.Label(d_rect, "增量时间_DT_FPS:" + d_fps.ToString("f2"));

        GUI.contentColor = Color.green;
        GUI.Label(m_rect, "Mono的堆内存:" + MonoHeapSize + "Mono使用内存:" + MonoUsedSize + "使用内存:" + TotalAllocatedMemory
            + "未使用内存:" + TotalUnusedReservedMemory + "总内存:" + TotalReservedMemory);
    }

    private Color FpsColor(float fps, Color color)
    {
        // The result depends only on fps: red below 10, yellow from 10 up to 30, and green
        // otherwise.
        if (fps < 10)
        {
            color = Color.red;
        }
        else
        {
            if (fps < 30)
            {
                color = Color.yellow;
            }
            else
            {
                color = Color.green;
            }
        }
        return color;
    }

    IEnumerator Memory()
    {
        while (true)
        {
            // Profiler values are in bytes, and dividing by 1048576 (1024*1024) gives megabytes,
            // so 20971520 bytes prints as 20.00MB. Each string ends with a newline so that OnGUI's
            // single label shows one figure per line.
            MonoHeapSize = (Profiler.GetMonoHeapSize() / 1048576.0f).ToString("f2") + "MB\n";
            //Mono使用的内存
            MonoUsedSize = (Profiler.GetMonoUsedSize() / 1048576.0f).ToString("f2") + "MB\n";
            //引擎C++申请的内存，gameobject、image这些的内存。
            TotalAllocatedMemory = (Profiler.GetTotalAllocatedMemory() / 1048576.0f).ToString("f2") + "MB\n";

            TotalReservedMemory = (Profiler.GetTotalReservedMemory() / 1048576.0f).ToString("f2") + "MB\n";

            TotalUnusedReservedMemory = (Profiler.GetTotalUnusedReservedMemory() / 1048576.0f).ToString("f2") + "MB\n";

            // The loop never ends by itself; it stops only when the GameObject is deactivated or
            // destroyed.
            yield return new WaitForSeconds(0.5f);
        }
    }
}
