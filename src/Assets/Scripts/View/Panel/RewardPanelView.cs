/*
 * Reward popup that shows only its description text. Title, ButtonLabel and IconName discard their
 * values, and a confirm click dispatches AlertPanelEvent.Click for the mediator.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Panel
{
  public class RewardPanelView : EventView
  {

    public Text DescriptionLabel;

    public void OnConfirmClick()
    {
      dispatcher.Dispatch(AlertPanelEvent.Click);
    }

    public string Title
    {
      set { }
    }

    public string Description
    {
      set { DescriptionLabel.text = value; }
    }

    public string ButtonLabel
    {
      set { }
    }

    public string IconName
    {
      set { }
    }
  }


}
