/*
 * A map navigation button that reports clicks through its dispatcher and shows its selection state
 * by swapping sprites and animating scale with DOTween.
 */
using Assets.Scripts.Event;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class MapNavigationButtonView : EventView
{
    public Sprite normalImage;
    public Sprite selectedImage;
    public int pagingFactor;

    public MapNavigationButtonView()
    {
    }

    /// <summary>
    /// Sends the view itself as the event data, so listeners know which button was pressed.
    /// </summary>
    public void OnNavigationButtonClicked()
    {
        dispatcher.Dispatch(NavigationButtonEvents.OnNavigationButtonClicked, this);
    }

    /// <summary>
    /// Restores the normal sprite and eases the scale back to 1 over 0.45 seconds.
    /// </summary>
    public void Deselect()
    {
        Image navigationButtonImage = GetComponent<Image>();
        navigationButtonImage.sprite = normalImage;
        navigationButtonImage.rectTransform.DOScale(1f, .45f);
    }

    /// <summary>
    /// Pops the button to 1.2x in 0.05 seconds, then settles it to 1x over 0.45 seconds, half a
    /// second in all.
    /// </summary>
    public void Select()
    {
        Image navigationButtonImage = GetComponent<Image>();
        navigationButtonImage.sprite = selectedImage;

        var sequence = DOTween.Sequence();
        sequence.Append(navigationButtonImage.rectTransform.DOScale(1.2f, .05f));
        sequence.Append(navigationButtonImage.rectTransform.DOScale(1f, .45f));
    }
}
