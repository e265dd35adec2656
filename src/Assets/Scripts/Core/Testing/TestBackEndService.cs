using Assets.Scripts.Service.BackEnd;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Core.Testing
{
    public class TestBackEndService : IBackEndService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public void Login()
        {
            Connected = true;
            dispatcher.Dispatch(BackEndEvent.LoggedIn);
            // DataReady is sent right after LoggedIn although no data is loaded; GetData returns
            // default for any T, which is null for reference types.
            dispatcher.Dispatch(BackEndEvent.DataReady);
        }

        public void LoadData()
        {
        }

        public T GetData<T>()
        {
            return default(T);
        }

        public void ShowSaveManager()
        {
        }

        public void SaveGame(object savedData)
        {
        }

        public void SaveGame(object savedData, Texture2D icon)
        {
        }

        public void SetTemplate(object data)
        {
        }

        public byte[] EmptyData { get; set; }
        public bool Connected { get; set; }
        public string Username { get; set; }
        public string Filename { get; set; }

        public byte[] ToByteArray(object data)
        {
            return null;
        }

        public void Logout()
        {
            Connected = false;
            dispatcher.Dispatch(BackEndEvent.Logout);
            // Logout also ends with DataReady, so listeners refresh after both login and logout.
            dispatcher.Dispatch(BackEndEvent.DataReady);
        }

        public void Clear()
        {
        }

        public bool IsDataVersionValid<T>()
        {
            // Always reports the stored data version as invalid.
            return false;
        }
    }
}
