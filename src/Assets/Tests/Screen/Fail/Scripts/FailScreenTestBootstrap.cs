/*
 * On Awake, empties the scene's ScreenContainer object if it exists, then creates the fail screen
 * test context.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using JetBrains.Annotations;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Screen.Fail.Scripts
{
    public class FailScreenTestBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            GameObject screenContainer = GameObject.Find("ScreenContainer");

            if (screenContainer != null)
            {
                int childCount = screenContainer.transform.childCount;

                // childCount is read once, and child 0 is destroyed on each pass, because
                // DestroyImmediate shifts the next child to index 0.
                for (int i = 0; i < childCount; i++)
                {
                    DestroyImmediate(screenContainer.transform.GetChild(0).gameObject);
                }
            }

            context = new FailScreenTestContext(this);
        }
    }
}
