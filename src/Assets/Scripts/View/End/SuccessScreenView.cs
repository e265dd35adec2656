/*
 * Shows the results of a finished level and plays its elements one after another. The mediator
 * sets the labels, and the StarCount setter queues the star containers. StartAnimation then queues
 * the title, time, coin icons and coin labels and starts the chain. Each NextAnimation call moves
 * one step: it plays the next item's Animation or ScoreText, or raises Completed when the list has
 * run out. Button clicks become SuccessScreenEvents on the view's own dispatcher.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI.Animation;
using Assets.Scripts.Event;
using Assets.Scripts.View.Menu;
using SmartLocalization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Scripts.View.End
{
    public class SuccessScreenView : EventView
    {
        public GameObject[] StarContainer;

        public GameObject TimeIcon;

        public GameObject CollectedCoinIcon;

        public GameObject TotalCoinIcon;

        public GameObject Buttons;

        public GameObject NextLevelButton;

        public Text TitleLabel;

        public Text TimeLabel;

        public ScoreText CollectedCoinLabel;

        public ScoreText TotalCoinLabel;

        private List<GameObject> _animObjectList = new List<GameObject>();

        /// <summary>
        /// Starts at -1 so that the first NextAnimation call plays index 0.
        /// </summary>
        private int _animIndex = -1;

        /// <summary>
        /// Only the values 1, 2 and 3 queue stars; any other value queues none. Stars are queued
        /// before StartAnimation's entries, so they play first.
        /// </summary>
        public int StarCount
        {
            set
            {
                if (value == 1)
                {
                    _animObjectList.Add(StarContainer[0]);
                }
                else if (value == 2)
                {
                    _animObjectList.Add(StarContainer[0]);
                    _animObjectList.Add(StarContainer[1]);
                }
                else if (value == 3)
                {
                    _animObjectList.Add(StarContainer[0]);
                    _animObjectList.Add(StarContainer[1]);
                    _animObjectList.Add(StarContainer[2]);
                }
            }
        }

        public void DisableButtons()
        {
            // Each direct child of Buttons must have a Button component.
            foreach (Transform button in Buttons.transform)
            {
                button.gameObject.GetComponent<Button>().interactable = false;
            }
        }

        public void EnableButtons()
        {
            foreach (Transform button in Buttons.transform)
            {
                button.gameObject.GetComponent<Button>().interactable = true;
            }
        }

        public void NextAnimation()
        {
            _animIndex++;
            if (_animObjectList.Count > _animIndex)
            {
                Animation anim = _animObjectList[_animIndex].GetComponent<Animation>();
                // An object with an Animation is played directly; otherwise a ScoreText is tried.
                // An object with neither ends the call without playing anything or raising
                // Completed.
                if (anim)
                {
                    anim.Play();
                }
                else
                {
                    ScoreText score = _animObjectList[_animIndex].GetComponent<ScoreText>();
                    if (!score)
                    {
                        return;
                    }

                    // A ScoreText named BonusLabel requests the fail sound and any other requests
                    // the success sound. The mediator plays the invalid-click sound for it only
                    // when the bonus is zero.
                    dispatcher.Dispatch(score.name != "BonusLabel" ? SuccessScreenEvent.PlaySoundSuccess : SuccessScreenEvent.PlaySoundFail);
                    score.Play();
                }
            }
            else
            {
                // Raised on the call after the last item. With 2 stars and the 6 entries from
                // StartAnimation there are 8 items, so the ninth call raises it.
                dispatcher.Dispatch(SuccessScreenEvent.Completed);
            }
        }



        public void StartAnimation()
        {
            _animObjectList.Add(TitleLabel.gameObject);
            _animObjectList.Add(TimeIcon);
            _animObjectList.Add(CollectedCoinIcon);
            _animObjectList.Add(CollectedCoinLabel.gameObject);
            _animObjectList.Add(TotalCoinIcon);
            _animObjectList.Add(TotalCoinLabel.gameObject);
            NextAnimation();
        }

        public void Dispose()
        {
            _animObjectList.Clear();
            // Once the list is null, StarCount, StartAnimation and NextAnimation can no longer be
            // used.
            _animObjectList = null;
        }

        public string Title
        {
            set { TitleLabel.text = value; }

        }

        public string Time
        {
            set { TimeLabel.text = value; }

        }

        public int CollectedCoin
        {
            set { CollectedCoinLabel.Value = value; }
        }

        public int TotalCoin
        {
            set { TotalCoinLabel.Value = value; }
        }
        

        public void OnRetryClick()
        {
            dispatcher.Dispatch(SuccessScreenEvent.Retry);
        }

        public void OnMainMenu()
        {
            dispatcher.Dispatch(SuccessScreenEvent.MainMenu);
        }

        public void OnNextClick()
        {
            dispatcher.Dispatch(SuccessScreenEvent.Next);
        }
    }
}
