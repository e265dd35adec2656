/*
 * The back end that keeps the save on the device: the player's data is a BinaryFormatter stream of
 * PlayerModel, in Base64, under PlayerPrefs[Application.identifier] (read the way VersionUpdater
 * reads it, through its restricted binder). Login is immediate; LoadData reads the save and reports
 * DataReady; GetData gives the saved data, or the template set before login when there is none.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Service.BackEnd
{
    public class LocalSaveService : IBackEndService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        /// <summary>
        /// _template is what GetData falls back to when nothing of the asked type is loaded; _data
        /// holds the object last loaded or saved.
        /// </summary>
        private object _template;
        private object _data;

        public bool Connected { get; private set; }

        public string Username
        {
            get { return string.Empty; }
        }

        public string Filename
        {
            get { return Application.identifier; }
        }

        public void Login()
        {
            Connected = true;
            dispatcher.Dispatch(BackEndEvent.LoggedIn);
        }

        public void LoadData()
        {
            // GetString gives an empty string for a missing key, so a first run skips decoding and
            // keeps _data null.
            string saved = PlayerPrefs.GetString(Application.identifier);
            if (!string.IsNullOrEmpty(saved))
            {
                try
                {
                    using (var stream = new MemoryStream(Convert.FromBase64String(saved)))
                    {
                        // Bad Base64 or a stream the binder refuses lands in the catch, which only
                        // logs, so _data keeps its earlier value.
                        _data = new BinaryFormatter { Binder = new VersionUpdater.RestrictedBinder() }.Deserialize(stream);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning("The save couldn't be read: " + e.Message);
                }
            }
            Debug.Log(_data != null ? "The save is loaded." : "No save yet: a new player.");
            // DataReady goes out whether or not a save was read.
            dispatcher.Dispatch(BackEndEvent.DataReady);
        }

        public T GetData<T>()
        {
            // If the loaded object is not a T, e.g. an older save type, the template is returned
            // instead.
            return _data is T data ? data : (T)_template;
        }

        public bool IsDataVersionValid<T>()
        {
            // Lets callers tell a save of the current type from an older or missing one before
            // calling GetData.
            return _data is T;
        }

        public void ShowSaveManager()
        {
        }

        public void SaveGame(object savedData)
        {
            using (var stream = new MemoryStream())
            {
                // Writing uses a plain formatter; the restricted binder only takes part in
                // reading.
                new BinaryFormatter().Serialize(stream, savedData);
                PlayerPrefs.SetString(Application.identifier, Convert.ToBase64String(stream.ToArray()));
            }
            PlayerPrefs.Save();
            // Keeping the saved object lets GetData return it at once without reading PlayerPrefs
            // again.
            _data = savedData;
            dispatcher.Dispatch(BackEndEvent.Saved);
        }

        /// <summary>
        /// The icon is not used; the data is saved as in the one-argument overload.
        /// </summary>
        public void SaveGame(object savedData, Texture2D icon)
        {
            SaveGame(savedData);
        }

        public void SetTemplate(object data)
        {
            _template = data;
        }

        public void Logout()
        {
            Connected = false;
            dispatcher.Dispatch(BackEndEvent.Logout);
        }

        public void Clear()
        {
            // Clear drops the loaded data and the stored key but keeps the template and the
            // Connected state.
            _data = null;
            PlayerPrefs.DeleteKey(Application.identifier);
            PlayerPrefs.Save();
        }
    }
}
