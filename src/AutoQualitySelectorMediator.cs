/*
 * On DetermineQuality, this scores the device only when the saved quality is -1, then destroys its
 * own GameObject either way. The score adds weighted processor count and frequency to a term from
 * timing a 5000-sine loop. It maps the score to levels 0 to 2, stores the result as the default
 * and applies it.
 */
using Assets.Scripts.Controller.Init;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

public class AutoQualitySelectorMediator : EventMediator<AutoQualitySelectorView>
{
    const float processorCountWeight = 5f;
    const float processorFrequencyWeight = .5f;

    const int highQualityPoint = 1000;
    const int midQualityPoint = 800;

    [Inject]
    public IPlayerModel playerModel { get; set; }

    public override void OnRegister()
    {
        dispatcher.AddListener(QualityEvents.DetermineQuality, OnDetermineQualityRequested);
    }

    void OnDetermineQualityRequested(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload) {
        if (playerModel.Settings.Quality == -1)
        {
            DetermineQualityForDevice();
        }
        // Destroy runs whether or not a level was computed, so this object answers the event only
        // once.
        Destroy(this.gameObject);
    }

    private void DetermineQualityForDevice()
    {
        float score = 0f;

        score += SystemInfo.processorCount * processorCountWeight;
        // For example, 8 cores at 2000 MHz give 40 + 1000 = 1040, already above the high
        // threshold.
        score += SystemInfo.processorFrequency * processorFrequencyWeight;

        Stopwatch stopWatch = new Stopwatch();

        stopWatch.Start();

        RunBencMark();

        stopWatch.Stop();

        float timeTicks = stopWatch.ElapsedTicks;

        // With 50000 elapsed ticks this term adds 0.1 points.
        float bencMarkScore = (1 / timeTicks) * 5000;

        float totalScore = score + bencMarkScore;

        // The comparisons are strict, so a score of exactly 1000 gives medium.
        if (totalScore > highQualityPoint)
        {
            playerModel.Settings.Quality = 2;
        }
        else if (totalScore > midQualityPoint)
        {
            playerModel.Settings.Quality = 1;
        }
        else
        {
            playerModel.Settings.Quality = 0;
        }

        playerModel.Settings.DefaultQuality = playerModel.Settings.Quality;

        QualitySettings.SetQualityLevel((int)playerModel.Settings.Quality, true);
        view.UpdateText(totalScore.ToString());
    }

    private void RunBencMark()
    {
        List<float> list = new List<float>();
        for (int i = 0; i < 5000; i++)
        {
            list.Add(Mathf.Sin(i));
        }
        UnityEngine.Debug.Log(list[0]);
    }
}
