/*
 * Test helper: starts the game as the Player does (its scene table), with a save folder of the test's
 * own, reaches into the running contexts for the models and the events, keeps what the game logs,
 * takes the game into a level's race and through it to the finish line, and fails a test on an exception
 * the game logged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using NordeTia;
using Player;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public sealed class GameHost : IDisposable
    {
        private readonly ConcurrentQueue<string> _log = new ConcurrentQueue<string>();

        public GameHost(string scene = "Main", string saveFolder = null)
        {
            Application.logMessageReceived += OnLog;
            // A new app: no ad service made and no interstitial shown yet (static, they outlive a test's game).
            Ads.instance = null;
            typeof(Ads).GetField("lastAdTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MinValue);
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

        /// <summary>A test scene started as its checker does: two seconds, a preset's key typed, a second more.</summary>
        public static GameHost InATestScene(string scene, string key = "1", float seconds = 1)
        {
            var game = new GameHost(scene);
            game.Wait(2);
            game.Do("type " + key);
            game.Wait(seconds);
            return game;
        }

        /// <summary>The game started on Main and played into a level's race, as PlayLevel.</summary>
        public static GameHost InALevel(int level = 1, ControlType? controls = null, string saveFolder = null)
        {
            GameHost game = AtTheGarage(saveFolder);
            game.PlayLevel(level, controls);
            return game;
        }

        /// <summary>From the garage into the race of the level, as a player who has won the levels before it
        /// (three stars each): Next, the route's Play and, on the very first play, the control type chosen
        /// (the one shown first unless controls says which).</summary>
        public void PlayLevel(int level = 1, ControlType? controls = null)
        {
            IPlayerModel player = Get<IPlayerModel>();
            for (int i = 1; i < level; i++)
            {
                player.AddResult(new LevelResultVo(i) { StarCount = 3, ElapsedTime = 20 });
                player.LastLevelIndex = player.NextLevelIndex = i + 1;
                player.LastPlayedLevel = i;
            }
            Do("tap NextButton");
            Wait(3);
            Do("tap PlayButton");
            Wait(1);
            if (Find("ConfirmControlButton") != null)
            {
                int steps = ((int)(controls ?? player.Settings.ControllerType) - (int)player.Settings.ControllerType + 6) % 6;
                for (int i = 0; i < steps; i++)
                {
                    Do("tap NextControlButton");
                }
                Do("tap ConfirmControlButton");
            }
            Wait(3);
        }

        /// <summary>The car passes the start trigger, drives for that long and reaches the finish line.</summary>
        public void Race(float seconds)
        {
            Do("enter TimerStarter");
            Wait(seconds);
            Do("enter FinishLine(Clone)");
        }

        /// <summary>The player's car in the race.</summary>
        public GameObject Car
        {
            get { return Get<IVehicleModel>().Vehicle; }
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

        /// <summary>The events of these keys that reach the first context from now on, in order, with their data (the key where there is none).</summary>
        public List<object> Heard(params object[] keys)
        {
            var heard = new List<object>();
            foreach (object key in keys)
            {
                ((MVCSContext)Context.firstContext).dispatcher.AddListener(key, e => heard.Add(e.data ?? e.type));
            }
            return heard;
        }

        /// <summary>How many of the lines logged since the game started begin so.</summary>
        public int Logged(string start)
        {
            return _log.Count(line => line.StartsWith(start));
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

        /// <summary>Ends the game; fails the test on an exception the game logged that the test did not take off Engine.Errors.</summary>
        public void Dispose()
        {
            Exception[] errors = Engine.Errors.ToArray();
            Engine.Reset();
            Application.logMessageReceived -= OnLog;
            Assert.Empty(errors);
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            _log.Enqueue(condition);
        }
    }
}
