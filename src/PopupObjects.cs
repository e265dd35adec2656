/*
 * Serializable pairing of a pop-up id with the prefab shown for it.
 */
using System;
using UnityEngine;

[Serializable]
public struct PopupObjects {
	public Popups popupEnum;
	public GameObject popupPrefab;
}
