/*
 * Turns skidding on for the assigned vehicle controller while this trigger touches any collider.
 * When a collider leaves, it turns off both skidding and skid progress. With no controller
 * assigned, nothing happens.
 */
using UnityEngine;

public class WheelRoadTester : MonoBehaviour {

	public EVP.VehicleController vehicleController;

	void OnTriggerExit (Collider other) {

		if(vehicleController) {
			
			vehicleController.skidEnabled = false;
			vehicleController.skidProgress = false;
		}
	}
	
	void OnTriggerStay (Collider other) {
		
		if(vehicleController) {
			
			vehicleController.skidEnabled = true; 
		}
	}
	
	void OnTriggerEnter (Collider other) {
		
		if(vehicleController) {
			
			vehicleController.skidEnabled = true; 
		}
	}

}
