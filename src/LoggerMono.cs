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
            for (int i = 0; i < TextList_.Count; ++i)
            {
                TextList_[i].transform.localPosition += new Vector3(0, 3, 0);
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
        dialogTempalte_.transform.localPosition = Logger_.transform.localPosition;
        TextList_.Add(dialogTempalte_);
    }
}
