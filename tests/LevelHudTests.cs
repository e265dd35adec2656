/*
 * The race's HUD and controls: the player's coins and the time counting down from the start trigger,
 * hurrying at 10 s (the collected coins are in LevelPickUpTests); the camera button; the pedals,
 * steering and nitro setting the car controller's inputs from held fingers and keys, the brake
 * reversing when the car is slow (the car's brake or reverse lamps lit), the nitro tank emptying and
 * refilling (the car's exhaust flaming while it burns), and each control type, chosen on the first
 * Play, showing its layout. The HUD's Settings is tested with the quality selector (LevelSceneTests).
 */
using Assets.Scripts.Behaviour;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using EVP;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelHudTests
    {
        [Fact]
        public void HudShowsTheCoinsAndTheTimeHurryingAtTenSeconds()
        {
            using (var game = GameHost.InALevel())
            {
                Assert.Equal(game.Get<IPlayerModel>().Coin.ToString(), game.Text("CoinLabel"));
                game.Do("enter TimerStarter");
                game.Wait(30);
                Assert.Equal("15", game.Text("TimeLabelSeconds"));
                Assert.False(game.Find("TimeLabelSeconds").GetComponent<Animation>().IsPlaying("TimerHurry"));
                Assert.False(game.Find("AudioManager/Time_Is_Up").GetComponent<AudioSource>().isPlaying);
                game.Wait(5.5f);
                Assert.True(game.Find("TimeLabelSeconds").GetComponent<Animation>().IsPlaying("TimerHurry"));
                Assert.True(game.Find("AudioManager/Time_Is_Up").GetComponent<AudioSource>().isPlaying);
                Assert.Equal("09", game.Text("TimeLabelSeconds"));
            }
        }

        [Fact]
        public void CameraButtonTogglesTopAndFollow()
        {
            using (var game = GameHost.InALevel())
            {
                var camera = Camera.main.GetComponent<VehicleCameraController>();
                Assert.Equal(VehicleCameraController.Mode.SmoothFollow, camera.mode);
                Assert.Same(game.Car.transform, camera.target);

                game.Do("tap ChangeCameraButton");
                Assert.Equal(CameraMode.Top, game.Get<IVehicleModel>().CameraMode);
                Assert.Equal(CameraMode.Top, game.Get<IPlayerModel>().Settings.CameraMode);
                Assert.Equal(VehicleCameraController.Mode.MouseOrbit, camera.mode);

                game.Do("tap ChangeCameraButton");
                game.Wait(3);
                Assert.Equal(CameraMode.Follow, game.Get<IPlayerModel>().Settings.CameraMode);
                Assert.Equal(VehicleCameraController.Mode.SmoothFollow, camera.mode);
                // The follow camera sits behind the car at the car's view distance.
                Vector3 car = game.Car.transform.position;
                Assert.InRange(Vector3.Distance(camera.transform.position, car), 3f, 6f);
                Assert.True(camera.transform.position.z < car.z);
            }
        }

        [Fact]
        public void HeldPedalsAndButtonsSetTheCarInputs()
        {
            using (var game = GameHost.InALevel())
            {
                VehicleController car = game.Car.GetComponent<VehicleController>();
                game.Do("hold GasPedal");
                Assert.Equal(1f, car.throttleInput);
                Assert.True(game.Find("GasPedal/Pressed").activeSelf);
                game.Do("hold LeftButton");
                game.Wait(1);
                Assert.InRange(car.steerInput, -1f, -0.8f);
                game.Do("release LeftButton");
                game.Do("release GasPedal");
                game.Wait(1);
                Assert.Equal(0f, car.throttleInput);
                Assert.InRange(car.steerInput, -0.05f, 0f);

                game.Do("hold RightButton");
                game.Wait(1);
                Assert.InRange(car.steerInput, 0.8f, 1f);
            }
        }

        [Fact]
        public void TheWheelTurnsBackAfterATouchLiftedWithoutADrag()
        {
            using (var game = GameHost.InALevel(controls: ControlType.F))
            {
                VehicleController car = game.Car.GetComponent<VehicleController>();
                game.Do("hold SteeringWheel");
                game.Do("drag -100 100");
                game.Do("release SteeringWheel");
                // Touched again while it turns back, and lifted where it was put down.
                game.Do("tap SteeringWheel");
                game.Wait(1);
                Assert.Equal(0f, car.steerInput);
            }
        }

        [Fact]
        public void KeysSetTheCarInputs()
        {
            using (var game = GameHost.InALevel())
            {
                VehicleController car = game.Car.GetComponent<VehicleController>();
                game.Do("hold W");
                game.Wait(0.5f);
                Assert.Equal(1f, car.throttleInput);
                game.Do("release W");
                Assert.Equal(0f, car.throttleInput);

                game.Do("key S");
                Assert.Equal(1f, car.brakeInput);

                game.Wait(2);
                game.Do("hold Space");
                Assert.Equal(1f, car.nosInput);
                game.Do("release Space");
                Assert.Equal(0f, car.nosInput);
            }
        }

        [Theory]
        [InlineData(0f, true)]
        [InlineData(10f, false)]
        public void BrakeReversesWhenTheCarIsSlowAndLightsItsLamps(float speed, bool reverses)
        {
            using (var game = GameHost.InALevel())
            {
                GameObject go = game.Car;
                VehicleController car = go.GetComponent<VehicleController>();
                GameObject brakeLamps = go.transform.Find("BrakeLamps").gameObject;
                GameObject rearLamps = go.transform.Find("RearLamps").gameObject;
                // The speed the car's physics would have given it (the stand-in moves nothing by itself).
                go.GetComponent<Rigidbody>().velocity = go.transform.forward * speed;

                game.Do("hold BrakePedal");
                game.Wait(0.2f);
                Assert.Equal(reverses, car.reverseMode);
                Assert.Equal(reverses ? -1f : 0f, car.throttleInput);
                Assert.Equal(reverses ? 0f : 1f, car.brakeInput);
                Assert.Equal(reverses, rearLamps.activeSelf);
                Assert.Equal(!reverses, brakeLamps.activeSelf);

                game.Do("release BrakePedal");
                Assert.False(car.reverseMode);
                Assert.Equal(0f, car.throttleInput);
                Assert.Equal(0f, car.brakeInput);
                Assert.False(rearLamps.activeSelf);
                Assert.False(brakeLamps.activeSelf);
            }
        }

        [Fact]
        public void NosTankEmptiesWhileHeldFlamingTheExhaustAndRefills()
        {
            using (var game = GameHost.InALevel())
            {
                VehicleController car = game.Car.GetComponent<VehicleController>();
                var exhaust = game.Car.GetComponentInChildren<CarExhaustControllerView>();
                var tank = game.Find("NosSlider").GetComponent<UnityEngine.UI.Slider>();
                game.Wait(23);
                Assert.Equal(car.nosTankCapacity, tank.maxValue);
                Assert.True(tank.value >= tank.maxValue);
                Assert.True(game.Find("NosButton/FullNosBackground").activeSelf);

                game.Do("hold NosButton");
                Assert.Equal(1f, car.nosInput);
                game.Wait(0.2f);
                Assert.True(exhaust.burstSoundFX.isPlaying);
                Assert.True(exhaust.flameLoopSoundFX.isPlaying);
                Assert.All(exhaust.particles, p => Assert.Equal(0.4f, p.main.startLifetimeMultiplier));
                // A full tank lasts seconds: a second on, the nitro still burns and the tank is lower.
                game.Wait(1);
                Assert.Equal(1f, car.nosInput);
                Assert.True(tank.value < tank.maxValue);
                for (int frames = 0; car.nosInput > 0f && frames < 400; frames++)
                {
                    game.Wait(1 / 30f);
                }
                // The tank ran dry: the nitro stops by itself and can't start again below a quarter.
                Assert.Equal(0f, car.nosInput);
                Assert.True(tank.value < tank.maxValue * 0.25f);
                Assert.False(exhaust.burstSoundFX.isPlaying);
                game.Do("release NosButton");
                game.Do("hold NosButton");
                Assert.Equal(0f, car.nosInput);
                game.Do("release NosButton");

                game.Wait(23);
                Assert.True(tank.value >= tank.maxValue);
                game.Do("hold NosButton");
                Assert.Equal(1f, car.nosInput);
            }
        }

        /// <summary>The control type chosen on the first Play is kept and its layout shown, and its way of steering
        /// turns the car left (C has no steering of its own; E's is B's, its nitro button is tested above).</summary>
        [Theory]
        [InlineData(ControlType.A, "TiltSteering", "tilt -1")]
        [InlineData(ControlType.B, "LeftButton", "hold LeftButton")]
        [InlineData(ControlType.C, "GasPedal", null)]
        [InlineData(ControlType.D, "SwipeArea", "hold SwipeArea", "drag -100 100")]
        [InlineData(ControlType.E, "NosButton", null)]
        [InlineData(ControlType.F, "SteeringWheel", "hold A")]
        public void EachControlTypeShowsItsLayout(ControlType type, string control, params string[] steerLeft)
        {
            using (var game = GameHost.InALevel(controls: type))
            {
                // Chosen on the first Play's select-control screen.
                Assert.True(game.Get<IPlayerModel>().Settings.ControlTypeSelected);
                Assert.Equal(type, game.Get<IPlayerModel>().Settings.ControllerType);
                GameObject layout = game.Find("ControlsContainer/Type" + type);
                Assert.NotNull(layout);
                Assert.Single(game.Find("ControlsContainer").GetComponentsInChildren<Transform>(false), t => t.name.StartsWith("Type"));
                Assert.NotNull(game.Find("Type" + type + "/" + control));

                VehicleController car = game.Car.GetComponent<VehicleController>();
                foreach (string line in steerLeft ?? new string[0])
                {
                    game.Do(line);
                }
                game.Wait(1);
                if (steerLeft != null)
                {
                    Assert.True(car.steerInput < -0.3f, type + ": " + car.steerInput);
                }

                // The device and the keys are left as they were for the next test.
                foreach (string line in steerLeft ?? new string[0])
                {
                    game.Do(line.StartsWith("hold ") ? "release " + line.Substring(5) : line.StartsWith("tilt ") ? "tilt 0" : "");
                }
            }
        }
    }
}
