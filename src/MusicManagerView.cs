/*
 * Fades the two music sources with DOTween. Garage music goes to 0 in 0.7 s, while gameplay music
 * starts silent and then rises to full volume over 2.5 s.
 */
using DG.Tweening;
using UnityEngine;
using strange.extensions.mediation.impl;

public class MusicManagerView : EventView
{
    public AudioSource garageMusic;
    public AudioSource gameplayMusic;

    protected override void Start()
    {
        base.Start();
        gameplayMusic.volume = 0;
    }

    public void FadeOutGarageMusic()
    {
        garageMusic.DOFade(0, 0.7f);
    }

    public void FadeInGamePlayMusic()
    {
        gameplayMusic.Play();
        gameplayMusic.DOFade(1, 2.5f);
    }
}
