/*
 * Shows messages as rising labels on screen. SetLog makes a copy of the Logger_ label for each
 * message. On every tenth frame Update moves each copy up by 3 local units and destroys it once it
 * has left the top of the view. Start registers this component as Logger's output.
 */
using UnityEngine;
using System.Collections.Generic;
public class LoggerMono : MonoBehaviour
{
    public UILabel Logger_;
    List<GameObject> TextList_ = new List<GameObject>();

    void Start()
    {
        Logger.SetLoggerLabel(this);
    }
    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            Camera cam = NGUITools.FindCameraForLayer(Logger_.gameObject.layer);
            // Going backwards keeps the indices right after RemoveAt.
            for (int i = TextList_.Count - 1; i >= 0; --i)
            {
                TextList_[i].transform.localPosition += new Vector3(0, 3, 0);
                // worldCorners[0] is the bottom-left corner, so a viewport y above 1 means the
                // whole label is above the top edge; with no camera on the label's layer, the
                // copies only rise and are never destroyed.
                if (cam != null && cam.WorldToViewportPoint(TextList_[i].GetComponent<UIWidget>().worldCorners[0]).y > 1f)
                {
                    Destroy(TextList_[i]);
                    TextList_.RemoveAt(i);
                }
            }
        }
    }

    public void SetLog(string info)
    {
        GameObject dialogTempalte_ = Instantiate(Logger_.gameObject) as GameObject;
        UILabel label = dialogTempalte_.transform.GetComponent<UILabel>();
        label.text = info;
        dialogTempalte_.transform.parent = Logger_.transform.parent;
        dialogTempalte_.transform.localScale = Vector3.one;
        // Each copy starts at the template's position, and the template itself is never moved or
        // removed.
        dialogTempalte_.transform.localPosition = Logger_.transform.localPosition;
        TextList_.Add(dialogTempalte_);
    }
}
