/*
 * Contract for level data: the LevelVo list, the current level and its index, the last played
 * index, a LevelView, an UnlockLevel flag and a parameterless LoadData method.
 */
using System.Collections.Generic;
using Assets.Scripts.Entity;
using Assets.Scripts.Model.Vo;

namespace Assets.Scripts.Model
{
    public interface ILevelModel
    {
        LevelVo CurrentLevel { get; set; }
        int CurrentLevelIndex { get; set; }
        int LastPlayedLevelIndex { get; set; }
        List<LevelVo> LevelList { get; set; }
        LevelView LevelView { get; set; }
        bool UnlockLevel { get; set; }
        void LoadData();
    }
}
