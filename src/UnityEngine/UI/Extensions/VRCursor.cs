/*
 * Moves a cursor object with the mouse and passes its trigger contacts to VRInputModule as pointer
 * enter, exit and submit calls, so UI colliders react to it like pointer targets.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	[AddComponentMenu("UI/Extensions/VR Cursor")]
	public class VRCursor : MonoBehaviour {

		public float xSens;
		public float ySens;

		private Collider currentCollider;

		// Update is called once per frame
		void Update () {
			Vector3 pos;

			pos.x = Input.mousePosition.x * xSens;
			pos.y = Input.mousePosition.y * ySens - 1;
			pos.z = this.transform.position.z;

			this.transform.position = pos;

			VRInputModule.cursorPosition = this.transform.position;

			if(Input.GetMouseButtonDown(0))
			{
				if(currentCollider)
				{
					VRInputModule.PointerSubmit(currentCollider.gameObject);
				}
			}
		}

		void OnTriggerEnter(Collider other)
		{
			VRInputModule.PointerEnter(other.gameObject);
			currentCollider = other;
		}

		void OnTriggerExit(Collider other)
		{
			VRInputModule.PointerExit(other.gameObject);
			// Any exit clears the stored collider, so with overlapping colliders a click after
			// leaving one submits nothing until another is entered.
			currentCollider = null;
		}
	}
}
