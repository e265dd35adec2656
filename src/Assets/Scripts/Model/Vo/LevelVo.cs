/*
 * Plain data for one level: its id, bundle and environment names, good and best time thresholds,
 * coin amounts and checkpoint count.
 */
namespace Assets.Scripts.Model.Vo
{
    public class LevelVo
    {
        public LevelVo()
        {
        }

        public int Id { get; set; }
        public string Bundle { get; set; }
        public string Enviroment { get; set; }
        public float GoodTime { get; set; }
        public float BestTime { get; set; }
        public int SuccessCoinCount { get; set; }
        public int CollectableCoinCount { get; set; }
        public int PerfectBonusCoinCount { get; set; }
        public int CheckPointCount { get; set; }

        /// <summary>
        /// Debug text with the id, bundle and both time thresholds.
        /// </summary>
        public override string ToString()
        {
            return "" + Id + " -n" + Bundle + " -s2 " + GoodTime + " -s3 " + BestTime;
        }
    }
}
