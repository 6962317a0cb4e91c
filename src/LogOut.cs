/*
 * Catches every Unity log message through Application.RegisterLogCallback, appends it to a dated
 * text file under persistentDataPath, and shows errors and exceptions on screen. HandleLog puts
 * each message and its stack trace in WriteTxt and copies error-level ones into Lines. Update
 * writes the WriteTxt queue to the file once per frame, and OnGUI draws Lines in a scroll view.
 * OnDestroy removes the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;

/// <summary>
/// 输出log绘制在屏幕上，并且创建log文本到指定路径
/// </summary>
public class LogOut : MonoBehaviour
{
    string outpath;                         //文本输出路径
    List<string> Lines = new List<string>();//存储log
    List<string> WriteTxt = new List<string>(); //log文本
    Vector2 scrollPosition;//滑动初始位置
    GUIStyle style = new GUIStyle();
    void Start()
    {
        // There is one file per calendar day, named OutLog_ plus the yyyy-MM-dd date plus .txt;
        // deleting it first means a second run on the same day replaces the earlier log.
        outpath = Application.persistentDataPath + "/" + "OutLog_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
        Debug.Log("Log_" + outpath);
        if (File.Exists(outpath))
        {
            File.Delete(outpath);
        }

        Application.RegisterLogCallback(HandleLog);
        style.fontSize = 18;
        style.alignment = TextAnchor.MiddleLeft;
        style.wordWrap = true;
        style.normal.textColor = Color.red;
    }
    void OnDestroy()
    {
        Application.RegisterLogCallback(null);
    }
    void Update()
    {
        if (WriteTxt.Count > 0)
        {
            // Looping over a copy lets entries be removed from WriteTxt inside the loop, and
            // Remove takes out the first equal string, which is the same text even when there are
            // duplicates.
            string[] temp = WriteTxt.ToArray();
            using (StreamWriter sw = new StreamWriter(outpath, true, Encoding.UTF8))
            {
                foreach (string q in temp)
                {
                    // Empty entries, such as a blank stack trace, are removed without being
                    // written.
                    if (!string.IsNullOrEmpty(q))
                    {
                        sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "\t" + q);
                    }
                    WriteTxt.Remove(q);
                }
                // A blank line separates each frame's batch in the file.
                sw.WriteLine("\n");
            }
        }
    }

    void HandleLog(string errorString, string stackTrace, LogType type)
    {
        WriteTxt.Add(errorString);
        WriteTxt.Add(stackTrace);
        if (type == LogType.Exception || type == LogType.Error)
        {
            Log(errorString);
            Log(stackTrace);
        }
    }

    /// <summary>
    /// 自定义打印接口
    /// </summary>
    /// <param name="objs"></param>
    void Log(params object[] objs)
    {
        string text = "";
        for (int i = 0; i < objs.Length; ++i)
        {
            if (i == 0)
                text += objs[i].ToString();
            else
                text += ", " + objs[i].ToString();
        }
        // Outside play mode the text is built and then thrown away.
        if (Application.isPlaying)
        {
            Lines.Add(text);
        }
    }

    void OnGUI()
    {
        // The scroll area is one screen high for every 20 lines, so 50 lines give 2.5 screen
        // heights.
        scrollPosition = GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), scrollPosition, new Rect(0f, 0f, Screen.width * 0.98f, Screen.height * (Lines.Count / 20f)));
        for (int i = 0, imax = Lines.Count; i < imax; ++i)
        {
            GUILayout.Label(Lines[i], style);
        }
        GUI.EndScrollView();
    }
}
