/*
 * Holds one achievement's id, description, level, step progress and reward as plain public fields.
 */
namespace Assets.Scripts.Service.Achievements
{
    public class AcvievementVo
    {
        public string Id;
        public string Description;
        public short Level;
        public int CurrentSteps;
        public int TotalSteps;
        public RewardVo Reward;
    }
}
