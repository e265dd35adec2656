/*
 * The first trigger entry of any collider, since there is no tag check, explodes the vehicle. It
 * disables driving and vehicle audio, applies an impulse to the body, detaches the tyres as free
 * physics bodies blown out from their average position, disables the wheel colliders and plays the
 * sound. One second later it dispatches ResultEvent for the mediator.
 */
using System.Collections;
using strange.extensions.mediation.impl;
using EVP;
using UnityEngine;
using Event = Assets.Scripts.Event.GameEvent;

public class VehicleExplosionView : EventView
{
	internal const string ResultEvent = "RESULT_EVENT";
	public BoxCollider BodyCollider;
	public PhysicMaterial MaxFrictionMaterial;
	public GameObject ExplosionParticleRig;
	public Rigidbody mRigidBody;
	public VehicleAudio mVehicleAudio;
	public AudioSource ExplosionSFX;
	public Renderer[] Renderers;
	public GameObject[] Tyres;
	public WheelCollider[] WheelColliders;
	public VehicleController vehicleController;
	
	bool isExploded;
  
	private void Start()
	{
	  
	}
  
	private void OnTriggerEnter(Collider other)
	{
		// isExploded makes the explosion run once even if more triggers follow.
		if (!isExploded)
		{
			Explode();
			isExploded = true;
		}
	}
  
	private void Explode()
	{
		BodyCollider.material = MaxFrictionMaterial;
		vehicleController.enabled = false;
		var attractionForce = 15000f;

		// The origin is 2 units behind the body along world z, not along the car's own axis, with
		// radius 100. The upwards modifier of 10 lifts the car as well as pushing it.
		mRigidBody.AddExplosionForce(attractionForce, mRigidBody.position - new Vector3(0f, 0f, 2), 100f, 10f,   ForceMode.Impulse);
		ExplosionParticleRig.SetActive(true);
    
		Vector3 avPos = Vector3.zero;
		mVehicleAudio.enabled = false;
		foreach (var t in Tyres)
		{
			t.GetComponentInChildren<SphereCollider>().enabled = true;
			// Detaching the tyres lets them move independently of the car body.
			t.transform.parent = null;
			var tyreRigidBoy = t.GetComponentInChildren<Rigidbody>();
			tyreRigidBoy.isKinematic = false;
			tyreRigidBoy.useGravity = true; 
			avPos += tyreRigidBoy.transform.position;
		}
    
		// The fixed divisor of 4 gives the mean position only when Tyres has exactly four entries.
		avPos /= 4;
		foreach (var t in Tyres)
		{
			// These are integer Range overloads with exclusive upper bounds: force 200 to 399,
			// radius 7 to 10 and upwards modifier 1 to 3. The centre is offset by 0.1 to 0.2 on
			// each axis.
			t.GetComponentInChildren<Rigidbody>()
				.AddExplosionForce(Random.Range(200, 400),
				                   avPos + new Vector3(Random.Range(0.1f, 0.2f), Random.Range(0.1f,0.2f), Random.Range (0.1f,0.2f)), Random.Range(7, 11), Random.Range(1,4), ForceMode.Impulse);
		}
    
		foreach (var col in WheelColliders)
		{
			col.enabled = false;
		}
    
		ExplosionSFX.Play();
		StartCoroutine(ExplosionTimer());
	}
  
	IEnumerator ExplosionTimer()
	{
		// Scaled time, so the result waits longer if timeScale is reduced.
		yield return new WaitForSeconds(1f);
		dispatcher.Dispatch(ResultEvent);
	}
}
