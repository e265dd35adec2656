/*
 * While IsSampling is set, each frame's instantaneous FPS is added to a running sum. Once more
 * than a second has accumulated, the view dispatches that level's sum and count, clears them and
 * switches the game to the next quality level. Levels 0, 1 and 2 are each sampled for about a
 * second, and the mediator stops sampling after level 2's report.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts
{
    public class AutoQualityIdentifierView : EventView
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        public bool IsSampling = false;
        private float tempSampleSum = 0f;
        private float tempSampleCount = 0f;
        private short qualityLevel = 0;
        private float approxTimer = 0f;

        internal void Reset() {
            IsSampling = false;
            qualityLevel = 0;
            approxTimer = 0f;
            tempSampleSum = 0f;
            tempSampleCount = 0f;
        }

        [UsedImplicitly]
        void Update() {
            if (IsSampling) {
                if (approxTimer > 1f)
                {
                    dispatcher.Dispatch(AutoQualityIdentifierEvents.QualityLevelChanged, 
                        new QualityData() { 
                            QualityLevel = qualityLevel,
                            SampleSum = tempSampleSum,
                            SampleCount = tempSampleCount
                        }
                    );

                    approxTimer = 0f;
                    tempSampleCount = 0;
                    tempSampleSum = 0;
                    qualityLevel++;

                    // After level 2 the counter reaches 3, which is not applied; sampling
                    // continues at level 2 until IsSampling is cleared.
                    if (qualityLevel < 3)
                    {
                        playerModel.Settings.Quality = qualityLevel;
                        QualitySettings.SetQualityLevel(playerModel.Settings.Quality, true);
                    }
                }

                // For example, a 0.02 s frame adds 50 FPS.
                tempSampleSum += (1f / Time.deltaTime);
                tempSampleCount++;

                approxTimer += Time.deltaTime;
            }
        }
    }
}
