/*
 * Shows a spinning preview copy of the selected piece under this object, framed by a child camera.
 * Awake stores two camera poses. CreateNewPiece replaces the previous copy and picks a pose by
 * whether the piece has a child named "Tip", which also gets a direction marker. GameObjectRotator
 * spins each copy.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

public class CurrentPieceRendererView : EventView
{
    private GameObject currentGameObject;
    public GameObject directionIdentifier;

    private Camera defaultCamera;
    private Vector3 defaultCamPos;
    private Quaternion defaultCamRot;

    private Vector3 nearCamPos;
    private Quaternion nearCamRot;

    public CurrentPieceRendererView()
    {
    }

	protected override void Awake()
	{
		defaultCamera = gameObject.GetComponentInChildren<Camera>();
		defaultCamPos = new Vector3(0, 12f, -12.3f);
		defaultCamRot = Quaternion.Euler(44.965f, 0f, 0f);
		
		nearCamPos = new Vector3(8f,0,-0);
		nearCamRot = Quaternion.Euler(0f,-90f,-90f);

	}

	public void CreateNewPiece(GameObject gameObject)
    {
        if (currentGameObject != null)
        {
            Destroy(currentGameObject);
        }

        // The old copy is already destroyed at this point, so a FragileBox leaves the preview
        // empty.
        if (gameObject.CompareTag("FragileBox"))
		{
			return;
		}
		
        // With worldPositionStays false, the prefab keeps its local transform under this object
        // before the position is zeroed.
        currentGameObject = Instantiate(gameObject, transform, false);
        currentGameObject.transform.localPosition = Vector3.zero;
		

        Transform tip = currentGameObject.transform.Find("Tip");

        if (tip != null)
        {
            GameObject identifier = Instantiate<GameObject>(directionIdentifier, currentGameObject.transform);
            // Placed 8 units below and 1 unit forward of the tip in the piece's local space, then
            // turned to face the tip.
            identifier.transform.localPosition = tip.localPosition + new Vector3(0, -8f, 1f);
            identifier.transform.LookAt(tip);
            
            defaultCamera.transform.localPosition = defaultCamPos;
            defaultCamera.transform.localRotation = defaultCamRot;
        }
        else
        {
	        defaultCamera.transform.localPosition = nearCamPos;
	        defaultCamera.transform.localRotation = nearCamRot;
        }
        
        currentGameObject.AddComponent<GameObjectRotator>();
    }
}

public class GameObjectRotator : MonoBehaviour
{
    void Update()
    {
        // Rotates 36 degrees per second about -Z, one full turn every 10 seconds.
        transform.Rotate(Vector3.back * Time.deltaTime * 36f);
    }
}
