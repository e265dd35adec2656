/*
 * Binds LevelInfoView, which reads LevelInfoModel itself; its registration adds no listeners and
 * dispatches nothing.
 */
using strange.extensions.mediation.impl;

public class LevelInfoMediator : EventMediator<LevelInfoView>
{
    public override void OnRegister()
    {
    }
}
