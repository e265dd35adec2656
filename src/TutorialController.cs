/*
 * Records and replays per-frame button states for a tutorial. While capturing, Update appends the
 * five public button values each frame to ButtonStates, which SerializeButtonStates writes as
 * JSON. During playback, each recorded frame is compared with the live values: any mismatch
 * freezes time and shows hand hints, and a full match advances to the next frame. Before playback,
 * the CheckThrottle stage freezes time until Gas is non-zero. Update does nothing until one second
 * after DeserializeButtonStates is called, whether or not it found data.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Serializable so that JsonUtility writes all five lists. Entries captured in the same frame share
/// an index, so the lists stay the same length.
/// </summary>
[System.Serializable]
public class ButtonStates
{
  public List <int> Gas   = new List<int>();
  public List <int> Brake = new List<int>();
  public List <int> Nos   = new List<int>();
  public List <int> LBtn  = new List<int>();
  public List <int> RBtn  = new List<int>();
}

public class TutorialController : MonoBehaviour {

  /// <summary>
  /// The first instance to wake keeps this reference, and later instances leave it unchanged.
  /// </summary>
  public static TutorialController _instance;

  public GameObject LeftHand;
  public GameObject RightHand;

  private Animation LeftHandAnimCont;
  private Animation RightHandAnimCont;

  /// <summary>
  /// Live button states. Only Awake resets them here, and in the hint logic a recorded value of 1
  /// counts as pressed.
  /// </summary>
  public int Gas;
  public int Brake;
  public int Nos;
  public int LBtn;
  public int RBtn;

  private bool LockUpdate = true;
  private bool CheckThrottle = true;
  private bool IsPlayerPressingCorrectButtons = true;
  private bool StartCapturingButtons;
  private bool PlayTutorial;

  int TimelineIndex = 0;
  ButtonStates btnStates;

	void Awake () 
  {
    Gas = 0;
    Brake = 0;
    Nos = 0;
    LBtn = 0;
    RBtn = 0;
    LockUpdate = true;
   
    CheckThrottle = true;
    StartCapturingButtons = false;
    PlayTutorial = false;

    IsPlayerPressingCorrectButtons = true;
    TimelineIndex = 0;


    LeftHandAnimCont  = LeftHand.GetComponent<Animation>();
    RightHandAnimCont = RightHand.GetComponent<Animation>();

    if (_instance == null) 
    {
      _instance = this;
    }
	}
	
  public void StartPlayingTutorial()
  {
    CheckThrottle = false;
    PlayTutorial = true;
  }

  public void StopPlayingTutorial()
  {
    PlayTutorial = false;
  }

  /// <summary>
  /// The first call creates an empty recording and starts capturing. If a recording already exists,
  /// for example one loaded by DeserializeButtonStates, it starts playback instead.
  /// </summary>
  public void StartCapturingButtonStates()
  {
    if (btnStates == null)
    {
      btnStates = new ButtonStates();
      StartCapturingButtons = true;
    }
    else
    {
      CheckThrottle = false;
      PlayTutorial = true;
    }
  }

  private void StopCapturingButtonStates()
  {
    StartCapturingButtons = false;
  }

  public void SerializeButtonStates (int LevelIndex)
  {
    StopCapturingButtonStates();

    string json = JsonUtility.ToJson (btnStates);

    // A relative path, so it resolves against the process working directory.
    string path = "SILEd/Tutorial" + LevelIndex + ".json";

    File.WriteAllText (path, json);
  }

  public bool DeserializeButtonStates (int LevelIndex)
  {
    // The unlock starts even when the asset is missing. WaitForSeconds uses scaled time, so a
    // timeScale of 0 delays the unlock.
    StartCoroutine (UnlockUpdate());

    // The result is null if the resource is absent or is not a TextAsset.
    TextAsset txt = Resources.Load ("Tutorial" + LevelIndex) as TextAsset;

    if (txt == null)
    {
      return false;
    }

    string json = txt.text;
    btnStates = JsonUtility.FromJson <ButtonStates> (json);

    return true;
  }

  IEnumerator UnlockUpdate()
  {
    yield return new WaitForSeconds (1.0f);
    LockUpdate = false;
  }

  void PressThrottle()
  {
    EnableAndPlayAnim (LeftHand, LeftHandAnimCont, "PressThrottle");
  }

  void PressBrake()
  {
    EnableAndPlayAnim (LeftHand, LeftHandAnimCont, "PressBrake");
  }

  void PressNos()
  {
    EnableAndPlayAnim (LeftHand, LeftHandAnimCont, "PressNos");
  }

  void PressLB()
  {
    EnableAndPlayAnim (RightHand, RightHandAnimCont, "PressLB");
  }

  void PressRB()
  {
    EnableAndPlayAnim (RightHand, RightHandAnimCont, "PressRB");
  }

  void EnableAndPlayAnim (GameObject GO, Animation Contr, string Anim)
  {
    GO.SetActive (true);
    Contr.Play(Anim);
  }

  void DisableAllAnims()
  {
    LeftHandAnimCont.Stop();
    RightHandAnimCont.Stop();
    LeftHand.SetActive (false);
    RightHand.SetActive (false);
  }

  void Update () 
  {
    if (LockUpdate)
    {
      return;
    }

    if (StartCapturingButtons)
    {
      btnStates.Gas.Add (Gas);
      btnStates.Brake.Add (Brake);
      btnStates.Nos.Add (Nos);
      btnStates.LBtn.Add (LBtn);
      btnStates.RBtn.Add (RBtn);
    }

    if (CheckThrottle)
    {
      // Time stays frozen with the throttle hint showing until Gas becomes non-zero. Update still
      // runs at timeScale 0, so the press is still detected.
      if (Gas == 0)
      {
        Time.timeScale = 0.0f;
        PressThrottle();
      }
      else
      {
        Time.timeScale = 1.0f;
        DisableAllAnims();
      }
    }
    else if (PlayTutorial && TimelineIndex < btnStates.Gas.Count)
    {
      IsPlayerPressingCorrectButtons = true;
      // Hints are cleared every frame and re-shown only for the buttons that currently mismatch.
      DisableAllAnims();

      //Gas
      if (btnStates.Gas[TimelineIndex] != Gas)
      {
        // A hint appears only when the recording says pressed. For example, recorded Brake 0 with
        // live Brake 1 blocks progress but shows no animation.
        if (btnStates.Gas[TimelineIndex] == 1)
        {
          PressThrottle();
        }
        IsPlayerPressingCorrectButtons = false;
      }

      //Brake
      if (btnStates.Brake[TimelineIndex] != Brake)
      {
        if (btnStates.Brake[TimelineIndex] == 1)
        {
          PressBrake();
        }
        IsPlayerPressingCorrectButtons = false;
      }

      //Nos
      if (btnStates.Nos[TimelineIndex] != Nos)
      {
        if (btnStates.Nos[TimelineIndex] == 1)
        {
          PressNos();
        }
        IsPlayerPressingCorrectButtons = false;
      }

      //Lbtn
      if (btnStates.LBtn[TimelineIndex] != LBtn)
      {
        if (btnStates.LBtn[TimelineIndex] == 1)
        {
          PressLB();
        }
        IsPlayerPressingCorrectButtons = false;
      }

      //Rbtn
      if (btnStates.RBtn[TimelineIndex] != RBtn)
      {
        if (btnStates.RBtn[TimelineIndex] == 1)
        {
          PressRB();
        }
        IsPlayerPressingCorrectButtons = false;
      }

      // The timeline advances one recorded frame per rendered frame, and only when all five
      // buttons match. Playback therefore pauses on any mismatch.
      if (IsPlayerPressingCorrectButtons)
      {
        TimelineIndex ++;
        Time.timeScale = 1.0f;
      }
      else
      {
        Time.timeScale = 0.0f;
      }
    }
	}
}
