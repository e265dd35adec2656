/*
 * Contract for a timed reward: user and reward data, ready and cancel flags, current and remaining
 * times as int, and calls to claim, validate, record, reset, cancel and load.
 */
namespace Assets.Scripts.Model.Reward
{
    public interface IRewardModel
    {
        RewardUserData UserData { get; set; }
        RewardData RewardData { get; set; }

        bool IsReady { get; }

        bool IsCancel { get; }

        int CurrentTime { get; }

        int RemainingTime { get; }

        void GetReward(int index);

        void ValidateNextRewardTime();

        void RecordSession();

        void Reset();

        void Cancel();

        void LoadData();
    }
}
