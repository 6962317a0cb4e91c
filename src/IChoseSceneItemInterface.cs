/*
 * Callback for receiving the index of a chosen scene item.
 */
using UnityEngine;

public interface IChoseSceneItemInterface 
{
    void OnChoseSceneItem(int index);
}
