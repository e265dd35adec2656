/*
 * The level's scene pieces that the code joins: the ghost car (a run recorded, the better one kept in
 * the level's ghost file, replayed on the next run), the car's brake and reverse lamps, the exhaust
 * on NOS, the respawn effect after a checkpoint continue, the sky clouds, the blob shadow and the sun
 * following the quality setting (the settings screen's selector in a race, the auto quality
 * identifier on the first race). The HUD controls, the continue panel and the success screen are
 * other areas: where these tests need them, they send the events that those parts of the game send.
 */
using System;
using System.IO;
using Assets.Scripts.BlobShadows;
using Assets.Scripts.Entity;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using GhostCar;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelSceneTests
    {
        private static GameObject Car(GameHost game)
        {
            return game.Get<IVehicleModel>().Vehicle;
        }

        /// <summary>The race run from the start trigger to the finish line, until the finish has saved the ghost.</summary>
        private static void Finish(GameHost game)
        {
            game.Do("enter TimerStarter");
            game.Wait(2);
            game.Do("enter FinishLine(Clone)");
            game.Wait(3);
        }

        /// <summary>The same level again, as the success screen's Retry loads it.</summary>
        private static void RunAgain(GameHost game)
        {
            game.Get<ILevelModel>().CurrentLevelIndex--;
            game.Dispatch(GameEvent.LoadLevel);
            game.Wait(3);
        }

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
                Vector3 start = Car(game).transform.position;
                var driven = new Vector3(3, 1, 40);
                game.Do("enter TimerStarter");
                game.Wait(1);
                // Where the car's physics would have taken it.
                Car(game).transform.position = driven;
                game.Wait(1);
                game.Do("enter FinishLine(Clone)");
                game.Wait(3);

                GhostCarView.GhostInfo kept = Kept(game);
                Assert.Equal("Jeep", kept.carName);
                Assert.True(kept.isFirst);
                Assert.Equal(start, kept.ghostTransform[0].p);
                Assert.Equal(driven, kept.ghostTransform[kept.ghostTransform.Count - 1].p);

                RunAgain(game);
                GameObject ghost = game.Find("JeepGhost(Clone)");
                Assert.NotNull(ghost);
                Assert.Equal(kept.ghostTransform.Count, ghost.GetComponent<GhostCarMovement>().ghostTransform.Count);
                Assert.NotEqual(driven, ghost.transform.position);
                game.Wait(6);
                Assert.Equal(driven, ghost.transform.position);
                Assert.Empty(Engine.Errors);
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

            using (var game = GameHost.InALevel(saves))
            {
                // The kept run is replayed by its own car.
                Assert.NotNull(game.Find("BuggyGhost(Clone)"));
                Finish(game);

                GhostCarView.GhostInfo kept = Kept(game);
                Assert.Equal(keptStays ? "Buggy" : "Jeep", kept.carName);
                Assert.Equal(keptStays ? keptTime : game.Get<IGameModel>().LastResult.ElapsedTime, kept.elapsedTime);
                Assert.False(kept.isFailed);
                // The finish puts the ghost away.
                Assert.Null(game.Find("BuggyGhost(Clone)"));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void BrakeAndReverseLightTheirLamps()
        {
            using (var game = GameHost.InALevel())
            {
                Transform car = Car(game).transform;
                Assert.False(car.Find("BrakeLamps").gameObject.activeSelf);

                // As the brake and reverse controls send them.
                game.Dispatch(GameEvent.Brake, true);
                Assert.True(car.Find("BrakeLamps").gameObject.activeSelf);
                game.Dispatch(GameEvent.Reverse, true);
                game.Dispatch(GameEvent.Brake, false);
                Assert.True(car.Find("RearLamps").gameObject.activeSelf);
                Assert.False(car.Find("BrakeLamps").gameObject.activeSelf);
                game.Dispatch(GameEvent.Reverse, false);
                Assert.False(car.Find("RearLamps").gameObject.activeSelf);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void NosFlamesTheExhaust()
        {
            using (var game = GameHost.InALevel())
            {
                var exhaust = Car(game).GetComponentInChildren<CarExhaustControllerView>();

                // As the NOS button sends it while pressed.
                game.Dispatch(CarExhaustEvents.RequestPlayExhaustAnim);
                game.Wait(0.2f);
                Assert.True(exhaust.burstSoundFX.isPlaying);
                Assert.True(exhaust.flameLoopSoundFX.isPlaying);
                Assert.All(exhaust.particles, p => Assert.Equal(0.4f, p.main.startLifetimeMultiplier));

                game.Dispatch(CarExhaustEvents.RequestStopExhaustAnim);
                Assert.False(exhaust.burstSoundFX.isPlaying);
                game.Wait(1);
                Assert.False(exhaust.flameLoopSoundFX.isPlaying);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void ACheckpointContinueRespawnsTheCarWithItsEffect()
        {
            using (var game = GameHost.InALevel())
            {
                // The level's first start is no respawn.
                Assert.False(Car(game).GetComponent<Animation>().isPlaying);
                game.Do("enter TimerStarter");
                game.Do("enter CheckPoint(Clone)");

                // As the continue panel reloads the level once paid for.
                game.Dispatch(GameEvent.LoadLevel);
                game.Wait(3);
                GameObject car = Car(game);
                Assert.Equal(game.Get<IGameModel>().LastCheckPoint.transform.position, car.transform.position);
                Assert.True(car.GetComponent<Animation>().isPlaying);

                game.Wait(8);
                Assert.False(car.GetComponent<Animation>().isPlaying);
                Assert.True(car.transform.Find("Body").gameObject.activeSelf);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void TheSkyCloudsDrift()
        {
            using (var game = GameHost.InALevel())
            {
                SkyCloudsMoverView[] clouds = UnityEngine.Object.FindObjectsOfType<SkyCloudsMoverView>();
                Assert.Equal(10, clouds.Length);
                float x = clouds[0].transform.localPosition.x;
                game.Wait(1);
                Assert.True(clouds[0].transform.localPosition.x < x);
            }
        }

        [Fact]
        public void TheQualitySelectorInARaceSetsTheShadowAndTheLight()
        {
            using (var game = GameHost.InALevel())
            {
                game.Wait(4);
                var shadow = Car(game).GetComponent<BlobShadowToggler>();
                var sun = game.Find("DirectionalLight").GetComponent<LightQualityController>();
                game.Do("tap SettingsButton");
                game.Wait(1);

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
                Assert.Empty(Engine.Errors);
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
                var shadow = Car(game).GetComponent<BlobShadowToggler>();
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

                game.Dispatch(GameEvent.LoadLevel);
                game.Wait(2);
                Assert.Null(game.Find("AlertPanel(Clone)"));
                Assert.False(Car(game).GetComponent<BlobShadowToggler>().BlobShadow.enabled);
                Assert.Empty(Engine.Errors);
            }
        }
    }
}
