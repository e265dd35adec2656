/*
 * Runs the 3-2-1 start countdown. StartRSGTimer freezes game time and shows the text, then runs a
 * coroutine on real time. FinalizeTimer restores play: it sets the Playing state and timeScale 1,
 * enables the vehicle controller and engine audio, and dispatches Resume and RSGTimerComplete.
 * Prepare must be called first, since the coroutine and FinalizeTimer use the animator and vehicle
 * controller that it caches.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class StartCountDownView : EventView
{
    [Inject]
    public IVehicleModel vehicleModel { get; set; }
    [Inject]
    public IGameModel gameModel { get; set; }

    public Text timerText;
    private Animator timerAnimator;
    public int timerCount;
    private VehicleController vehicleController;
    private Coroutine countDownCoRoutine;
    
    public void Prepare()
    {
        timerAnimator = GetComponent<Animator>();
        vehicleController = vehicleModel.Vehicle.GetComponent<VehicleController>();
    }
    public void StartRSGTimer()
    {
        // Time scale 0 pauses the game while the numbers run, which is why the waits below use
        // real time.
        Time.timeScale = 0;
        timerCount = 3;
        ShowTimerText();

        // Stops an earlier run so two coroutines never decrement timerCount together.
        if(countDownCoRoutine!=null)
            StopCoroutine(countDownCoRoutine);
        countDownCoRoutine = StartCoroutine(CountDownCoRoutine());
    }

    private IEnumerator CountDownCoRoutine()
    {
        // Traced from 3: it shows 3 at 0 s, 2 at 0.5 s and 1 at 1.0 s. At 1.5 s it finalizes and
        // clears the text, and after one more wait, at 2.0 s, the loop ends and hides the text.
        while (timerCount >= 0)
        {
            if (timerCount > 0)
            {
                timerText.text = timerCount.ToString();
            }
            else
            {
               
                FinalizeTimer();

                timerText.text = string.Empty;
            }

            timerAnimator.Play("TimerCountDown");

            // Realtime wait, because scaled waits would never finish while timeScale is 0.
            yield return new WaitForSecondsRealtime(0.5f);

            timerCount--;

        }
        HideTimerText();
    }

    public void FinalizeTimer(bool directStart = false)
    {
        gameModel.State = GameState.Playing;
        Time.timeScale = 1;

        vehicleController.gearZero = false;
        vehicleController.enabled = true;
        dispatcher.Dispatch(GameEvent.Resume);
        dispatcher.Dispatch(TimerEvents.RSGTimerComplete);
        vehicleModel.Vehicle.GetComponent<VehicleController>().enabled = true;

        var audioController = vehicleModel.Vehicle.GetComponent<VehicleAudio>();
        // Engine audio is started only when the audio component was disabled, so a second finalize
        // doesn't restart the engine sound.
        if (!audioController.enabled)
        {
            audioController.enabled = true;
            audioController.newEngineSound.StartEngineAudio();
        }

        // Direct starts skip enabling the vehicle model, leaving that to whatever requested the
        // direct start.
        if (!directStart)
        {
            vehicleModel.Enable();
        }
    }

    public void HideTimerText()
    {
        timerText.enabled = false;
    }
    public void ShowTimerText()
    {
        timerText.enabled = true;
    }

    public void CancelRSGTimer()
    {
        if(countDownCoRoutine!=null)
            StopCoroutine(countDownCoRoutine);
        HideTimerText();
    }
    
}
