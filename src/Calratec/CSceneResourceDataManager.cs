/*
 * Caches loaded Unity objects by string key in separate dictionaries: one general pool, six pools
 * keyed by UI window type, and one pool for audio. Each pool keeps the first object added under a
 * key and returns null for an unknown key. Adding a UI asset for the login, world, scene or game
 * window type also destroys the assets cached for the neighbouring screens. It then asks Unity to
 * unload unused assets and runs a garbage collection. In the methods here, the general pool is
 * emptied only by Clear and the audio pool only by ClearAudio.
 */
using System;
using System.Collections.Generic;
namespace Calratec
{
    public class CSceneResourceDataManager : ISingleton<CSceneResourceDataManager>
    {
        /// <summary>
        /// General pool, filled by AddAssetBundle and emptied by Clear. It is independent of the
        /// per-screen UI pools below.
        /// </summary>
        private Dictionary<string,UnityEngine.Object> ResourcesList_ = new Dictionary<string, UnityEngine.Object>();
        
        /// <summary>
        /// One pool per EUIWindowType value. AddUIAssetBundle, GetUIAssetBundleObj and UIClear each
        /// pick the pool through a matching switch, so a new window type needs a case in all three.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> UILoginList_ = new Dictionary<string, UnityEngine.Object>();
        private Dictionary<string, UnityEngine.Object> UIWorldList_ = new Dictionary<string, UnityEngine.Object>();
        private Dictionary<string, UnityEngine.Object> UISceneList_ = new Dictionary<string, UnityEngine.Object>();
        private Dictionary<string, UnityEngine.Object> UIGameList_ = new Dictionary<string, UnityEngine.Object>();
        private Dictionary<string, UnityEngine.Object> UIOtherList_ = new Dictionary<string, UnityEngine.Object>();
        private Dictionary<string, UnityEngine.Object> UIResourcesList_ = new Dictionary<string, UnityEngine.Object>();

        /// <summary>
        /// Audio pool, used only by AddAudioResource, GetAudioAssetBundleObj and ClearAudio.
        /// UIClear never touches it.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> AudioResourcesList_ = new Dictionary<string, UnityEngine.Object>();

        /// <summary>
        /// The first object stored under a key wins. A later add under the same key is ignored, so
        /// that object is not held here and Clear will not destroy it. A null key makes
        /// Dictionary.ContainsKey throw ArgumentNullException.
        /// </summary>
        public void AddAssetBundle(string key, UnityEngine.Object bundle)
        {
            if (!ResourcesList_.ContainsKey(key))
            {
                ResourcesList_.Add(key, bundle);
            }
        }

        /// <summary>
        /// Returns null both for an unknown key and for a key that was stored with a null object.
        /// </summary>
        public UnityEngine.Object GetAssetBundleObj(string key)
        {
            if (ResourcesList_.ContainsKey(key))
            {
                return ResourcesList_[key];
            }

            return null;
        }

        /// <summary>
        /// Destroys every cached object with DestroyImmediate and allowDestroyingAssets set to
        /// true, so the assets themselves are removed and not just the references. The dictionary
        /// is emptied only after the loop, because removing entries inside the foreach would
        /// invalidate the enumerator.
        /// </summary>
        public void Clear()
        {
            foreach (var item in ResourcesList_)
            {
                UnityEngine.Object.DestroyImmediate(item.Value, true);
            } 
           
           ResourcesList_.Clear();
        }

        /// <summary>
        /// Stores the object in the pool for uiType, then frees the pools of other screens. Login
        /// frees World. World frees Login and Game. Scene frees World and Game. Game frees Scene.
        /// The freeing runs on every call, even when the key was already present. Each UIClear call
        /// also unloads unused assets and forces a collection, so several adds in a row repeat that
        /// work every time.
        /// </summary>
        public void AddUIAssetBundle(EUIWindowType uiType, string key, UnityEngine.Object bundle)
        {
            switch (uiType)
            {
                case EUIWindowType.EN_UI_Login:
                    if (!UILoginList_.ContainsKey(key))
                    {
                        UILoginList_.Add(key, bundle);
                    }
                    UIClear(EUIWindowType.EN_UI_World);
                    break;
                case EUIWindowType.EN_UI_World:
                    if (!UIWorldList_.ContainsKey(key))
                    {
                        UIWorldList_.Add(key, bundle);
                    }
                    UIClear(EUIWindowType.EN_UI_Login);
                    UIClear(EUIWindowType.EN_UI_Game);
                    break;
                case EUIWindowType.EN_UI_Scene:
                    if (!UISceneList_.ContainsKey(key))
                    {
                        UISceneList_.Add(key, bundle);
                    }
                    UIClear(EUIWindowType.EN_UI_World);
                    UIClear(EUIWindowType.EN_UI_Game);
                    break;
                case EUIWindowType.EN_UI_Game:
                    if (!UIGameList_.ContainsKey(key))
                    {
                        UIGameList_.Add(key, bundle);
                    }
                    UIClear(EUIWindowType.EN_UI_Scene);
                    break;
                case EUIWindowType.EN_UI_Other:
                    if (!UIOtherList_.ContainsKey(key))
                    {
                        UIOtherList_.Add(key, bundle);
                    }
                    // The Other and Resources pools survive screen changes and are emptied only
                    // when UIClear is called for them directly.
                    break;
                case EUIWindowType.EN_UI_Resources:
                    if (!UIResourcesList_.ContainsKey(key))
                    {
                        UIResourcesList_.Add(key, bundle);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Callers must pass the same window type they used when adding. The same key stored under
        /// another type is not found and gives null.
        /// </summary>
        public UnityEngine.Object GetUIAssetBundleObj(EUIWindowType uiType, string key)
        {
            switch (uiType)
            {
                case EUIWindowType.EN_UI_Login:
                    if (UILoginList_.ContainsKey(key))
                    {
                        return UILoginList_[key];
                    }
                    break;
                case EUIWindowType.EN_UI_World:
                    if (UIWorldList_.ContainsKey(key))
                    {
                        return UIWorldList_[key];
                    }
                    break;
                case EUIWindowType.EN_UI_Scene:
                    if (UISceneList_.ContainsKey(key))
                    {
                        return UISceneList_[key];
                    }
                    break;
                case EUIWindowType.EN_UI_Game:
                    if (UIGameList_.ContainsKey(key))
                    {
                        return UIGameList_[key];
                    }
                    break;
                case EUIWindowType.EN_UI_Other:
                    if (UIOtherList_.ContainsKey(key))
                    {
                        return UIOtherList_[key];
                    }
                    break;
                case EUIWindowType.EN_UI_Resources:
                    if (UIResourcesList_.ContainsKey(key))
                    {
                        return UIResourcesList_[key];
                    }
                    break;
                default:
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Destroys and empties only the pool for uiType. In every case, including a type with no
        /// pool, it then calls Resources.UnloadUnusedAssets and GC.Collect. Entries are destroyed
        /// before Clear because the loop needs the dictionary intact while it enumerates.
        /// </summary>
        public void UIClear(EUIWindowType uiType)
        {
            switch (uiType)
            {
                case EUIWindowType.EN_UI_Login:
                    foreach (var item in UILoginList_)
                    {
                        UnityEngine.Object.DestroyImmediate(item.Value, true);
                    }

                    UILoginList_.Clear();
                    break;
                case EUIWindowType.EN_UI_World:
                    foreach (var item in UIWorldList_)
                    {
                        UnityEngine.Object.DestroyImmediate(item.Value, true);
                    }

                    UIWorldList_.Clear();
                    break;
                case EUIWindowType.EN_UI_Scene:
                    foreach (var item in UISceneList_)
                    {
                        UnityEngine.Object.DestroyImmediate(item.Value, true);
                    }

                    UISceneList_.Clear();
                    break;
                case EUIWindowType.EN_UI_Game:
                    foreach (var item in UIGameList_)
                    {
                        UnityEngine.Object.DestroyImmediate(item.Value, true);
                    }

                    UIGameList_.Clear();
                    break;
                case EUIWindowType.EN_UI_Other:
                    foreach (var item in UIOtherList_)
                    {
                        UnityEngine.Object.DestroyImmediate(item.Value, true);
                    }

                    UIOtherList_.Clear();
                    break;
                case EUIWindowType.EN_UI_Resources:
                    foreach (var item in UIResourcesList_)
                    {
                        UnityEngine.Object.DestroyImmediate(item.Value, true);
                    }

                    UIResourcesList_.Clear();
                    break;
                default:
                    break;
            }
            //提醒可以释放
            UnityEngine.Resources.UnloadUnusedAssets();
            //强制垃圾回收
            System.GC.Collect();
        }

        /// <summary>
        /// Same first-wins rule as AddAssetBundle, applied to the audio pool.
        /// </summary>
        public void AddAudioResource(string name, UnityEngine.Object obj)
        {
            if (!AudioResourcesList_.ContainsKey(name))
            {
                AudioResourcesList_.Add(name, obj);
            }
        }

        public UnityEngine.Object GetAudioAssetBundleObj(string key)
        {
            if (AudioResourcesList_.ContainsKey(key))
            {
                return AudioResourcesList_[key];
            }
            return null;
        }

        /// <summary>
        /// Destroys every audio object with allowDestroyingAssets true and empties the pool. Unlike
        /// UIClear, it does not unload unused assets or collect garbage.
        /// </summary>
        public void ClearAudio()
        {
            foreach (var item in AudioResourcesList_)
            {
                UnityEngine.Object.DestroyImmediate(item.Value, true);
            }

            AudioResourcesList_.Clear();
        }
    }
}
