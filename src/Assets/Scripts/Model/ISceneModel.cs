/*
 * Contract for loading scenes into the three SceneLayer slots, reloading or clearing layers, and
 * flags for loaded environment, car and garage.
 */
using System;
using Assets.Scripts.Enum;
using Assets.Scripts.View.Menu;

namespace Assets.Scripts.Model
{
    public interface ISceneModel
    {
        /// <summary>
        /// This overload adds a reload flag and an Action to run on completion; both overloads
        /// return bool.
        /// </summary>
        bool LoadScene(string name, SceneLayer layer, bool reload, Action OnComplete);

        bool LoadScene(string name, SceneLayer layer);

        void ReloadLayer(SceneLayer layer);

        void Clear(SceneLayer layer);

        void ClearLayers(SceneLayer[] layers);

        bool EnvironmentLoaded { get; set; }

        bool CarLoaded { get; set; }

        bool GarageLoaded { get; set; }

        ShopType GarageShopType { get; set; }

        bool LevelLoading { get; set; }

        GameElement AfterGarageLoadedScreen { get; set; }

        string LastEnvironment { get; set; }

    }
}
