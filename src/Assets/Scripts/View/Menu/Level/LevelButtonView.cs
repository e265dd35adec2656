/*
 * Renders one level marker on the map as a sprite with a glow, three filled and three empty stars,
 * and two number labels, and turns mouse clicks into Click and PlayAudio events for its mediator.
 * Three flags set from outside drive its look: IsLocked swaps in the lock sprite and hides the
 * labels, IsLast chooses between the plain and played sprite and label, and Selected adds the
 * glow, tint and looping animation. Init must be called before use because it derives the level
 * index from the GameObject name. A click counts only when the pointer is not over UI and has
 * barely moved since the press.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Enum;
using DG.Tweening;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Menu.Level
{
    public class LevelButtonView : EventView
    {
        /// <summary>
        /// Tint for a selected button that has been played. selectedColorLast tints the selected
        /// last reachable level.
        /// </summary>
        public static readonly Color selectedColor = new Color(1f, 0.35f, 0.6f);
        public static readonly Color selectedColorLast = new Color(1f, 1f, 0f);

        public SpriteRenderer Renderer;

        public Sprite LockSprite;
        public Sprite NormalSprite;

        public Transform Star1;
        public Transform Star2;
        public Transform Star3;

        public Transform EmptyStar1;
        public Transform EmptyStar2;
        public Transform EmptyStar3;

        public Sprite PlayedSprite;

        public GameObject Glow;
        public Transform StarContainer;

        public TextMeshPro NameLabel;

        public TextMeshPro PlayedNameLabel;

        private bool _selected;
        public Animation wrongAnimation;
        public Animation selectedAnimation;

        /// <summary>
        /// Mouse position at press time, compared on release to tell a tap from a drag.
        /// </summary>
        private Vector3 _lastPosition;

        private Vector3 _distance;
        public ParticleSystem Sparkles;

        /// <summary>
        /// Reusable raycast state, created only when an EventSystem exists. OnMouseUp checks
        /// EventSystem.current before using it.
        /// </summary>
        private PointerEventData _eventDataCurrentPosition;
        private List<RaycastResult> _results;
        private int _index;
        private bool _isLast;
        private Sequence selectedSequence;
        public Material playedTextMaterial;

        protected override void Start()
        {
            base.Start();
            // Reading fontMaterial gives each label its own material instance, whose shader is
            // then resolved again by name from the shared material's shader.
            NameLabel.fontMaterial.shader = Shader.Find(NameLabel.fontSharedMaterial.shader.name);
            PlayedNameLabel.fontMaterial.shader = Shader.Find(PlayedNameLabel.fontSharedMaterial.shader.name);

            if (EventSystem.current != null)
            {
                _eventDataCurrentPosition = new PointerEventData(EventSystem.current);
                _results = new List<RaycastResult>();
            }

            StartCoroutine(SetFonts());
        }

        private IEnumerator SetFonts()
        {
            // After a 0.1 s wait, reapplies label visibility from the current lock and last flags.
            // The first level also gets the last-level tint when it is last.
            yield return new WaitForSeconds(0.1f);
            if (_locked)
            {
                NameLabel.gameObject.SetActive(false);
                PlayedNameLabel.gameObject.SetActive(false);
            }
            else
            {
                if (_isLast && Index == 1)
                {
                    Renderer.color = selectedColorLast;
                }
                NameLabel.gameObject.SetActive(_isLast);
                PlayedNameLabel.gameObject.SetActive(!_isLast);
            }
        }

        private bool IsPointerOverUiObject()
        {
            // Raycasts the current mouse position against every UI raycaster; any hit means the
            // pointer is over UI.
            _eventDataCurrentPosition.position = Input.mousePosition;
            _results.Clear();
            EventSystem.current.RaycastAll(_eventDataCurrentPosition, _results);
            return _results.Count > 0;
        }

        public int StarCount
        {
            set { SetStars(value); }
        }

        public void Init()
        {
            // Expects a name such as X_7 or X_7(Clone): the clone suffix is removed and the part
            // after the first underscore is parsed, giving 7. A name with no underscore or a
            // non-numeric second part throws.
            string referenceName = name.Replace("(Clone)", string.Empty);
            _index = int.Parse(referenceName.Split('_')[1]);
            NameLabel.text = _index.ToString();
            PlayedNameLabel.text = _index.ToString();
            Selected = false;
            SetStars(0);
        }

        private void SetStars(int starCount)
        {
            Star1.gameObject.SetActive(false);
            Star2.gameObject.SetActive(false);
            Star3.gameObject.SetActive(false);

            // Stars fill from the first: a count of 2 shows Star1 and Star2. Each empty star is
            // shown exactly where its filled star is not, so 0 or less shows three empty stars and
            // 3 or more shows three filled stars.
            if (starCount >= 3)
            {
                Star3.gameObject.SetActive(true);
            }
            if (starCount >= 2)
            {
                Star2.gameObject.SetActive(true);
            }
            if (starCount >= 1)
            {
                Star1.gameObject.SetActive(true);
            }

            EmptyStar1.gameObject.SetActive(!Star1.gameObject.activeSelf);
            EmptyStar2.gameObject.SetActive(!Star2.gameObject.activeSelf);
            EmptyStar3.gameObject.SetActive(!Star3.gameObject.activeSelf);
        }

        public int Index
        {
            get { return _index; }
        }

        public bool IsLast
        {
            set { _isLast = value; }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                if (_selected)
                {
                    Glow.SetActive(true);
                    // The last reachable level keeps NormalSprite and the yellow tint; a played
                    // level uses PlayedSprite and the pink tint.
                    Renderer.sprite = _isLast ? NormalSprite : PlayedSprite;
                    NameLabel.gameObject.SetActive(_isLast);
                    PlayedNameLabel.gameObject.SetActive(!_isLast);
                    if (_isLast)
                    {
                        Renderer.color = selectedColorLast;
                    }
                    else
                    {
                        Renderer.color = selectedColor;
                    }
                    selectedAnimation.wrapMode = WrapMode.Loop;
                    selectedAnimation.Play();
                }
                else
                {
                    Glow.SetActive(false);
                    Renderer.color = Color.white;
                    Renderer.sprite = PlayedSprite;
                    // Deselecting sets both animations to play once instead of looping.
                    wrongAnimation.wrapMode = WrapMode.Once;
                    selectedAnimation.wrapMode = WrapMode.Once;
                    NameLabel.gameObject.SetActive(_isLast);
                    PlayedNameLabel.gameObject.SetActive(!_isLast);
                }
            }
        }

        public void SetAsLast()
        {
            IsLast = true;
            Renderer.sprite = NormalSprite;
        }

        /// <summary>
        /// Used when another button takes the selection: removes the glow and restores NormalSprite
        /// without changing the tint or the labels.
        /// </summary>
        public void LastLevel()
        {
            Glow.SetActive(false);
            Renderer.sprite = NormalSprite;
        }

        private bool _locked;

        public bool IsLocked
        {
            get { return _locked; }
            set
            {
                // Locking swaps in LockSprite, which OnMouseUp compares against to treat the
                // button as locked. Unlocking shows PlayedSprite and both labels. Either way the
                // glow is turned off.
                if (value)
                {
                    _locked = true;
                    Renderer.sprite = LockSprite;
                    NameLabel.gameObject.SetActive(false);
                    PlayedNameLabel.gameObject.SetActive(false);
                }
                else
                {
                    _locked = false;
                    Renderer.sprite = PlayedSprite;
                    NameLabel.gameObject.SetActive(true);
                    PlayedNameLabel.gameObject.SetActive(true);
                }

                Glow.SetActive(false);

            }
        }
        [UsedImplicitly]
        private void OnMouseUp()
        {
            if (EventSystem.current != null && IsPointerOverUiObject())
            {
                return;
            }

            _distance = _lastPosition - Input.mousePosition;
            // A squared distance over 1000, that is, more than about 31.6 pixels of movement since
            // the press, is treated as a drag and ignored.
            if (_distance.sqrMagnitude > 1000)
            {
                return;
            }

            // Locked state is read from the current sprite. A locked button bounces and plays the
            // invalid-click sound instead of sending Click.
            if (Renderer.sprite == LockSprite)
            {
                wrongAnimation.wrapMode = WrapMode.Once;
                wrongAnimation.Play("MapMarkerBounce");
                dispatcher.Dispatch(LevelButtonEvent.PlayAudio, AudioClipType.InvalidClick);
                return;
            }
            dispatcher.Dispatch(LevelButtonEvent.PlayAudio, AudioClipType.Click);
            // The click carries the button's 1-based level index as event data.
            dispatcher.Dispatch(LevelButtonEvent.Click, _index);
        }

        [UsedImplicitly]
        private void OnMouseDown()
        {
            _lastPosition = Input.mousePosition;
        }
    }
}
