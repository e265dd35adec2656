/*
 * Carries one scene load request through SceneModel: bundle name and path, target layer, the
 * loaded bundle and an optional completion callback.
 */
using Assets.Scripts.Enum;
using System;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class LoadData : IDisposable
    {
        public LoadData()
        {
        }

        public string Name { get; set; }
        public string SceneName { get; set; }
        public string Path { get; set; }
        public SceneLayer Layer { get; set; }
        public AssetBundle Bundle { get; set; }
        public Action OnComplete { get; set; }

        /// <summary>
        /// Only drops the bundle reference; SceneModel.Clear unloads the bundle before calling
        /// this.
        /// </summary>
        public void Dispose()
        {
            Bundle = null;
        }
    }
}
