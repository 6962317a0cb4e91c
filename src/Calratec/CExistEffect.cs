/*
 * Tracks the names of effects present in the scene as a list of strings without duplicates.
 * AddEffect ignores a name already held and RemoveEffect ignores a name not held, so isExist tells
 * whether a name was last added rather than removed, however many times either ran.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Calratec
{
    /*
     * 场景中现在存在的特效信息
     * */
    public class CExistEffect
    {
        public List<string> EffectList_;

        public CExistEffect()
        {
            EffectList_ = new List<string>();
        }
        //特效的处理

        /*
         * 添加一个特效(Effect对象中调用)
         * */
        public void AddEffect(string effectname)
        {
            if (!EffectList_.Contains(effectname))
            {
                EffectList_.Add(effectname);
            }
        }

        /*
         * 判断一个特效是否存在
         * */
        public bool isExist(string effectname)
        {
            if (EffectList_.Contains(effectname))
            {
                return true;
            }
            return false;
        }

        /*
         * 移除一个特效(Effect对象中调用)
         * */
        public void RemoveEffect(string name)
        {
            if (EffectList_.Contains(name))
            {
                EffectList_.Remove(name);
            }
        }
    }
}
