/*
 * Declares a DataReady event and a service that loads achievements and exposes them as an
 * AcvievementVo list.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Service.Achievements 
{
    public enum AcvievementsEvent
    {
        DataReady,
    }

    public interface IAcvievementsService
    {
        void Load();
        List<AcvievementVo> List { get; }
    }
}
