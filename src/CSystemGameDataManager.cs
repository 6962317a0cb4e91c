/*
 * A MonoBehaviour whose constructor, Start and Update are all empty, so it has no effect.
 */
using Calratec;
using UnityEngine;
/// <summary>
/// 游戏数据管理器
/// </summary>
public class CSystemGameDataManager : MonoBehaviour {
 public CSystemGameDataManager() {
 }
 private void Start() {
 }
 private void Update() {
 }
}
