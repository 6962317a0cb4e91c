/*
 * Picks random drops from four drop lists and applies a drop's amount to the running game. The
 * constructor copies the list references from the CDropOutConfig singleton once. Each
 * Get...DropOut method returns null when its list is null, and otherwise hands the list to
 * GetDropOut, which rolls against cumulative probability bounds. AddDropOutNumber does nothing
 * until CGlobleConfig.isStartGame_ is true. It ignores amounts of zero or less and sends positive
 * ones, by kind, to CGameSceneControl and CGameData.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemDropOutDataManager : ISingleton<CSystemDropOutDataManager> {

 public List<CDropOutData> BossList;

 public List<CDropOutData> RandomBossList;

 public List<CDropOutData> NatureList;

 public List<CDropOutData> EnemyList;

 public CSystemDropOutDataManager() {
  // The lists are read once, here. If the config later assigns new lists to these fields, this
  // manager keeps the old references.
  BossList = ISingleton<CDropOutConfig>.Instance().BossList_;
  RandomBossList = ISingleton<CDropOutConfig>.Instance().RandomBossList_;
  NatureList = ISingleton<CDropOutConfig>.Instance().NatureList_;
  EnemyList = ISingleton<CDropOutConfig>.Instance().EnemyList_;

 }

 public CDropOutData GetBossDropOut() {
  if (BossList != null) {
   return GetDropOut(BossList);
  }
  return null;
 }

 public CDropOutData GetRandomBossDropOut() {
  if (RandomBossList != null) {
   return GetDropOut(RandomBossList);
  }

  return null;
 }

 public CDropOutData GetNatureDropOut() {
  if (NatureList != null) {
   return GetDropOut(NatureList);
  }

  return null;
 }

 public CDropOutData GetEnemyDropOut() {
  if (EnemyList != null) {
   return GetDropOut(EnemyList);
  }

  return null;
 }

 /// <summary>
 /// Food kinds 1 to 4 add goods 201 to 204 to both the battle record and the crystal data, so the
 /// run's tally and the saved stock grow together.
 /// </summary>
 public void AddDropOutNumber(EDropOutKind kind,int number){
  if (!CGlobleConfig.isStartGame_){
   return;
   }

  if (number>0)
  {
   switch (kind)
   {
    case EDropOutKind.EN_DROPOUT_GOLD:
     ISingleton<CGameSceneControl>.Instance().AddGold(number);
     ISingleton<CGameSceneControl>.Instance().AddGetGold(number);
     break;
    case EDropOutKind.EN_DROPOUT_DIAMOND:
     ISingleton<CGameSceneControl>.Instance().BattleData.AddGainYuanBao(number);
     CGameData.Instance().AddDiamond(number,true);
     break;
    case EDropOutKind.EN_DROPOUT_ENERGY:
     // Energy always grows by one, whatever positive number is passed.
     ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1);
     break;
    case EDropOutKind.EN_DROPOUT_FOOD1:
     ISingleton<CGameSceneControl>.Instance().BattleData.AddGoods(201, number);
     CGameData.Instance().GetCrystalData().AddGoods(201, number);
     break;
    case EDropOutKind.EN_DROPOUT_FOOD2:
     ISingleton<CGameSceneControl>.Instance().BattleData.AddGoods(202, number);
     CGameData.Instance().GetCrystalData().AddGoods(202, number);
     break;
    case EDropOutKind.EN_DROPOUT_FOOD3:
     ISingleton<CGameSceneControl>.Instance().BattleData.AddGoods(203, number);
     CGameData.Instance().GetCrystalData().AddGoods(203, number);
     break;
    case EDropOutKind.EN_DROPOUT_FOOD4:
     CGoodsData gooddata = new CGoodsData();
     gooddata.ID = 204;
     gooddata.Number = number;
     ISingleton<CGameSceneControl>.Instance().BattleData.AddGoods(204, number);
     CGameData.Instance().GetCrystalData().AddGoods(204, number);
     break;
    case EDropOutKind.EN_DROPOUT_TIME:
     // Adds a fixed 5 to the scene's limit time and ignores number, as long as number is above
     // zero.
     ISingleton<CGameSceneControl>.Instance().SceneData_.LimitTime_ += 5f;
     break;
    default:
     break;
   }
  }
 }

 ///////////////////////////////////内员,子函数/////////////////////////////////////////////////

 private CDropOutData GetDropOut(List<CDropOutData> DropOutList) {
  // Each entry's Probability is a cumulative upper bound, and the last entry's bound is the total.
  // For bounds 30, 80 and 100 the roll is 1 to 100: 1 to 30 gives the first entry, 31 to 80 the
  // second and 81 to 100 the third.
  if (DropOutList != null) {
   int Probability = DropOutList[DropOutList.Count - 1].Probability;
   // A total of 1 or less gives null, so a list whose last bound is 1 never drops anything.
   if (Probability>1)
   {
    // Random.Range with ints excludes the upper value, so +1 makes the total itself a possible
    // roll.
    int random = UnityEngine.Random.Range(1, Probability + 1);
    for (int i = 0; i < DropOutList.Count; i++) {
     if (i == 0) {
      if (random >= 1 && random <= DropOutList[i].Probability) {
       return DropOutList[i];
      }
     }
     else {
      if (random > DropOutList[i - 1].Probability && random <= DropOutList[i].Probability) {
       return DropOutList[i];
      }
     }
    }
   }
  }
  return null;
 }
}
