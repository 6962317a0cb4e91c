/*
 * Singleton that creates dialog panels from one prefab template and keeps every live one in a
 * list, so they can be destroyed one at a time or all together. The constructor takes the template
 * from the scene asset-bundle manager; if that gives nothing, it starts a download whose callback
 * stores the template later, and until then both create methods return null. Each new dialog goes
 * under the given root and is pushed along negative z by a step that grows with the number of
 * dialogs in the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CDialogManager : ISingleton<CDialogManager>
{
    UnityEngine.Object dialogTempalte_;

    List<CSimpleDialog> dialogList_ = new List<CSimpleDialog>();

    public CDialogManager()
    {
        dialogTempalte_ = Calratec.CSceneResourceDataManager.Instance().GetUIAssetBundleObj(EUIWindowType.EN_UI_Other, "prefab_ui_dialog_panel");
        if (dialogTempalte_ == null)
        {
            CDownLoadResources.Instance().ResourcesDownload("Prefabs/UI/", "prefab_ui_dialog_panel", DownLoadCallBack);
        }
        
    }

    public CSimpleDialog CreateNormalDialog(Transform root, EDialogType etype)
    {
        if (dialogTempalte_ == null)
        {
            return null;
        }

        GameObject dialog = UnityEngine.Object.Instantiate(dialogTempalte_) as GameObject; 
        dialog.transform.parent = root;
        dialog.transform.localScale = Vector3.one;
        dialog.transform.localEulerAngles = Vector3.zero; 
        Vector3 vec = root.localPosition;
        // The z offset grows by 100 for each dialog in the list; with root z at 0 and two dialogs
        // already listed, z = -(0 + 3*100) = -300.
        dialog.transform.localPosition = new Vector3(vec.x, vec.y, -(vec.z + (dialogList_.Count + 1) * 100));

        CSimpleDialog cdialog = dialog.GetComponent<CSimpleDialog>();

        // Unlike CreateSimpleDialog, this kind is set to destroy itself when clicked.
        cdialog.DestoryOnClick(true);
        dialogList_.Add(cdialog);
        return cdialog;
    }

    public CSimpleDialog CreateSimpleDialog(Transform root)
    {
        if (dialogTempalte_ == null)
        {
            return null;
        }

        GameObject dialog = UnityEngine.Object.Instantiate(dialogTempalte_) as GameObject;
        dialog.transform.parent = root;
        dialog.transform.localScale = Vector3.one;
        dialog.transform.localEulerAngles = Vector3.zero;
        Vector3 vec = root.localPosition;
        // This stacks the same way but by 10 per step; with root z at 0 and two dialogs listed, z
        // is -30.
        dialog.transform.localPosition = new Vector3(vec.x, vec.y, -(vec.z + (dialogList_.Count +1) * 10));

        CSimpleDialog cdialog = dialog.GetComponent<CSimpleDialog>();
        dialogList_.Add(cdialog);
        return cdialog;
    }

    public void DownLoadCallBack(UnityEngine.Object obj, EDownLoadResult result)
    {
        // If the download fails, the template stays null and no dialogs can be made; nothing here
        // tries again.
        if(obj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            dialogTempalte_ = obj;
        }
    }

    public void DestoryDialog(CSimpleDialog dialog, float time = 0)
    {
        if(dialog == null)
        {
            return;
        }
        // Only dialogs made by this manager are destroyed, and any other is ignored. The delay
        // goes to Destroy but the list entry is removed at once, so the next dialog's z step
        // already leaves it out.
        if(dialogList_.Contains(dialog))
        {
            UnityEngine.Object.Destroy(dialog.gameObject, time);
            dialogList_.Remove(dialog);
        }
    }

    public void DestoryAllDialog()
    {
        if(dialogList_ == null)
        {
            return;
        }
        foreach(CSimpleDialog dialog in dialogList_)
        {
            // DestroyImmediate removes each object at once rather than at the end of the frame.
            UnityEngine.Object.DestroyImmediate(dialog.gameObject);
        }
        dialogList_.Clear();
    }
}
