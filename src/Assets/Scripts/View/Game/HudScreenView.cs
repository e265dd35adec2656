/*
 * HUD view that renders coins, level, the controller layout and a minutes:seconds.milliseconds
 * timer. It dispatches button and Escape presses for its mediator. Awake caches the Animation
 * components of the timer labels, which the hurry and addition effects play on all five labels
 * together. The collected-coin label is animated in Update: static fields hold the displayed value
 * and target, and the value climbs toward the target a fixed step per frame.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Assets.Scripts.View.Game.Control;

namespace Assets.Scripts.View.Game {
    public class HudScreenView : EventView {

        public Transform ControlsContainer;
        public Text CoinLabel;
        public Text CollectedCoinLabel;
        public Text LevelLabel;

        public Button ChangeCameraButton;

        [Header("Timer Pane")]
        public RectTransform TimeContainer;
        public Text TimeLabelMinutes;
        public Text TimeLabelMinutesSep;
        public Text TimeLabelSeconds;
        public Text TimeLabelSecondsSep;
        public Text TimeLabelMiliseconds;
        private int _minutes;
        private int _seconds;
        private int _miliseconds;

        private Animation _collectedCoinAnimation;
        private Animation MinutesAnim;
        private Animation MinutesSepAnim;
        private Animation SecondsAnim;
        private Animation SecondsSepAnim;
        private Animation MilliAnim;
        private bool _isInited;
        private NosView nosView;
        /// <summary>
        /// Starts true so the first Update writes the collected-coin label even if the value equals
        /// the target.
        /// </summary>
        private bool coinLabelDirty = true;

        [Inject]
        public ILevelModel levelModel { get; set; }
        /// <summary>
        /// Static, so the target and displayed value are shared by all instances and outlive this
        /// view; the mediator resets both at setup.
        /// </summary>
        public static int coinLabelTarget;
        public static float coinCurrentValue;

        protected override void Awake()
        {
            base.Awake();
            _collectedCoinAnimation = CollectedCoinLabel.gameObject.GetComponent<Animation>();
            MinutesAnim = TimeLabelMinutes.GetComponent<Animation>();
            MinutesSepAnim = TimeLabelMinutesSep.GetComponent<Animation>();
            SecondsAnim = TimeLabelSeconds.GetComponent<Animation>();
            SecondsSepAnim = TimeLabelSecondsSep.GetComponent<Animation>();
            MilliAnim = TimeLabelMiliseconds.GetComponent<Animation>();
            nosView = ControlsContainer.GetComponent<NosView>();

            // Applies the configured default layout in Awake; the mediator then sets the player's
            // chosen type.
            Type = (ControlType)Assets.Scripts.Config.GameConfig.DefaultControllerType;
        }
        

        public ControlType Type {

            set {

                foreach (Transform child in ControlsContainer) {
                    GameObject control = child.gameObject;

                    control.SetActive(false);
                }
                // Expects a child named "Type" plus the enum name. If none exists, Find returns
                // null and the .gameObject access throws.
                GameObject type = ControlsContainer.Find("Type" + value).gameObject;
                type.SetActive(true);
            }
        }

        public int Coin {
            set {
                CoinLabel.text = value.ToString();
            }
        }

        public int CollectedCoin {
            set {
                // The label is not set here; Update counts it toward this target. The _isInited
                // flag only records the first call.
                coinLabelTarget = value;

                if (!_isInited)
                {
                    _isInited = true;
                    return;
                }
            }
        }

        // Use this for initialization
        protected override void Start() {
            base.Start();
        }

        public float Time {
            set {
                if (value <= 0)
                {
                    value = 0;
                }

                // Example: 125.678 gives 2 minutes, 5 seconds and (5.678 - 5) * 1000 = 678 ms,
                // shown as "02", "05", "678". The tens table only covers 0 to 99, so 6000 seconds
                // or more would throw.
                _minutes = (int) (value/60);
                _seconds = (int) (value%60);
                _miliseconds = (int) ((value%60 - _seconds)*1000);

                TimeLabelMinutes.text = StringCache.IntToStr_Tens(_minutes);
                TimeLabelSeconds.text = StringCache.IntToStr_Tens(_seconds);
                TimeLabelMiliseconds.text = StringCache.IntToStr_Hundreds(_miliseconds);
            }
        }

        public string Level
        {
            set { LevelLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Level") + " " + value; }
        }

        public void OnChangeCameraClick()
        {
            dispatcher.Dispatch(HudScreenEvent.ChangeCamera);
        }

        public void PlayHurryAnimation()
        {
            if(!MinutesAnim.isPlaying)
            {
                MinutesAnim.Play("TimerHurry");
                MinutesSepAnim.Play("TimerHurry");
                SecondsAnim.Play("TimerHurry");
                SecondsSepAnim.Play("TimerHurry");
                MilliAnim.Play("TimerHurry");
            }
        }

        public void StopHurryAnimation()
        {
            if (MinutesAnim.isPlaying)
            {
                MinutesAnim.Stop("TimerHurry");
                MinutesSepAnim.Stop("TimerHurry");
                SecondsAnim.Stop("TimerHurry");
                SecondsSepAnim.Stop("TimerHurry");
                MilliAnim.Stop("TimerHurry");
            }
        }

        public void PlayTimerAddAnimation()
        {
            // Plays unconditionally and replaces whatever these components were playing, including
            // the hurry effect.
            MinutesAnim.Play("TimerAddition");
            MinutesSepAnim.Play("TimerAddition");
            SecondsAnim.Play("TimerAddition");
            SecondsSepAnim.Play("TimerAddition");
            MilliAnim.Play("TimerAddition");
        }

        public void OnPauseClick()
        {
            dispatcher.Dispatch(HudScreenEvent.Pause);
        }

        public void OnSettingsClick()
        {
            dispatcher.Dispatch(HudScreenEvent.Settings);
        }

        void Update()
        {
            // Escape sends the same Pause event as the pause button.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(HudScreenEvent.Pause);
            }

            // Climbs 1.2 per frame and then clamps. Going from 0 to a target of 5, the values are
            // 1.2, 2.4, 3.6, 4.8, then 6.0 clamped to 5, so the label shows 1, 2, 3, 4, 5. A lower
            // target makes it drop at once.
            if(coinCurrentValue < coinLabelTarget)
            {
                coinCurrentValue += 1.2f;
                coinLabelDirty = true;
            }
            if (coinCurrentValue > coinLabelTarget)
            {
                coinCurrentValue = coinLabelTarget;
                coinLabelDirty = true;
            }

            // Text is reassigned only when the value changed.
            if (coinLabelDirty)
            {
                CollectedCoinLabel.text = ((int)coinCurrentValue).ToString();
                coinLabelDirty = false;
            }
        }
    }
}
