/*
 * Plain reward entry: a reward type name and the amount granted.
 */
using System;

namespace Assets.Scripts.Service
{
    [Serializable]
    public class RewardVo
    {
        public RewardVo()
        {
        }

        public string Type { get; set; }

        public int Amount { get; set; }
    }
}
