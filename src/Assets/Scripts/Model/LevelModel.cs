/*
 * Loads the level table from the LevelInfo resource into LevelVo objects and tracks which level is
 * current by its Id.
 */
using Assets.Scripts.Event;
using System.Collections.Generic;
using strange.extensions.context.api;
using Assets.Scripts.Config;
using Assets.Scripts.Helpers;
using Assets.Scripts.Entity;
using Assets.Scripts.Model.Vo;
using System.Xml.Serialization;

namespace Assets.Scripts.Model
{
	public class LevelModel : ILevelModel
	{
		private int _index;
		const string LEVEL_INFO_PATH = "LevelInfo/LevelInfo";

		public LevelVo CurrentLevel { get; set; }

		/// <summary>
		/// If the value is unchanged, nothing happens. Otherwise values below 1 become 1, and the
		/// level whose Id matches is looked up once LevelList has at least that many entries.
		/// Setting 0 therefore selects Id 1. LoadData must run first, because a changed index reads
		/// LevelList.
		/// </summary>
		public int CurrentLevelIndex
		{
			get { return _index; }
			set
			{
				if (_index == value)
					return;

				_index = value;

				if (_index < 1)
					_index = 1;

				if (LevelList.Count >= _index)
					CurrentLevel = LevelList.Find(x => x.Id == _index);
			}
		}

		public List<LevelVo> LevelList { get; set; }

		public LevelView LevelView { get; set; }

		public bool UnlockLevel { get; set; }

		public int LastPlayedLevelIndex { get; set; }

		/// <summary>
		/// Rebuilds LevelList from scratch on every call, copying each loaded element's fields into
		/// a new LevelVo in file order.
		/// </summary>
		public void LoadData()
		{
			LevelList = new List<LevelVo>();

			LevelInfoData data= new LevelInfoData();
			LevelInfoLoaer.Load<LevelInfoData>(ref data, LEVEL_INFO_PATH);
			
			if (data != null)
			{
				foreach (var item in data.LevelInfoElements)
				{
					LevelVo level = new LevelVo()
					{
						Id = item.levelIndex,
						Bundle = item.levelName,
						GoodTime = item.goodTime,
						BestTime = item.bestTime,
						Enviroment = item.environment,
						SuccessCoinCount = item.successCoinCount,
						CollectableCoinCount = item.collectibleCoinCount,
						PerfectBonusCoinCount = item.perfectCoinCount,
						CheckPointCount = item.checkPointCount
					};
					LevelList.Add(level);
				}
			}
		}
	}
}
