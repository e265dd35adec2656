/*
 * A pickup that spins around its up axis. On the first trigger entry by the Player, it shrinks to
 * quarter scale over 0.1 s, notifies its mediator through TimerPickUpCollected, and deactivates
 * itself 0.1 s later.
 */
using System.Collections;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using DG.Tweening;
using Facebook.Unity;
using Firebase.Analytics;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using Event = Assets.Scripts.Event.GameEvent;

public class TimerPickUpView : EventView
{
	bool picked;

	internal void OnPickUp()
	{
		
	}

	private void Update()
	{
		// Scaling by deltaTime makes the spin 150 degrees per second at any frame rate.
		transform.Rotate(Vector3.up, Time.deltaTime * 150);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("Player")) return;

		// Blocks repeat triggers during the 0.1 s before the object is deactivated.
		if (picked)
			return;
		
		picked = true;
		
		transform.DOScale(0.25f, 0.1f);
		
		dispatcher.Dispatch(Event.TimerPickUpCollected);

		StartCoroutine(OnAnimationEnd());
	}

	IEnumerator OnAnimationEnd()
	{
		yield return new WaitForSeconds(0.1f);
		
		gameObject.SetActive(false);
	}
}
