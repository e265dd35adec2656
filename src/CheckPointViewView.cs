/*
 * Saves race progress when the player first drives through a checkpoint, and fades in its flame
 * sprite. On entry it logs the pass and creates a marker at the child StartPoint. It then copies
 * the model's current time, remaining time, coins and timers into IGameModel's checkpoint fields.
 * If the model says a checkpoint is already used, it only hides the coin. Update writes through
 * the material cached in Awake.
 */
using UnityEngine;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using DG.Tweening;

using strange.extensions.mediation.impl;

public class CheckPointViewView : EventView {

    public GameObject CheckpointAlevi;
    public GameObject CheckpointCoin;

    private Material CheckPointAlevMat;
    private Color CheckpointAlevColor;
    private bool IsActivated;

    [Inject]
    public IGameModel gameModel { get; set; }

    [Inject]
    public ILevelModel levelModel { get; set; }

    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    [Inject]
    public IApplicationLogger applicationLogger { get; set; }

    // Use this for initialization
    void Awake () {

      CheckPointAlevMat =  CheckpointAlevi.GetComponent<SpriteRenderer>().material;

      CheckpointAlevColor = CheckPointAlevMat.color;

      // Color is a struct, so only the cached copy starts at zero alpha. The material keeps its
      // own alpha until Update first writes it.
      CheckpointAlevColor.a = 0;

    }
	
	// Update is called once per frame
	void Update () {
	     // Adds 0.05 each frame, so the flame reaches full opacity after 20 frames, however long
	     // each frame takes.
	     if(IsActivated && CheckpointAlevColor.a < 1){
            CheckpointAlevColor.a += 0.05f;
            CheckPointAlevMat.color = CheckpointAlevColor;
         }
    }

void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
             if(!gameModel.CheckPointUsed){

                applicationLogger.CheckpointPassed(levelModel.CurrentLevelIndex, vehicleModel.CurrentVehicle.Id, 0);

                gameModel.LastCheckPoint = new GameObject("CheckPoint");
                // The marker is kept across scene loads.
                DontDestroyOnLoad(gameModel.LastCheckPoint);

                // A child named StartPoint is required; without it the next line throws.
                Transform startPoint = this.transform.Find("StartPoint");

               

                gameModel.LastCheckPoint.transform.position = startPoint.position;

               gameModel.LastCheckPoint.transform.rotation = startPoint.rotation;
                
                // Turns the marker half a turn about its own Y axis.
                gameModel.LastCheckPoint.transform.Rotate(new Vector3(0,180,0));

                gameModel.CheckPointTime = gameModel.CurrentTime;

                gameModel.CheckPointTimeRemaining = gameModel.RemainingTime;
                gameModel.CheckPointCoin = gameModel.LastResult.CollectedCoin;

                gameModel.CheckPointTimerCount = gameModel.LastResult.CollectedTimer;

                // Turning the collider off keeps this checkpoint from firing again.
                GetComponent<Collider>().enabled = false;

                 CheckpointAlevi.SetActive(true);

                IsActivated = true;

                CheckpointCoin.SetActive(false);
             }
             else
             {
                 CheckpointCoin.SetActive(false);
             }

        }
    }
}
