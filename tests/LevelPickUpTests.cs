/*
 * Level play, pick-ups and level entities: the car (the Player's `enter`) picking a coin (counted, its
 * particle, the HUD's collected coins), a NOS pick-up (its particles, NosCollected for the tank), a timer
 * pick-up (+5 s, told once, the bonus text, the hurry stopped or not) and a fix item (the car's damage lowered, not below 0); and,
 * in level 2, the accelerator strip, the boxes, the attract-NOS trigger (the NOS button shaken), the
 * rock fall, the fragile fence (too slow a hit leaves it whole) and the balloon's drop and mark (the
 * car slips on it).
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Behaviour;
using Assets.Scripts.Entity;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using EVP;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its own level through GameHost.InALevel (level 2 where 2 is passed);
    /// pick-ups are driven with `enter`, and each list from game.Heard records the payloads of its
    /// events, in order, from the moment it is made.
    /// </summary>
    public class LevelPickUpTests
    {
        [Fact]
        public void CoinsAreCountedWithTheirParticleAndShownOnTheHud()
        {
            using (var game = GameHost.InALevel())
            {
                // Made before the first coin, so the list holds only the PlayAudio payloads caused
                // by these two pick-ups.
                List<object> heard = game.Heard(GameEvent.PlayAudio);
                game.Do("enter CoinModel");
                game.Wait(1);
                game.Do("enter CoinModel");
                game.Wait(1);

                Assert.Equal(2, game.Get<IGameModel>().LastResult.CollectedCoin);
                // Each coin emits one particle, so two coins give a count of 2.
                Assert.Equal(2, game.Find("CoinParticles").GetComponent<ParticleSystem>().particleCount);
                // The label reads "20" after these two coins.
                Assert.Equal("20", game.Text("CollectedCoinLabel"));
                // After the two pick-ups, a single CoinView is left under LevelContainer.
                Assert.Single(game.Find("LevelContainer").GetComponentsInChildren<CoinView>());
                Assert.Equal(new object[] { AudioClipType.PickCoin, AudioClipType.PickCoin }, heard);
            }
        }

        [Fact]
        public void NosPickUpPlaysItsParticlesAndTellsTheNosButton()
        {
            using (var game = GameHost.InALevel())
            {
                // Both events are heard into one list; the expected order shows that the effects
                // event is raised before the game event.
                List<object> heard = game.Heard(GameEvent.NosCollected, CollectibleVfxEvents.NosCollected);
                game.Do("enter NosPickUp(Clone)");
                game.Wait(0.5f);

                Assert.Null(game.Find("NosPickUp(Clone)"));
                Assert.True(game.Find("NosParticles").GetComponent<ParticleSystem>().isPlaying);
                Assert.Equal(new object[] { CollectibleVfxEvents.NosCollected, GameEvent.NosCollected }, heard);
            }
        }

        [Fact]
        public void TimerPickUpAddsFiveSecondsAndShowsTheBonus()
        {
            using (var game = GameHost.InALevel())
            {
                IGameModel model = game.Get<IGameModel>();
                game.Do("enter TimerStarter");
                game.Wait(1);
                float before = model.RemainingTime;
                // Made after the clock has started, so the single entry can only come from the
                // pick-up.
                List<object> heard = game.Heard(GameEvent.TimerPickUpCollected);

                game.Do("enter TimerPickUp(Clone)");

                Assert.Single(heard);
                // The range allows the +5 to fall short by up to a tenth of a second of clock run
                // during the step.
                Assert.InRange(model.RemainingTime, before + 4.9f, before + 5f);
                Assert.Equal(1, model.LastResult.CollectedTimer);
                Assert.Equal("+5", game.Text("TimerPickUpText"));
                Assert.True(game.Find("TimerPickUpText").GetComponent<Animation>().isPlaying);
                Assert.True(game.Find("TimeLabelSeconds").GetComponent<Animation>().IsPlaying("TimerAddition"));
                game.Wait(0.5f);
                // The pick-up object is removed half a second later, not at once.
                Assert.Null(game.Find("TimerPickUp(Clone)"));
            }
        }

        [Theory]
        [InlineData(8f, false)]
        [InlineData(3f, true)]
        public void ATimerPickedInTheLastSecondsStopsTheHurryOnlyAboveTenSeconds(float remaining, bool stillHurrying)
        {
            using (var game = GameHost.InALevel())
            {
                game.Do("enter TimerStarter");
                // The race starts at 45 s, so waiting 45 - remaining leaves that much: 37 s waited
                // for 8, 42 s waited for 3. Both are below 10, so the hurry is already playing.
                game.Wait(45 - remaining);
                Assert.True(game.Find("TimeLabelSeconds").GetComponent<Animation>().IsPlaying("TimerHurry"));
                List<object> heard = game.Heard(GameEvent.StopAudio);

                game.Do("enter TimerPickUp(Clone)");

                // 8 + 5 = 13 s is above ten, so Time_Is_Up is stopped and the hurry ends; 3 + 5 =
                // 8 s is still below ten, so no stop is heard.
                Assert.Equal(stillHurrying, !heard.Contains(AudioClipType.Time_Is_Up));
            }
        }

        [Fact]
        public void FixItemLowersTheCarsDamage()
        {
            using (var game = GameHost.InALevel())
            {
                IPlayerModel player = game.Get<IPlayerModel>();
                VehicleStateVo state = player.GetVehicleById(game.Get<IVehicleModel>().CurrentVehicle.Id);
                // The damage is set directly on the player's saved state for the current vehicle;
                // one fix item brings 1 down to 0.
                state.Damage = 1;
                List<object> heard = game.Heard(GameEvent.FixItemCollected);

                game.Do("enter FixItemModel");
                game.Wait(1);

                Assert.Equal(0, state.Damage);
                Assert.Equal(new object[] { GameEvent.FixItemCollected }, heard);
                Assert.True(game.Find("LevelCamera/CollectibleVfx/FixItemVfx").GetComponent<ParticleSystem>().isPlaying);
                Assert.Null(game.Find("FixItem(Clone)"));
            }
        }

        [Fact]
        public void SomethingElseThanTheCarPicksNothing()
        {
            using (var game = GameHost.InALevel())
            {
                IGameModel model = game.Get<IGameModel>();
                float remaining = model.RemainingTime;
                // FailPlane's collider plays the part of something other than the car.
                Collider other = game.Find("EnvironmentBootstrap/FailPlane").GetComponent<Collider>();

                foreach (string pickUp in new[] { "CoinModel", "NosPickUp(Clone)", "TimerPickUp(Clone)", "FixItemModel" })
                {
                    GameObject target = game.Find(pickUp);
                    foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
                    {
                        // Engine.Send calls OnTriggerEnter with that collider on every
                        // MonoBehaviour of the pick-up, without going through the host's `enter`.
                        Engine.Send(behaviour, "OnTriggerEnter", other);
                    }
                    game.Wait(1);
                    // Each pick-up stays active, and the model's coin, timer and time values are
                    // left unchanged.
                    Assert.True(target.activeInHierarchy, pickUp);
                }

                Assert.Equal(0, model.LastResult.CollectedCoin);
                Assert.Equal(0, model.LastResult.CollectedTimer);
                Assert.Equal(remaining, model.RemainingTime);
            }
        }

        [Fact]
        public void TheRoadsEntitiesSpeedTheCarKnockTheBoxesDropTheRocksAndPointAtTheNos()
        {
            using (var game = GameHost.InALevel(2))
            {
                Assert.Equal(2, game.Get<ILevelModel>().CurrentLevel.Id);
                Rigidbody car = game.Car.GetComponent<Rigidbody>();
                List<object> heard = game.Heard(GameEvent.AttractNosButton);

                game.Do("enter AcceleratorRoad(Clone)");
                // The accelerator strip sets the car's speed to 5 along its own forward direction,
                // compared to three decimals.
                Assert.Equal(5f, car.velocity.magnitude, 3);
                Assert.Equal(1f, Vector3.Dot(car.velocity.normalized, car.transform.forward), 3);

                game.Do("enter FragileBox(Clone)");
                // Entering the box frees every child rigidbody of all its constraints.
                Assert.All(game.Find("FragileBox(Clone)").GetComponentsInChildren<Rigidbody>(), box => Assert.Equal(RigidbodyConstraints.None, box.constraints));

                game.Do("enter AttractNosTrigger(Clone)");
                // Entered twice, yet only one AttractNosButton is heard: the trigger acts once.
                game.Do("enter AttractNosTrigger(Clone)");
                Assert.Equal(new object[] { GameEvent.AttractNosButton }, heard);
                Assert.True(game.Find("NosButton").GetComponent<Animation>().isPlaying);

                GameObject rockFall = game.Find("RockFall(Clone)");
                game.Do("enter RockFall(Clone)");
                // The rocks stop being kinematic within 0.1 s, and after 15 s no rigidbody is left
                // under the rock fall.
                game.Wait(0.1f);
                Assert.All(rockFall.GetComponentsInChildren<Rigidbody>(), rock => Assert.False(rock.isKinematic));
                game.Wait(15f);
                Assert.Empty(rockFall.GetComponentsInChildren<Rigidbody>());
            }
        }

        [Fact]
        public void TheFragileFenceBreaksOnlyUnderAFastCar()
        {
            using (var game = GameHost.InALevel(2))
            {
                GameObject fence = game.Find("FragileFence(Clone)");
                List<object> heard = game.Heard(GameEvent.PlayAudio);

                // One speed-up strip is not fast enough for it, two are.
                game.Do("enter AcceleratorRoad(Clone)");
                // After one strip, the speed of 5 leaves the fence's board in place and plays no
                // sound.
                game.Do("enter FragileFence(Clone)");
                Assert.True(fence.transform.Find("Board").gameObject.activeSelf);
                Assert.Empty(heard);

                game.Do("enter AcceleratorRoad(Clone)");
                // After a second strip, the hit breaks the fence: the board is hidden, the planks
                // fall under physics, the splinters play, and one wood sound is heard.
                game.Do("enter FragileFence(Clone)");
                Assert.False(fence.transform.Find("Board").gameObject.activeSelf);
                Assert.All(fence.GetComponentsInChildren<Rigidbody>(), plank => Assert.False(plank.isKinematic));
                Assert.True(fence.transform.Find("Splinters").GetComponent<ParticleSystem>().isPlaying);
                Assert.Equal(new object[] { AudioClipType.Wood_Broken_01 }, heard);
                // 4.5 seconds after breaking, the whole fence is deactivated.
                game.Wait(4.5f);
                Assert.False(fence.activeSelf);
            }
        }

        [Fact]
        public void TheBalloonsDropLeavesAMarkOnTheRoadThatTheCarSlipsOn()
        {
            using (var game = GameHost.InALevel(2))
            {
                GameObject balloon = game.Find("Balloon(Clone)");
                // The last road piece with this name under LevelContainer is the one the drop is
                // made to land on.
                GameObject road = game.Find("LevelContainer").GetComponentsInChildren<Transform>()
                    .Last(t => t.name == "1_2(Clone)").gameObject;
                VehicleController controller = game.Car.GetComponent<VehicleController>();
                // The car's grip before the mark, which it must return to once the slip ends.
                float grip = controller.tireFriction;

                // The balloon's clip lets the drop go; the drop lands on the road (the host's collision).
                balloon.GetComponent<Balloon>().Drop();
                game.Wait(0.5f);
                GameObject drop = balloon.transform.Find("Drop").gameObject;
                Assert.True(drop.activeSelf);
                Assert.False(drop.GetComponent<Rigidbody>().isKinematic);
                // The landing is built by hand from the road's collider and a contact point one
                // unit above the road's position, then sent to the drop's OnCollisionEnter.
                var landing = new Collision(road.GetComponent<Collider>(), new ContactPoint { point = road.transform.position + Vector3.up });
                Engine.Send(drop.GetComponent<BalloonDrop>(), "OnCollisionEnter", landing);
                game.Wait(0.1f);

                // On landing, the drop is hidden and the mark it leaves is parented to the road
                // piece.
                Assert.False(drop.activeSelf);
                Assert.Same(road.transform, game.Find("BalloonMark").transform.parent);

                game.Do("enter BalloonMark");
                // Driving onto the mark lowers the tire friction to 0.5; two seconds later it is
                // back at the earlier grip.
                Assert.Equal(0.5f, controller.tireFriction);
                game.Wait(2f);
                Assert.Equal(grip, controller.tireFriction);
            }
        }
    }
}
