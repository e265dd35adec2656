/*
 * The route map and level select, reached by Next on the garage: Next saves and the route scene
 * opens the level screen; the level markers show stars and locks from the player's results and
 * select a level on a tap (a locked one bounces and changes nothing; a newly unlocked one
 * sparkles); the route line is drawn up to the newest level, animated after a new unlock; the route
 * camera starts on the last played level, scrolls by a drag and by the page buttons; the level
 * screen's labels, Play (the save, the level load, or the select-control screen on the very first
 * play), Garage and Escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Entity;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.View.Menu.Level;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives the route scene from the garage's Next button and reads back the level markers, the
    /// route line, the route camera and the level screen. AtTheRoute starts a host and lets a setUp
    /// delegate write the player and level models after startup but before Next, so the route is
    /// built from those values. Won builds such a delegate from one star count per level. Marker,
    /// Locked and ActiveStars read a marker's LevelButtonView: its selection, whether its renderer
    /// shows the lock sprite, and how many of its three stars are active. Heard records the listed
    /// events from the moment it is called.
    /// </summary>
    public class RouteTests
    {
        /// <summary>Starts the game, lets setUp play the part of earlier races, then taps Next on the garage.</summary>
        private static GameHost AtTheRoute(Action<IPlayerModel, ILevelModel> setUp = null, float wait = 3, string saveFolder = null)
        {
            var game = new GameHost(saveFolder: saveFolder);
            game.Wait(5);
            // Runs after the five-second startup wait so its values overwrite the loaded ones, and
            // before Next so the route reads them.
            setUp?.Invoke(game.Get<IPlayerModel>(), game.Get<ILevelModel>());
            game.Do("tap NextButton");
            // The default three seconds lets the route scene finish loading; a shorter wait
            // catches the route line mid-animation.
            game.Wait(wait);
            return game;
        }

        /// <summary>The results, LastLevelIndex, NextLevelIndex and LastPlayedLevel as SuccessCommand leaves them after winning these levels.</summary>
        private static Action<IPlayerModel, ILevelModel> Won(params int[] stars)
        {
            return (player, levels) =>
            {
                // Level numbers start at 1, so stars[i] belongs to level i + 1, with an elapsed
                // time of 28.5 s plus i. Won(3, 1) gives level 1 three stars in 28.5 s and level 2
                // one star in 29.5 s; LastLevelIndex and NextLevelIndex become 3 and
                // LastPlayedLevel 2.
                for (int i = 0; i < stars.Length; i++)
                {
                    player.AddResult(new LevelResultVo(i + 1) { StarCount = stars[i], ElapsedTime = 28.5f + i });
                }
                player.LastLevelIndex = player.NextLevelIndex = stars.Length + 1;
                player.LastPlayedLevel = stars.Length;
            };
        }

        private static LevelButtonView Marker(GameHost game, int level)
        {
            return game.Find("LevelButton_" + level).GetComponent<LevelButtonView>();
        }

        private static bool Locked(GameHost game, int level)
        {
            // A marker counts as locked when its renderer holds the very LockSprite object.
            return Marker(game, level).Renderer.sprite == Marker(game, level).LockSprite;
        }

        private static int ActiveStars(LevelButtonView marker)
        {
            return new[] { marker.Star1, marker.Star2, marker.Star3 }.Count(s => s.gameObject.activeSelf);
        }

        [Fact]
        public void NextOnTheGarageSavesAndOpensTheRouteSceneWithTheLevelScreen()
        {
            string saves;
            // The coin value set before Next is read back by a new host on the same folder, which
            // shows that Next saved.
            using (var game = AtTheRoute((player, levels) => player.Coin = 1234))
            {
                Assert.Equal(GameElement.LevelScreen, game.Get<IScreenModel>().Current);
                Assert.True(SceneManager.GetSceneByName("Route").isLoaded);
                Assert.False(SceneManager.GetSceneByName("Garage").isLoaded);
                Assert.NotNull(game.Find("RouteCamera").GetComponent<RouteCameraMediator>());
                // Five markers sit under MapManager; on a fresh save only level 1 is open and
                // selected.
                Assert.Equal(5, game.Find("MapManager").transform.childCount);
                Assert.Equal("Level 1", game.Text("LevelLabel"));
                Assert.True(Marker(game, 1).Selected);
                Assert.All(new[] { 2, 3, 4, 5 }, level => Assert.True(Locked(game, level)));
                saves = game.SaveFolder;
            }

            using (var again = new GameHost(saveFolder: saves))
            {
                again.Wait(1);
                Assert.Equal(1234, again.Get<IPlayerModel>().Coin);
            }
        }

        [Fact]
        public void MarkersShowTheResultsAndATapSelectsAnUnlockedLevel()
        {
            using (var game = AtTheRoute(Won(3, 1)))
            {
                // Won(3, 1) leaves levels 1 and 2 with three and one stars, level 3 open with none
                // and selected as the newest, and levels 4 and 5 locked.
                Assert.Equal(new[] { 3, 1, 0 }, new[] { 1, 2, 3 }.Select(level => ActiveStars(Marker(game, level))));
                Assert.Equal(new[] { false, false, false, true, true }, new[] { 1, 2, 3, 4, 5 }.Select(level => Locked(game, level)));
                Assert.True(Marker(game, 3).Selected);
                Assert.Equal(3, game.Get<ILevelModel>().CurrentLevelIndex);
                // Recording starts after the route opened, so the selection of level 3 at startup
                // is not in the list; the tap on level 1 must add exactly one LevelChange.
                List<object> heard = game.Heard(GameEvent.LevelChange);

                game.Do("tap LevelButton_1");

                Assert.Equal(new object[] { GameEvent.LevelChange }, heard);
                Assert.Equal(1, game.Get<ILevelModel>().CurrentLevelIndex);
                Assert.True(Marker(game, 1).Selected);
                Assert.False(Marker(game, 3).Selected);
                // Level 3, the newest open level, keeps the look of the last level.
                Assert.Same(Marker(game, 3).NormalSprite, Marker(game, 3).Renderer.sprite);
                Assert.Equal("Level 1", game.Text("LevelLabel"));
                // Choosing a marker also updates LastPlayedLevel.
                Assert.Equal(1, game.Get<IPlayerModel>().LastPlayedLevel);
            }
        }

        [Fact]
        public void ATapOnALockedMarkerBouncesWithTheInvalidSoundAndChangesNothing()
        {
            using (var game = AtTheRoute())
            {
                // Both the sound and the level change are recorded, so the test can show the sound
                // came and the change did not.
                List<object> heard = game.Heard(GameEvent.PlayAudio, GameEvent.LevelChange);

                game.Do("tap LevelButton_3");

                Assert.Equal(new object[] { AudioClipType.InvalidClick }, heard);
                Assert.True(Marker(game, 3).wrongAnimation.IsPlaying("MapMarkerBounce"));
                Assert.Equal(1, game.Get<ILevelModel>().CurrentLevelIndex);
                Assert.True(Marker(game, 1).Selected);
                Assert.False(Marker(game, 3).Selected);
                Assert.Equal("Level 1", game.Text("LevelLabel"));
            }
        }

        [Theory]
        [InlineData(false, 5)]
        [InlineData(true, 3)]
        public void TheRouteLineReachesTheNewestLevelAnimatedOnlyAfterANewUnlock(bool unlock, int dotsAtOnce)
        {
            // Won(2, 3) opens level 3, and UnlockLevel marks that opening as new. Sampled after
            // 0.1 s, the line already has all 5 dots without the flag but only 3 with it; both
            // reach 5 after two more seconds.
            using (var game = AtTheRoute((player, levels) => { Won(2, 3)(player, levels); levels.UnlockLevel = unlock; }, wait: 0.1f))
            {
                List<GameObject> dots = game.Find("RouteLine").GetComponent<RouteLineView>().dots;
                Assert.Equal(dotsAtOnce, dots.Count(d => d.activeSelf));

                game.Wait(2);

                // The dots up to level 3: its marker's dot and the ones before it.
                Assert.Equal(5, dots.Count(d => d.activeSelf));
                // Only a new unlock makes the level 3 marker sparkle.
                Assert.Equal(unlock, Marker(game, 3).Sparkles.isPlaying);
                Assert.True(Marker(game, 3).Selected);
                if (unlock)
                {
                    // The marker takes the unlock.
                    Assert.False(game.Get<ILevelModel>().UnlockLevel);
                }
                Assert.Equal(3, game.Get<IPlayerModel>().LastPlayedLevel);
            }
        }

        [Fact]
        public void TheRouteCameraStartsOnTheLastPlayedLevelAndScrollsByDragAndPages()
        {
            using (var game = AtTheRoute(Won(2, 2, 2, 2)))
            {
                Transform camera = game.Find("RouteCamera").transform;
                // Won(2, 2, 2, 2) makes level 4 the last played, so the camera starts on its
                // marker; positions are compared to one decimal place.
                Assert.Equal(Marker(game, 4).transform.position.x, camera.position.x, 1);

                // A drag of -50 along x moves the camera 10 units to the right of marker 4.
                game.Do("drag -50 0");
                game.Wait(2);
                Assert.Equal(Marker(game, 4).transform.position.x + 10, camera.position.x, 1);

                // The first page button moves two pages back from the middle one: 12.8 units a page.
                game.Do("tap PageButton1");
                game.Wait(2);
                // Two pages at 12.8 units each puts the camera 25.6 units left of the dragged
                // position.
                Assert.Equal(Marker(game, 4).transform.position.x + 10 - 25.6f, camera.position.x, 1);
            }
        }

        [Fact]
        public void OnTheLastLevelTheMarkersPastTheShippedLevelsStayHidden()
        {
            // Four wins open level 5, the last of the five levels. It is selected, no sixth marker
            // exists, and the route line shows 9 dots.
            using (var game = AtTheRoute(Won(3, 3, 2, 1)))
            {
                Assert.Equal(5, game.Get<ILevelModel>().LevelList.Count);
                Assert.True(Marker(game, 5).Selected);
                Assert.Null(game.Find("LevelButton_6"));
                Assert.Equal("Level 5", game.Text("LevelLabel"));
                Assert.Equal(9, game.Find("RouteLine").GetComponent<RouteLineView>().dots.Count(d => d.activeSelf));
            }
        }

        [Fact]
        public void TheLevelScreenShowsTheSelectedLevelsTimesAndCoins()
        {
            using (var game = AtTheRoute(Won(3)))
            {
                game.Do("tap LevelButton_1");

                Assert.Equal("Level 1", game.Text("LevelLabel"));
                // Level 1's best time shows as minutes:seconds.milliseconds, and the player's own
                // time comes from Won's 28.5 s. Level 2 has no result, so its own-time label is
                // absent.
                Assert.Equal("00:30.000", game.Text("BestTimeLabel"));
                Assert.Equal("00:28.500", game.Text("YourTimeLabel"));
                Assert.Equal(new[] { "3", "15", "50" }, new[] { "CoinCountLabel", "BonusCountLabel", "SuccessCountLabel" }.Select(game.Text));

                game.Do("tap LevelButton_2");

                Assert.Equal("Level 2", game.Text("LevelLabel"));
                Assert.Equal("00:35.000", game.Text("BestTimeLabel"));
                Assert.Null(game.Find("YourTimeLabel"));
                Assert.Equal(new[] { "4", "20", "65" }, new[] { "CoinCountLabel", "BonusCountLabel", "SuccessCountLabel" }.Select(game.Text));
            }
        }

        [Fact]
        public void PlaySavesTheSelectedLevelAndAsksForTheLevelScene()
        {
            string saves;
            // ControlTypeSelected is set so that Play goes straight to the level rather than to
            // the control selection.
            using (var game = AtTheRoute((player, levels) => { Won(3, 3)(player, levels); player.Settings.ControlTypeSelected = true; }))
            {
                game.Do("tap LevelButton_2");
                List<object> heard = game.Heard(GameEvent.LevelLoadingStarted, GameEvent.SaveGame, GameEvent.LoadLevel);

                game.Do("tap PlayButton");

                // Play must dispatch loading started, save and load level in this order;
                // afterwards the loading screen is current and level 2 is the current level.
                Assert.Equal(new object[] { GameEvent.LevelLoadingStarted, GameEvent.SaveGame, GameEvent.LoadLevel }, heard);
                Assert.Equal(GameElement.LoadingScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(2, game.Get<ILevelModel>().CurrentLevel.Id);
                saves = game.SaveFolder;
            }

            using (var next = new GameHost(saveFolder: saves))
            {
                next.Wait(5);
                // The next session's LastPlayedLevel of 2 shows that the save in that sequence
                // held the selection.
                Assert.Equal(2, next.Get<IPlayerModel>().LastPlayedLevel);
            }
        }

        [Fact]
        public void TheVeryFirstPlayAsksForTheSelectControlScreenInstead()
        {
            using (var game = AtTheRoute())
            {
                // On a fresh save ControlTypeSelected is false, so Play must ask for the
                // select-control screen first, dispatch no LoadLevel, and mark the screen model's
                // FirstLevel.
                List<object> heard = game.Heard(GameEvent.LoadLevel, ScreenEvent.ChangeScreen);

                game.Do("tap PlayButton");

                Assert.Equal(new object[] { GameElement.SelectControlScreen }, heard.Take(1));
                Assert.DoesNotContain(GameEvent.LoadLevel, heard);
                Assert.True(game.Get<IScreenModel>().FirstLevel);
                Assert.False(game.Get<IPlayerModel>().Settings.ControlTypeSelected);
            }
        }

        [Theory]
        [InlineData("tap GarageButton")]
        [InlineData("key Escape")]
        public void GarageAndEscapeGoBackToTheGarage(string input)
        {
            using (var game = AtTheRoute())
            {
                game.Do(input);
                // Three seconds for the scene swap; after it the garage is loaded, the route is
                // unloaded and the level screen is gone.
                game.Wait(3);

                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                Assert.True(SceneManager.GetSceneByName("Garage").isLoaded);
                Assert.False(SceneManager.GetSceneByName("Route").isLoaded);
                Assert.Null(game.Find("LevelScreen(Clone)"));
            }
        }
    }
}
