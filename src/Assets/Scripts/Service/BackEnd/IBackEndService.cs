/*
 * Contract for a back end save service: login, loading data, reading it as a generic type with a
 * version check, saving with an optional Texture2D icon, setting a template, and clearing.
 */
using UnityEngine;

namespace Assets.Scripts.Service.BackEnd
{
    public interface IBackEndService
    {
        void Login();
        void LoadData();

        T GetData<T>();

        bool IsDataVersionValid<T>();
        void ShowSaveManager();
        void SaveGame(object savedData);
        void SaveGame(object savedData, Texture2D icon);
        void SetTemplate(object data);
        bool Connected { get; }

        string Username { get; }
        string Filename { get; }

        void Logout();

        void Clear();
    }
}
