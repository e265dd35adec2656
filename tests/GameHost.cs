/*
 * Test helper: starts the game as the Player does (its scene table), with a save folder of the test's
 * own, and reaches into the running contexts for the models.
 */
using System;
using System.IO;
using Player;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public sealed class GameHost : IDisposable
    {
        public GameHost(string scene = "Main", string saveFolder = null)
        {
            SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Host.Start(scene, SaveFolder);
        }

        public string SaveFolder { get; }

        /// <summary>The game started on Main and run until the garage is open.</summary>
        public static GameHost AtTheGarage(string saveFolder = null)
        {
            var game = new GameHost(saveFolder: saveFolder);
            game.Wait(5);
            return game;
        }

        /// <summary>The game started on Main, through the route's Play (and the very first play's control choice) into level 1's race.</summary>
        public static GameHost InALevel(string saveFolder = null)
        {
            GameHost game = AtTheGarage(saveFolder);
            game.Do("tap NextButton");
            game.Wait(3);
            game.Do("tap PlayButton");
            game.Wait(1);
            if (game.Find("ConfirmControlButton") != null)
            {
                game.Do("tap ConfirmControlButton");
            }
            game.Wait(3);
            return game;
        }

        public T Get<T>()
        {
            return ((MVCSContext)Context.firstContext).injectionBinder.GetInstance<T>();
        }

        /// <summary>An event on the first context's dispatcher, as a part of the game outside the tested screen sends it.</summary>
        public void Dispatch(object key, object data = null)
        {
            ((MVCSContext)Context.firstContext).dispatcher.Dispatch(key, data);
        }

        public void Wait(float seconds)
        {
            Host.Run(seconds);
        }

        /// <summary>One of the Player's input lines (tap, key, type, enter, wait, show); fails on what the Player reports as an error.</summary>
        public string Do(string line)
        {
            string output = Host.Execute(line);
            Assert.False(output != null && (output.StartsWith("no ") || output.StartsWith("unknown")), output);
            return output;
        }

        public GameObject Find(string name)
        {
            return GameObject.Find(name);
        }

        public string Text(string name)
        {
            return Find(name).GetComponent<UnityEngine.UI.Text>().text;
        }

        public void Quit()
        {
            Host.Quit();
        }

        public void Dispose()
        {
            Engine.Reset();
        }
    }
}
