/*
 * The level's scene pieces that the code joins: the ghost car (a run recorded, the better one kept in
 * the level's ghost file, replayed on the next run from the success screen's Retry), the sky clouds,
 * the blob shadow and the sun following the quality setting (the selector of the settings screen
 * opened from the HUD, which pauses the race and closes to the pause screen; the auto quality
 * identifier on the first race). The car's lamps and exhaust are tested with the controls that light
 * them (LevelHudTests), its respawn effect with the checkpoint continue (LevelFailTests).
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.BlobShadows;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using GhostCar;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelSceneTests
    {
        private static GhostCarView.GhostInfo Kept(GameHost game)
        {
            GhostCarView.GhostInfo kept = null;
            GhostCarTools.DeserializeGhost(Path.Combine(game.SaveFolder, "ghost1"), ref kept);
            return kept;
        }

        [Fact]
        public void AFinishedRunIsRecordedAndTheNextRunReplaysIt()
        {
            using (var game = GameHost.InALevel())
            {
                Vector3 start = game.Car.transform.position;
                var driven = new Vector3(3, 1, 40);
                game.Do("enter TimerStarter");
                game.Wait(1);
                // Where the car's physics would have taken it.
                game.Car.transform.position = driven;
                game.Wait(1);
                game.Do("enter FinishLine(Clone)");
                game.Wait(5);

                GhostCarView.GhostInfo kept = Kept(game);
                Assert.Equal("Jeep", kept.carName);
                Assert.True(kept.isFirst);
                Assert.Equal(start, kept.ghostTransform[0].p);
                Assert.Equal(driven, kept.ghostTransform[kept.ghostTransform.Count - 1].p);

                // The same level again: the success screen's Retry.
                game.Do("tap RetryButton");
                game.Wait(3);
                GameObject ghost = game.Find("JeepGhost(Clone)");
                Assert.NotNull(ghost);
                Assert.Equal(kept.ghostTransform.Count, ghost.GetComponent<GhostCarMovement>().ghostTransform.Count);
                Assert.NotEqual(driven, ghost.transform.position);
                game.Wait(6);
                Assert.Equal(driven, ghost.transform.position);
            }
        }

        [Theory]
        [InlineData(false, 1f, true)]
        [InlineData(false, 30f, false)]
        [InlineData(true, 99999f, false)]
        public void AFinishKeepsTheBetterGhost(bool keptFailed, float keptTime, bool keptStays)
        {
            string saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(saves);
            var older = new GhostCarView.GhostInfo { carName = "Buggy", isFailed = keptFailed, elapsedTime = keptTime };
            older.ghostTransform.Add(new GhostCarView.GhostTransform { p = new Vector3(0, 0, 5) });
            GhostCarTools.SerializeGhost(Path.Combine(saves, "ghost1"), older);

            using (var game = GameHost.InALevel(saveFolder: saves))
            {
                // The kept run is replayed by its own car.
                Assert.NotNull(game.Find("BuggyGhost(Clone)"));
                game.Race(2);
                game.Wait(3);

                GhostCarView.GhostInfo kept = Kept(game);
                Assert.Equal(keptStays ? "Buggy" : "Jeep", kept.carName);
                Assert.Equal(keptStays ? keptTime : game.Get<IGameModel>().LastResult.ElapsedTime, kept.elapsedTime);
                Assert.False(kept.isFailed);
                // The finish puts the ghost away.
                Assert.Null(game.Find("BuggyGhost(Clone)"));
            }
        }

        [Fact]
        public void TheSkyCloudsDrift()
        {
            using (var game = GameHost.InALevel())
            {
                SkyCloudsMoverView[] clouds = UnityEngine.Object.FindObjectsOfType<SkyCloudsMoverView>();
                Assert.Equal(10, clouds.Length);
                // The cloud farthest from the left end (-40) drifts on; one there is shrinking to wrap.
                Transform cloud = clouds.MaxBy(c => c.transform.localPosition.x).transform;
                float x = cloud.localPosition.x;
                game.Wait(1);
                Assert.True(cloud.localPosition.x < x);
            }
        }

        [Fact]
        public void TheQualitySelectorInARaceSetsTheShadowAndTheLight()
        {
            using (var game = GameHost.InALevel())
            {
                game.Wait(4);
                var shadow = game.Car.GetComponent<BlobShadowToggler>();
                var sun = game.Find("DirectionalLight").GetComponent<LightQualityController>();
                // The HUD's Settings pauses the race.
                game.Do("tap SettingsButton");
                game.Wait(1);
                Assert.Equal(GameState.Pause, game.Get<IGameModel>().State);

                game.Do("tap NextQualityButton");
                Assert.Equal(0, QualitySettings.GetQualityLevel());
                Assert.True(shadow.BlobShadow.enabled);
                Assert.False(sun.GetComponent<Light>().enabled);
                Assert.All(sun.materials, m => Assert.Same(sun.unlitShader, m.shader));

                game.Do("tap PreviousQualityButton");
                Assert.Equal(2, QualitySettings.GetQualityLevel());
                Assert.False(shadow.BlobShadow.enabled);
                Assert.True(sun.GetComponent<Light>().enabled);
                Assert.All(sun.materials, m => Assert.Same(sun.lightingShader, m.shader));

                // Close goes back to the pause screen, whose Resume returns to the race.
                game.Do("tap CloseButton");
                game.Wait(1);
                Assert.Equal(GameElement.PauseScreen, game.Get<IScreenModel>().Current);
            }
        }

        [Fact]
        public void TheFirstRaceMeasuresTheQualityAndTheNextDoesNot()
        {
            using (var game = GameHost.AtTheGarage())
            {
                game.Do("tap NextButton");
                game.Wait(3);
                game.Do("tap PlayButton");
                game.Wait(1);
                game.Do("tap ConfirmControlButton");
                game.Wait(1);
                IPlayerModel player = game.Get<IPlayerModel>();
                var shadow = game.Car.GetComponent<BlobShadowToggler>();
                Assert.Equal("Graphics quality", game.Text("AlertPanel(Clone)/TitleLabel"));
                Assert.False(PlayerPrefs.HasKey("QualityIdentifier"));
                Assert.Equal(0, player.Settings.Quality);
                Assert.True(shadow.BlobShadow.enabled);

                game.Wait(4);
                Assert.Null(game.Find("AlertPanel(Clone)"));
                // The stand-in's 30 frames a second clear the high quality's bar.
                Assert.True(PlayerPrefs.HasKey("QualityIdentifier"));
                Assert.Equal(2, player.Settings.Quality);
                Assert.Equal(2, QualitySettings.GetQualityLevel());
                Assert.False(shadow.BlobShadow.enabled);
                Assert.True(game.Find("DirectionalLight").GetComponent<Light>().enabled);

                // The next race: the pause screen's Retry.
                game.Do("tap PauseButton");
                game.Wait(1);
                game.Do("tap RetryButton");
                game.Wait(2);
                Assert.Null(game.Find("AlertPanel(Clone)"));
                Assert.False(game.Car.GetComponent<BlobShadowToggler>().BlobShadow.enabled);
            }
        }
    }
}
