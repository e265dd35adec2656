using System.Collections.Generic;
using Assets.Scripts.Service;
using Assets.Scripts.Service.Achievements;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.Core.Testing
{
    public class TestAchievementsService : IAcvievementsService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }

        public void Load()
        {
            // The list is three sample records, ids 1, 2 and 3, each repeated three times, so
            // consumers receive nine rows with duplicate ids; each carries a level, progress as
            // CurrentSteps out of TotalSteps, and a reward given as a Type string and an Amount.
            List = new List<AcvievementVo>()
            {
            	new AcvievementVo() {Id = "1", Description = "50 Bölümü Tamamla", Level = 1, CurrentSteps = 23, TotalSteps = 50, Reward = new RewardVo{Amount = 10, Type = "Coin"}},
                new AcvievementVo() {Id = "2", Description = "5 Araba Satın Al", Level = 1, CurrentSteps = 23, TotalSteps = 5, Reward = new RewardVo{Amount = 20, Type = "Diamond"}},
                new AcvievementVo() {Id = "3", Description = "60 Başarılı Rampa Atlayışı Yap", Level = 2, CurrentSteps = 35, TotalSteps = 60, Reward = new RewardVo{Amount = 15, Type = "Coin"}},
                new AcvievementVo() {Id = "1", Description = "50 Bölümü Tamamla", Level = 1, CurrentSteps = 23, TotalSteps = 50, Reward = new RewardVo{Amount = 10, Type = "Coin"}},
                new AcvievementVo() {Id = "2", Description = "5 Araba Satın Al", Level = 1, CurrentSteps = 23, TotalSteps = 5, Reward = new RewardVo{Amount = 20, Type = "Diamond"}},
                new AcvievementVo() {Id = "3", Description = "60 Başarılı Rampa Atlayışı Yap", Level = 2, CurrentSteps = 35, TotalSteps = 60, Reward = new RewardVo{Amount = 15, Type = "Coin"}},
                new AcvievementVo() {Id = "1", Description = "50 Bölümü Tamamla", Level = 1, CurrentSteps = 23, TotalSteps = 50, Reward = new RewardVo{Amount = 10, Type = "Coin"}},
                new AcvievementVo() {Id = "2", Description = "5 Araba Satın Al", Level = 1, CurrentSteps = 23, TotalSteps = 5, Reward = new RewardVo{Amount = 20, Type = "Diamond"}},
                new AcvievementVo() {Id = "3", Description = "60 Başarılı Rampa Atlayışı Yap", Level = 2, CurrentSteps = 35, TotalSteps = 60, Reward = new RewardVo{Amount = 15, Type = "Coin"}},
            };
            // Dispatched after List is assigned, so listeners reading List on DataReady see the
            // new data.
            dispatcher.Dispatch(AcvievementsEvent.DataReady);
        }

        public List<AcvievementVo> List { get; private set; }
    }
}
